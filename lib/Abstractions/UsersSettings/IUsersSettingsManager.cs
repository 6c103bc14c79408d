/*
 * Gives access to the user's settings as loaded by the manager.
 */
namespace CryptoNG.Abstractions.UsersSettings;

public interface IUsersSettingsManager
{
    IUsersSettings UsersSettings { get; }
}
