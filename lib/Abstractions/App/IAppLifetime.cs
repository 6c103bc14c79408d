namespace CryptoNG.Abstractions.App;

public interface IAppLifetime<TWindow>
{
    string[] Args { get; }
    TWindow MainWindow { get; set; }
    CancellationToken AppShutdownToken { get; }

    /// <summary>
    /// Starts the staged shutdown; safe to call from any thread.
    /// </summary>
    void RequestShutdown();
}
