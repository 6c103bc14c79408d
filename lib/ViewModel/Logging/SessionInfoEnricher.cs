/*
 * Adds the session's string as the SessionInfo property of log events lacking one.
 */
using CryptoNG.Abstractions.Sessions;

namespace CryptoNG.ViewModel.Logging;

public class SessionInfoEnricher(Lazy<ISessionInfoProvider> sessionInfoProvider)
    : LazyPropertyEnricher("SessionInfo", () => sessionInfoProvider.Value.SessionInfo);
