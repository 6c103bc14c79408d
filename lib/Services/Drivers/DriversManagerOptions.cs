/*
 * Settings for DriversManager: the default and customized config paths and the JSON options used
 * to read them.
 */
using System.Text.Json;

namespace CryptoNG.Services.Drivers;

public class DriversManagerOptions
{
    public string PathToConfigFile { get; set; } = string.Empty;
    public string PathToCustomizedConfigFile { get; set; } = string.Empty;
    public JsonSerializerOptions SerializerOptions { get; set; } = new();
}
