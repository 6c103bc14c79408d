/*
 * Driver name and library path, settable for deserialization and empty by default.
 */
using CryptoNG.Abstractions.Drivers;

namespace CryptoNG.Model.Drivers;

public class DriverInfo : IDriverInfo
{
    public string Name { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
}
