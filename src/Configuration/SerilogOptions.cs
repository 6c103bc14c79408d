/*
 * Logging settings bound from configuration: an Application Insights connection string and the
 * minimum log level.
 */
using Serilog.Events;

namespace CryptoNG.Application.Desktop.Configuration;

public class SerilogOptions
{
    public string? AppInsightConnectionString { get; set; } = string.Empty;
    public LogEventLevel MinimumLevel { get; set; } = LogEventLevel.Information;
}
