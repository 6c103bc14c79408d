/*
 * Adds a ProvidersInfo log property with the names of drivers whose library exists, rechecked for
 * each event.
 */
using CryptoNG.Abstractions.Cryptography.Providers;

namespace CryptoNG.ViewModel.Logging;

public class ProvidersInfoEnricher(Lazy<IProvidersManager> providersManager)
    : LazyPropertyEnricher("ProvidersInfo", () => providersManager.Value.Providers.Select(provider => provider.Name).ToList());
