/*
 * Stamps each log event with an AppInfo property built from the version, platform, OS version and
 * architecture, for the {AppInfo} slot of the log template.
 */
using Serilog.Core;
using Serilog.Events;

namespace CryptoNG.Application.Desktop.Logging;

internal class AppInfoEnricher : ILogEventEnricher
{
    private const string PropertyName = "AppInfo";
    /// <summary>
    /// Built once per enricher instance, not once per event.
    /// </summary>
    private readonly string _propertyValue = $"{App.Info.Version} | {App.Info.Platform}, {Environment.OSVersion.VersionString} | {App.Info.Architecture}";
    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        => logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty(PropertyName, _propertyValue));
}
