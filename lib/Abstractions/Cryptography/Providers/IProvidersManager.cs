using CryptoNG.Abstractions.Drivers;

namespace CryptoNG.Abstractions.Cryptography.Providers;

public interface IProvidersManager
{
    /// <summary>
    /// The configured drivers whose library is present on this machine.
    /// </summary>
    IReadOnlyList<IDriverInfo> Providers { get; }
}
