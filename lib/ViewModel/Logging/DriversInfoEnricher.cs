/*
 * Adds a DriversInfo log property listing each configured driver as name and path, resolving the
 * manager on first use.
 */
using CryptoNG.Abstractions.Drivers;

namespace CryptoNG.ViewModel.Logging;

public class DriversInfoEnricher(Lazy<IDriversManager> driversManager)
    : LazyPropertyEnricher("DriversInfo", () => driversManager.Value.Drivers.Select(driver => $"{driver.Name}: {driver.Path}").ToList());
