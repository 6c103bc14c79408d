/*
 * Registers the desktop app's services through three extension methods. AddLogging binds logging
 * options, creates an Application Insights client when a connection string exists, and configures
 * Serilog with a file sink, a telemetry sink for fatal events gated by a user setting, and a
 * console sink used only under a debugger. AddConfiguration sets up option objects whose paths
 * come from App.Info, binds the CryptoNG section onto App.Info and registers it as IAppInfo
 * options. AddAppLifetime registers the Avalonia application, the app lifetime and the update
 * installer.
 */
using Avalonia.Controls;
using CryptoNG.Abstractions.App;
using CryptoNG.Abstractions.Cryptography.Providers;
using CryptoNG.Abstractions.Drivers;
using CryptoNG.Abstractions.Logging;
using CryptoNG.Abstractions.Sessions;
using CryptoNG.Abstractions.Updates;
using CryptoNG.Abstractions.UsersSettings;
using CryptoNG.Application.Desktop.Configuration;
using CryptoNG.Application.Desktop.Logging;
using CryptoNG.Json.Utils.Converters;
using CryptoNG.Model.Cryptography;
using CryptoNG.Model.UsersSettings;
using CryptoNG.Services.Drivers;
using CryptoNG.Services.UsersSettings;
using CryptoNG.View.Common.Services.Localization;
using CryptoNG.ViewModel.Logging;
using FluentAvalonia.Styling;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Serilog;
using Serilog.Events;
using Splat.Serilog;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CryptoNG.Application.Desktop.DependencyInjection;

internal static class ServiceCollectionExtensions
{
    private const string LoggingSection = "Logging";

    /// <summary>
    /// The telemetry client is returned through the out parameter and is null when no connection
    /// string is configured, in which case no telemetry sink is added.
    /// </summary>
    public static IServiceCollection AddLogging(this IServiceCollection services, IConfiguration configuration, out TelemetryClient? telemetryClient)
    {
        ArgumentNullException.ThrowIfNull(services);

        var options = new SerilogOptions();
        configuration.GetSection(LoggingSection).Bind(options);

        // A blank or whitespace connection string counts as missing, and so does the default empty
        // string from SerilogOptions.
        TelemetryClient? client = !string.IsNullOrWhiteSpace(options.AppInsightConnectionString) ?
            new(new TelemetryConfiguration() { ConnectionString = options.AppInsightConnectionString }) : null;
        telemetryClient = client;

        // The callback receives the service provider, so the enrichers and sinks below resolve
        // services from the built container.
        services.AddSerilog((provider, loggerConfiguration) =>
        {
            _ = loggerConfiguration
                .EnrichWithCommonProps()
                    .Enrich.With(new SessionInfoEnricher(provider.GetRequiredService<Lazy<ISessionInfoProvider>>()))
                .WriteTo.File(App.Info.PathToLogFile,
                    restrictedToMinimumLevel: options.MinimumLevel,
                    outputTemplate: LoggingExtensions.LogOutputTemplate,
                    fileSizeLimitBytes: 1024 * 1024 * 1024,
                    retainedFileCountLimit: 31);

            if (client is not null)
            {
                // Only Fatal events pass, and only if the user's settings allow diagnostic data at
                // that moment. Because of short-circuiting, the settings manager is resolved only
                // for Fatal events, so a changed setting applies without rebuilding the logger.
                _ = loggerConfiguration.WriteTo.Conditional(@event =>
                    @event.Level == LogEventLevel.Fatal && provider.GetRequiredService<IUsersSettingsManager>().UsersSettings.AllowSendingDiagnosticData == true, sc =>
                {
                    // Only this sub-logger adds drivers and providers details, so the file and
                    // console output do without them.
                    sc.Logger(lc => lc
                        .Enrich.With(new DriversInfoEnricher(provider.GetRequiredService<Lazy<IDriversManager>>()))
                        .Enrich.With(new ProvidersInfoEnricher(provider.GetRequiredService<Lazy<IProvidersManager>>()))
                        .WriteTo.ApplicationInsights(client, TelemetryConverter.Traces));
                });
            }

            // The check runs once, when the logger is configured, so attaching a debugger later
            // adds no console output.
            if (System.Diagnostics.Debugger.IsAttached)
                _ = loggerConfiguration.WriteTo.Console(options.MinimumLevel, LoggingExtensions.LogOutputTemplate);
        });

        // Register Serilog as Splat's logger
        Splat.Locator.CurrentMutable.UseSerilogFullLogger();

        return services;
    }

