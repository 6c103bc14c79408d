/*
 * Settings for UsersSettingsManager: the settings file path and the JSON options to read it.
 */
using System.Text.Json;

namespace CryptoNG.Services.UsersSettings;

public class UsersSettingsManagerOptions
{
    public string PathToSettingsFile { get; set; } = string.Empty;
    public JsonSerializerOptions SerializerOptions { get; set; } = new();
}
