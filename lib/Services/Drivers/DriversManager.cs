/*
 * Reads the driver list once, at construction, from a JSON file and keeps it for the object's
 * lifetime; later edits to the file are not seen.
 */
using System.Text.Json;
using CryptoNG.Abstractions.Drivers;
using Microsoft.Extensions.Options;

namespace CryptoNG.Services.Drivers;

public class DriversManager : IDriversManager
{
    public IReadOnlyList<IDriverInfo> Drivers { get; }

    public DriversManager(IOptions<DriversManagerOptions> options)
    {
        // The user's customized file replaces the default one shipped beside the executable.
        var path = File.Exists(options.Value.PathToCustomizedConfigFile) ?
            options.Value.PathToCustomizedConfigFile : options.Value.PathToConfigFile;

        // The serializer options need a converter for the interface, such as TypeMappingConverter;
        // a missing or malformed file throws here.
        Drivers = JsonSerializer.Deserialize<List<IDriverInfo>>(File.ReadAllText(path), options.Value.SerializerOptions)!;
    }
}
