/*
 * Gathers the app's identity and per-user file locations once, at construction. Version, company
 * and product come from the running assembly's file version info. Log, drivers-config and
 * user-settings paths are built under the local application data folder: on Windows inside
 * company, product and architecture folders, on macOS directly in that folder, where an app-group
 * container and a temp directory are also set. The URL and extension properties stay null until
 * the configuration section named by Key is bound onto this object.
 */
using CryptoNG.Abstractions.NativeMessaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace CryptoNG.Application.Desktop.Configuration;

internal class AppInfo : Abstractions.Configuration.IAppInfo
{
    /// <summary>
    /// Name of the configuration section that AddConfiguration binds onto the App.Info instance.
    /// </summary>
    public const string Key = "CryptoNG";

    private const string ConfigDir = "config";
    private const string LogDir = "Logs";
    private const string LogFilename = "log.txt";
    private const string DriversFilename = "drivers.json";
    private const string UsersSettingsFilename = "users-settings.json";
    private const string AppGroupContainerName = "TEAMID0000.group.example.cryptong";

    public string[]? Args { get; set; }
    public string Version { get; }
    public string VersionShort { get; }
    public string Company { get; }
    public string Product { get; }
    public Architecture Architecture { get; }
    public Abstractions.Configuration.Platform Platform { get; }
    public string PathToLogFile { get; }
    public string PathToDefaultDriversConfigFile { get; }
    public string PathToCustomizedDriversConfigFile { get; }
    public string PathToUsersSettingsFile { get; }

    /// <summary>
    /// The null! start value lets the constructor leave this unset; configuration binding supplies
    /// it and the init-only values below.
    /// </summary>
    public string VersionCheckUrl { get; init; } = null!;

    public string ProductPageUrl { get; init; } = null!;

    public string DocsUrl { get; init; } = null!;

    public Dictionary<Browsers, string> Extensions { get; init; } = null!;

    public string TempDir { get; }
    public string AppGroupPath { get; }

    public AppInfo()
    {
        var assemblyFileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

        // Only the product major and minor parts are used here, so product version 2.5.17 gives
        // "2.5", and Version below gives "2.5.17".
        VersionShort = $"{assemblyFileVersion.ProductMajorPart}.{assemblyFileVersion.ProductMinorPart}";
        Version = $"{VersionShort}.{assemblyFileVersion.ProductBuildPart}";
        Company = assemblyFileVersion.CompanyName;
        Product = assemblyFileVersion.ProductName;

        // Any OS other than Windows or macOS throws here, so the object cannot be created there.
        Platform = OperatingSystem.IsWindows() ? Abstractions.Configuration.Platform.Windows :
            OperatingSystem.IsMacOS() ? Abstractions.Configuration.Platform.OSX : throw new NotSupportedException();
        Architecture = RuntimeInformation.ProcessArchitecture;

        // The lowercased architecture, such as X64 becoming "x64", is a Windows path segment only,
        // so each architecture gets its own data folder.
        var arch = OperatingSystem.IsMacOS() ? string.Empty : Architecture.ToString().ToLower();

        // On Windows this gives LocalApplicationData\Company\Product\x64\Logs\log.txt, and on
        // macOS LocalApplicationData/Logs/log.txt.
        PathToLogFile = OperatingSystem.IsMacOS() ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LogDir, LogFilename) :
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company, Product, arch, LogDir, LogFilename);

        // The default drivers file sits beside the application binaries, while the customized copy
        // goes to the per-user folder.
        PathToDefaultDriversConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigDir, DriversFilename);
        PathToCustomizedDriversConfigFile = OperatingSystem.IsMacOS() ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DriversFilename) :
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company, Product, arch, DriversFilename);

        PathToUsersSettingsFile = OperatingSystem.IsMacOS() ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), UsersSettingsFilename) :
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Company, Product, arch, UsersSettingsFilename);

        if (OperatingSystem.IsMacOS())
        {
            AppGroupPath = Path.Combine("/", "Users", Environment.UserName, "Library", "Group Containers", AppGroupContainerName);
            TempDir = Path.Combine(AppGroupPath, "tmp");
        }
        else
            TempDir = AppGroupPath = string.Empty;
    }
}
