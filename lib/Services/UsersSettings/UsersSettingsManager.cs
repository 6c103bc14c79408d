using System.Text.Json;
using CryptoNG.Abstractions.UsersSettings;
using Microsoft.Extensions.Options;

namespace CryptoNG.Services.UsersSettings;

public class UsersSettingsManager : IUsersSettingsManager
{
    public IUsersSettings UsersSettings { get; }

    public UsersSettingsManager(IOptions<UsersSettingsManagerOptions> options)
    {
        var path = options.Value.PathToSettingsFile;

        // Without a settings file the user has not answered anything yet, so nothing is opted in.
        UsersSettings = File.Exists(path) ?
            JsonSerializer.Deserialize<IUsersSettings>(File.ReadAllText(path), options.Value.SerializerOptions)! :
            new Model.UsersSettings.UsersSettings();
    }
}
