/*
 * Shared Serilog settings: the file output template, enrichers that supply its AppInfo and Args
 * values, and a helper for fatal entries.
 */
using Serilog;
using Serilog.Configuration;

namespace CryptoNG.Application.Desktop.Logging;
public static class LoggingExtensions
{
    /// <summary>
    /// Each entry starts with a two-line header, then the message and any exception.
    /// </summary>
    internal const string LogOutputTemplate = "[{Timestamp:dd/MM/yy HH:mm:ss} | {Level:u3}][{AppInfo}]{Args}{NewLine}[{SessionInfo}]{NewLine}{Message:lj}{NewLine}{Exception}";

    public static void Fatal(string type, Exception exception)
        => Log.Fatal(exception, "Type: {Type}; Message: {Message}", type, exception.Message);

    public static LoggerConfiguration EnrichWithCommonProps(this LoggerConfiguration loggerConfiguration)
        => loggerConfiguration
            .Enrich.With<AppInfoEnricher>()
            .Enrich.WithProperty("Args", App.Info.Args);
}