    public static IServiceCollection AddConfiguration(this IServiceCollection services, IConfiguration configuration)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(configuration);

        // Each Configure delegate runs when its options are first resolved and reads App.Info at
        // that time.
        _ = services
            .AddOptions<LoggingOptions>()
                .Configure(options => options.PathToLogFile = App.Info.PathToLogFile);

        _ = services
            .AddOptions<UsersSettingsManagerOptions>()
                .Configure(options =>
                {
                    options.PathToSettingsFile = App.Info.PathToUsersSettingsFile;

                    // Property names match case-insensitively and null properties are skipped on
                    // write. Enums are written as names, and each TypeMappingConverter pairs an
                    // interface with the class named beside it.
                    options.SerializerOptions = new()
                    {
                        PropertyNameCaseInsensitive = true,
                        WriteIndented = true,
                        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                        Converters =
                        {
                            new TypeMappingConverter<IUsersSettings, UsersSettings>(),
                            new TypeMappingConverter<Abstractions.Cryptography.ICertificateBase, CertificateBase>(),
                            new TypeMappingConverter<Abstractions.Cryptography.ICertificate, Certificate>(),
                            new TypeMappingConverter<Abstractions.Cryptography.ICertificateFile, CertificateFile>(),
                            new JsonStringEnumConverter()
                        }
                    };
                });

        _ = services
            .AddOptions<DriversManagerOptions>()
                .Configure(options =>
                {
                    options.PathToConfigFile = App.Info.PathToDefaultDriversConfigFile;
                    options.PathToCustomizedConfigFile = App.Info.PathToCustomizedDriversConfigFile;

                    options.SerializerOptions = new()
                    {
                        PropertyNameCaseInsensitive = true,
                        WriteIndented = true,
                        Converters =
                        {
                            new TypeMappingConverter<IDriverInfo, CryptoNG.Model.Drivers.DriverInfo>()
                        }
                    };
                });

        _ = services
            .AddOptions<LocalizationOptions>()
                .Configure(options =>
                {
                    // Three languages are offered, and only the en-US entry passes true as its
                    // third argument.
                    options.AvailableLanguages = new List<Abstractions.Localization.ILanguageEntry>()
                    {
                        new Model.Localization.LanguageEntry("čeština", new("cs-CZ"), false),
                        new Model.Localization.LanguageEntry("polski", new("pl-PL"), false),
                        new Model.Localization.LanguageEntry("english", new("en-US"), true),
                    }.ToImmutableList();
                });

        // This fills the init-only URL and extension properties of App.Info that its constructor
        // leaves null.
        configuration.GetSection(AppInfo.Key).Bind(App.Info);

        // The options wrap the same App.Info instance, and TryAdd keeps any IAppInfo options
        // registered earlier.
        services.TryAddSingleton(Options.Create<Abstractions.Configuration.IAppInfo>(App.Info));

        return services;
    }

    public static IServiceCollection AddAppLifetime(this IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // The factory runs on first resolution, so Avalonia.Application.Current must be set by
        // then.
        services.TryAddSingleton<Avalonia.Application>(_ => Avalonia.Application.Current!);
        services.TryAddSingleton<IAppLifetime<Window>, AppLifetime>();

        // The existing App.UpdateInstaller instance is registered rather than letting the
        // container create one.
        services.TryAddSingleton<IUpdateInstaller>(App.UpdateInstaller);

        return services;
    }
}
