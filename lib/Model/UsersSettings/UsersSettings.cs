/*
 * Mutable settings model; the diagnostic-data opt-in starts null, meaning unanswered.
 */
using CryptoNG.Abstractions.UsersSettings;

namespace CryptoNG.Model.UsersSettings;

public class UsersSettings : IUsersSettings
{
    public bool? AllowSendingDiagnosticData { get; set; }
}
