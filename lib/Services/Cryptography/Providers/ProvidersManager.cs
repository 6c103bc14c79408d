/*
 * Filters the configured drivers to those whose library file exists, rechecking the disk on every
 * read.
 */
using CryptoNG.Abstractions.Cryptography.Providers;
using CryptoNG.Abstractions.Drivers;

namespace CryptoNG.Services.Cryptography.Providers;

public class ProvidersManager(IDriversManager driversManager) : IProvidersManager
{
    public IReadOnlyList<IDriverInfo> Providers
        => driversManager.Drivers.Where(driver => File.Exists(driver.Path)).ToList();
}
