/*
 * Immutable record for a language entry, equal by name, culture and default flag.
 */
using System.Globalization;
using CryptoNG.Abstractions.Localization;

namespace CryptoNG.Model.Localization;

public record LanguageEntry(string Name, CultureInfo Culture, bool IsDefault) : ILanguageEntry;
