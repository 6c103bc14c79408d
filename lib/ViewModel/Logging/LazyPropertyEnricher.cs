using Serilog.Core;
using Serilog.Events;

namespace CryptoNG.ViewModel.Logging;

/// <summary>
/// Adds one property whose value is read only when an event is enriched.
/// </summary>
public abstract class LazyPropertyEnricher(string propertyName, Func<object> getValue) : ILogEventEnricher
{
    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        => logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty(propertyName, getValue()));
}
