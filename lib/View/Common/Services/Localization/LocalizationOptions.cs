/*
 * Holds the available languages, an empty immutable list until configuration assigns one.
 */
using System.Collections.Immutable;
using CryptoNG.Abstractions.Localization;

namespace CryptoNG.View.Common.Services.Localization;

public class LocalizationOptions
{
    public IImmutableList<ILanguageEntry> AvailableLanguages { get; set; } = ImmutableList<ILanguageEntry>.Empty;
}
