/*
 * Describes one language by name and culture, flagging whether it is the default.
 */
using System.Globalization;

namespace CryptoNG.Abstractions.Localization;

public interface ILanguageEntry
{
    string Name { get; }
    CultureInfo Culture { get; }
    bool IsDefault { get; }
}
