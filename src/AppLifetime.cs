/*
 * Routes every user-driven or requested close through one shutdown path. When the main window is
 * closed by the user, or RequestShutdown is called, the close is cancelled and a single
 * ShutdownAsync run starts. That run shows a busy dialog, cancels AppShutdownToken, disposes the
 * application on the thread pool, and then asks Avalonia to shut down. The Exit handler also
 * cancels the token, unless Dispose has already run, and disposes the application.
 */
using CryptoNG.Abstractions.App;
using CryptoNG.Abstractions.Dialogs;
using CryptoNG.Abstractions.UI;
using CryptoNG.View.Common.Localization.LocKeys;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Microsoft.Extensions.Logging;

namespace CryptoNG.Application.Desktop;

internal sealed class AppLifetime : IAppLifetime<Window>, IDisposable
{
    private readonly ILogger<AppLifetime> _logger;
    private readonly IDispatcher _dispatcher;
    private readonly IDialogService _dialogService;
    private readonly Avalonia.Application _application;
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly IClassicDesktopStyleApplicationLifetime _applicationLifetime;

    /// <summary>
    /// Stays null until the first shutdown request, then holds that run so later requests reuse it.
    /// </summary>
    private Task? _shutdownTask;
    /// <summary>
    /// 0 while live and 1 once Dispose has run; the Exit handler reads it to avoid cancelling a
    /// disposed token source.
    /// </summary>
    private int _disposed;

    public string[] Args => _applicationLifetime.Args!;

    public Window MainWindow
    {
        get => _applicationLifetime.MainWindow!;
        // Unhooks the previous window first, so closing a replaced window never starts a shutdown.
        set
        {
            if (_applicationLifetime.MainWindow is { } oldMainWindow)
                oldMainWindow.Closing -= OnMainWindowClosing;

            _applicationLifetime.MainWindow = value;

            if (_applicationLifetime.MainWindow is not { } mainWindow)
                return;

            mainWindow.Closing += OnMainWindowClosing;
        }
    }

    public CancellationToken AppShutdownToken { get; }

    public AppLifetime(
        ILogger<AppLifetime> logger,
        IDispatcher dispatcher,
        Avalonia.Application application,
        IDialogService dialogService)
    {
        _logger = logger;
        _dispatcher = dispatcher;
        _application = application;
        _dialogService = dialogService;
        // Throws InvalidCastException unless the app runs under the classic desktop lifetime.
        _applicationLifetime = (IClassicDesktopStyleApplicationLifetime)application.ApplicationLifetime!;
        _cancellationTokenSource = new CancellationTokenSource();

        AppShutdownToken = _cancellationTokenSource.Token;

        _applicationLifetime.Exit += (_, _) =>
        {
            if (Volatile.Read(ref _disposed) is 0)
                _cancellationTokenSource.Cancel();

            (application as IDisposable)?.Dispose();
        };
    }

    public void Dispose()
    {
        // Exchange makes Dispose run once even if it is called repeatedly or from several threads.
        if (Interlocked.Exchange(ref _disposed, 1) is not 0)
            return;

        _cancellationTokenSource.Dispose();
    }

    public void RequestShutdown()
        => _dispatcher.Post(BeginShutdown);

    private void OnMainWindowClosing(object? sender, WindowClosingEventArgs e)
    {
        // Only a close with reason WindowClosing is intercepted; closes for other reasons pass
        // through, including the one caused by the final Shutdown call.
        if (e.CloseReason is not WindowCloseReason.WindowClosing)
            return;

        e.Cancel = true;
        BeginShutdown();
    }

    private void BeginShutdown()
    {
        // ??= keeps repeated close clicks from starting a second dialog or disposal.
        _shutdownTask ??= ShutdownAsync();
    }

    private async Task ShutdownAsync()
    {
        try
        {
            await _dialogService.ShowBusyDialog(Strings.Closing);
            await _cancellationTokenSource.CancelAsync();
            // Disposal runs on the thread pool, which keeps the dispatcher free while the busy
            // dialog is shown.
            await Task.Run(() => (_application as IDisposable)?.Dispose());
        }
        catch (Exception exception)
        {
            _logger.LogWarning(exception, "Graceful shutdown failed! Error: {Error}", exception.Message);
        }
        finally
        {
            // Runs even when a step above throws, so the process still exits.
            _applicationLifetime.Shutdown();
        }
    }
}
