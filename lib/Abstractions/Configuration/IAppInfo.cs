/*
 * Describes the running app to the rest of the program: its version, company and product names,
 * the CPU architecture and OS it runs on, paths to its log, driver-config and settings files, its
 * web addresses, browser extensions and temporary folders.
 */
using System.Runtime.InteropServices;
using CryptoNG.Abstractions.NativeMessaging;

namespace CryptoNG.Abstractions.Configuration;

public interface IAppInfo
{
    string Version { get; }
    string VersionShort { get; }
    string Company { get; }
    string Product { get; }
    Architecture Architecture { get; }
    Platform Platform { get; }
    string PathToLogFile { get; }
    string PathToDefaultDriversConfigFile { get; }
    string PathToCustomizedDriversConfigFile { get; }
    string PathToUsersSettingsFile { get; }
    string VersionCheckUrl { get; }
    string ProductPageUrl { get; }
    string DocsUrl { get; }
    Dictionary<Browsers, string> Extensions { get; }
    string TempDir { get; }
    string AppGroupPath { get; }
}
