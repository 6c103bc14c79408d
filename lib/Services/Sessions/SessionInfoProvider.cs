using CryptoNG.Abstractions.Sessions;

namespace CryptoNG.Services.Sessions;

public class SessionInfoProvider : ISessionInfoProvider
{
    /// <summary>
    /// Made once for this run of the app.
    /// </summary>
    public string SessionInfo { get; } = Guid.NewGuid().ToString();
}
