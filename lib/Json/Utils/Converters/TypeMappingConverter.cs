/*
 * Lets System.Text.Json read and write values typed as an interface by delegating to one concrete
 * class, so JSON lists of IDriverInfo or an IUsersSettings object can be deserialized.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CryptoNG.Json.Utils.Converters;

/// <summary>
/// Reads and writes JSON of <typeparamref name="TInterface"/> as <typeparamref name="TImplementation"/>.
/// </summary>
public class TypeMappingConverter<TInterface, TImplementation> : JsonConverter<TInterface>
    where TImplementation : class, TInterface
{
    /// <summary>
    /// Deserializes straight into the concrete class using the same options.
    /// </summary>
    public override TInterface? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        => JsonSerializer.Deserialize<TImplementation>(ref reader, options);

    /// <summary>
    /// The cast throws InvalidCastException if the value is another implementation.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, TInterface value, JsonSerializerOptions options)
        => JsonSerializer.Serialize(writer, (TImplementation)value!, options);
}
