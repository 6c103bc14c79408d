namespace CryptoNG.Abstractions.Drivers;

public interface IDriverInfo
{
    string Name { get; }

    /// <summary>
    /// Path to the driver's library.
    /// </summary>
    string Path { get; }
}
