/*
 * Exposes the configured drivers as a read-only list.
 */
namespace CryptoNG.Abstractions.Drivers;

public interface IDriversManager
{
    IReadOnlyList<IDriverInfo> Drivers { get; }
}
