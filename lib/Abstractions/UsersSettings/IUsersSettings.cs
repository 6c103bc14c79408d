namespace CryptoNG.Abstractions.UsersSettings;

public interface IUsersSettings
{
    /// <summary>
    /// Null until the user answers.
    /// </summary>
    bool? AllowSendingDiagnosticData { get; }
}
