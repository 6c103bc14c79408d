/*
 * Names the two operating systems the app tells apart.
 */
namespace CryptoNG.Abstractions.Configuration;

public enum Platform
{
    Windows,
    OSX
}
