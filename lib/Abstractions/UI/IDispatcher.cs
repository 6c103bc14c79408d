namespace CryptoNG.Abstractions.UI;

public interface IDispatcher
{
    /// <summary>
    /// Queues the action to run on the UI thread.
    /// </summary>
    void Post(Action action);
}
