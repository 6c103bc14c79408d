/*
 * Holds the log file path, empty until configuration sets it.
 */
namespace CryptoNG.Abstractions.Logging;

public class LoggingOptions
{
    public string PathToLogFile { get; set; } = string.Empty;
}
