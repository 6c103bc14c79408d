/*
 * Tests the logging-related services against real files in a temporary directory. Driver lists and
 * user settings are written as JSON and read back through the managers, with TypeMappingConverter
 * mapping interfaces to model classes, and the enrichers feed a Serilog logger whose sink keeps
 * the last event for checking.
 */
using System.Text.Json;
using CryptoNG.Abstractions.Drivers;
using CryptoNG.Abstractions.Sessions;
using CryptoNG.Abstractions.UsersSettings;
using CryptoNG.Json.Utils.Converters;
using CryptoNG.Model.Drivers;
using CryptoNG.Services.Cryptography.Providers;
using CryptoNG.Services.Drivers;
using CryptoNG.Services.Sessions;
using CryptoNG.Services.UsersSettings;
using CryptoNG.ViewModel.Logging;
using Microsoft.Extensions.Options;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace CryptoNG.Tests;

public class LoggingTests : IDisposable
{
    /// <summary>
    /// xUnit makes one instance per test, so each test gets its own directory and no test sees
    /// another's files.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Recursive, so every file a test wrote goes with the directory.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Overwrites any earlier file of that name and returns its full path.
    /// </summary>
    private string Write(string name, string text)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>
    /// The default file names a driver whose library exists and one whose library does not.
    /// </summary>
    private DriversManager CreateDriversManager(string pathToCustomizedConfigFile) => new(Options.Create(new DriversManagerOptions
    {
        PathToConfigFile = Write("drivers.json", JsonSerializer.Serialize(new[]
        {
            new { Name = "Present", Path = Write("present.so", string.Empty) },
            new { Name = "Missing", Path = Path.Combine(_dir, "missing.so") }
        })),
        PathToCustomizedConfigFile = pathToCustomizedConfigFile,
        SerializerOptions = new() { PropertyNameCaseInsensitive = true, Converters = { new TypeMappingConverter<IDriverInfo, DriverInfo>() } }
    }));

    /// <summary>
    /// One options object builds two managers, before and after the settings file exists.
    /// </summary>
    [Fact]
    public void UsersSettingsManagerReadsTheOptInAndWithoutAFileIsNotOptedIn()
    {
        var options = new UsersSettingsManagerOptions
        {
            PathToSettingsFile = Path.Combine(_dir, "users-settings.json"),
            SerializerOptions = new() { PropertyNameCaseInsensitive = true, Converters = { new TypeMappingConverter<IUsersSettings, Model.UsersSettings.UsersSettings>() } }
        };
        // No file yet, so the manager falls back to a new model whose opt-in is null.
        Assert.Null(new UsersSettingsManager(Options.Create(options)).UsersSettings.AllowSendingDiagnosticData);

        // The camel-case key binds only because PropertyNameCaseInsensitive is set.
        Write("users-settings.json", """{ "allowSendingDiagnosticData": true }""");
        Assert.True(new UsersSettingsManager(Options.Create(options)).UsersSettings.AllowSendingDiagnosticData);
    }

    [Fact]
    public void DriversManagerTakesTheCustomizedFileOverTheDefault()
    {
        // none.json is never written, so the default file's drivers come back in file order.
        Assert.Equal(["Present", "Missing"], CreateDriversManager(Path.Combine(_dir, "none.json")).Drivers.Select(driver => driver.Name));

        var customized = Write("customized.json", """[{ "Name": "Customized", "Path": "/usr/lib/customized.so" }]""");
        // The customized file replaces the default outright; DriversManager never checks that a
        // driver's path exists.
        Assert.Equal(["Customized"], CreateDriversManager(customized).Drivers.Select(driver => driver.Name));
    }

    [Fact]
    public void EnrichersAddSessionDriversAndProvidersInfoWhenAnEventIsWritten()
    {
        var driversManager = CreateDriversManager(Path.Combine(_dir, "none.json"));
        var sessionInfoProvider = new Lazy<ISessionInfoProvider>(() => new SessionInfoProvider());
        var sink = new Sink();
        using var logger = new LoggerConfiguration()
            .Enrich.With(new SessionInfoEnricher(sessionInfoProvider))
            .Enrich.With(new DriversInfoEnricher(new(() => driversManager)))
            .Enrich.With(new ProvidersInfoEnricher(new(() => new ProvidersManager(driversManager))))
            .WriteTo.Sink(sink)
            .CreateLogger();
        // Building the logger resolves nothing; the lazy provider is read only when an event is
        // enriched.
        Assert.False(sessionInfoProvider.IsValueCreated);

        logger.Information("Event");

        // A scalar string property renders in quotes, hence the wrapping.
        Assert.Equal($"\"{sessionInfoProvider.Value.SessionInfo}\"", sink.Event!.Properties["SessionInfo"].ToString());
        // DriversInfo lists both drivers, missing library included, as name and path.
        Assert.Equal($"[\"Present: {Path.Combine(_dir, "present.so")}\", \"Missing: {Path.Combine(_dir, "missing.so")}\"]",
            sink.Event.Properties["DriversInfo"].ToString());
        // ProvidersInfo keeps only the driver whose file exists, as missing.so was never written.
        Assert.Equal("[\"Present\"]", sink.Event.Properties["ProvidersInfo"].ToString());
    }

    /// <summary>
    /// Keeps only the latest emitted event; the test logs just one.
    /// </summary>
    private sealed class Sink : ILogEventSink
    {
        public LogEvent? Event { get; private set; }

        public void Emit(LogEvent logEvent) => Event = logEvent;
    }
}
