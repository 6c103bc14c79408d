/*
 * Exposes a string for the current session, which SessionInfoEnricher attaches to log events.
 */
namespace CryptoNG.Abstractions.Sessions;

public interface ISessionInfoProvider
{
    string SessionInfo { get; }
}
