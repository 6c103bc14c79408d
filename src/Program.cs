/*
 * Entry point that starts a file logger, catches unhandled exceptions globally, and runs the
 * Avalonia desktop app. After a clean exit it starts any scheduled update installer, then flushes
 * the logs and telemetry.
 */
using CryptoNG.Abstractions.App;
using CryptoNG.Application.Desktop.Logging;
using CryptoNG.Application.Desktop.Services;
using Avalonia;
using ReactiveUI.Avalonia;
using Serilog;
using System.Threading.Tasks;
using LoggingExtensions = CryptoNG.Application.Desktop.Logging.LoggingExtensions;

namespace CryptoNG.Application.Desktop;

public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        // Must come before the logger setup, because EnrichWithCommonProps reads App.Info.Args.
        App.Info.Args = args;
        Log.Logger = new LoggerConfiguration()
            .EnrichWithCommonProps()
            .WriteTo.File(
                App.Info.PathToLogFile,
                restrictedToMinimumLevel: Serilog.Events.LogEventLevel.Verbose,
                outputTemplate: LoggingExtensions.LogOutputTemplate,
                fileSizeLimitBytes: 1024 * 1024 * 1024,
                retainedFileCountLimit: 31)
            .CreateBootstrapLogger();

        TaskScheduler.UnobservedTaskException += (_, eventArgs) =>
        {
            LoggingExtensions.Fatal(nameof(TaskScheduler.UnobservedTaskException), eventArgs.Exception);
            // Marks the exception as handled once it has been logged.
            eventArgs.SetObserved();
        };
        AppDomain.CurrentDomain.UnhandledException += (_, eventArgs)
            => LoggingExtensions.Fatal(nameof(AppDomain.UnhandledException), (Exception)eventArgs.ExceptionObject);

        // Starts at 1 so that a crash before the app returns still reports failure.
        int exitCode = 1;
        try
        {
            exitCode = BuildAvaloniaApp()
                .StartWithClassicDesktopLifetime(args);

            // The installer runs only after a clean exit with code 0.
            if (exitCode is 0)
                RunPendingUpdate();
        }
        catch (Exception exception)
        {
            LoggingExtensions.Fatal("AppCrash", exception);
        }
        finally
        {
            Log.CloseAndFlush();
            App.TelemetryClient?.Flush();
        }

        return exitCode;
    }

    private static void RunPendingUpdate()
    {
        string? installerPath = App.UpdateInstaller.InstallerPath;
        if (installerPath is null)
        {
            Log.Information("There is no pending updated scheduled to run!");
            return;
        }

        try
        {
            Log.Information(
                "Starting the scheduled installer '{Installer}'",
                installerPath);

            // Main is synchronous, so it blocks here until the installer task completes.
            App.UpdateInstaller.RunAsync(CancellationToken.None)
                .GetAwaiter()
                .GetResult();
        }
        catch (Exception exception)
        {
            Log.Error(exception, "Starting the scheduled installer '{Installer}' failed: {Message}", installerPath, exception.Message);
        }
    }

    private static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .LogToTrace()
            .UseReactiveUI(_ => { });
}
