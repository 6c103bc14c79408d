/*
 * Implements IDispatcher by queuing actions on Avalonia's UI thread without waiting.
 */
using CryptoNG.Abstractions.UI;

namespace CryptoNG.Application.Desktop.Services;

internal sealed class Dispatcher : IDispatcher
{
    public void Post(Action action) => Avalonia.Threading.Dispatcher.UIThread.Post(action);
}
