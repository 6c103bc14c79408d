/*
 * Plain settings holder exposing three URL strings and a browser-to-string map, all with public
 * setters, through IAppConfiguration.
 */
using System.Collections.Generic;
using CryptoNG.Abstractions.Configuration;
using CryptoNG.Abstractions.NativeMessaging;

namespace CryptoNG.Application.Desktop.Configuration;

internal class AppConfiguration : IAppConfiguration
{
	public const string Key = "CryptoNG";

	public string VersionCheckUrl { get; set; }
	public string ProductPageUrl { get; set; }
	public string DocsUrl { get; set; }
	/// <summary>
	/// As a dictionary keyed by browser, this holds at most one string per browser.
	/// </summary>
	public Dictionary<Browsers, string> Extensions { get; set; }
}
