using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using CryptoNG.Abstractions.Dialogs;
using FluentAvalonia.UI.Controls;

namespace CryptoNG.Application.Desktop.Services;

/// <summary>
/// Finds the main window through Avalonia's lifetime, not through AppLifetime, which depends on
/// this service.
/// </summary>
internal sealed class DialogService(Avalonia.Application application) : IDialogService
{
    public Task ShowBusyDialog(string message)
    {
        var shown = new TaskCompletionSource();
        var dialog = new FAContentDialog
        {
            Content = new StackPanel
            {
                Spacing = 12,
                Children = { new TextBlock { Text = message }, new ProgressBar { IsIndeterminate = true } }
            }
        };
        dialog.Opened += (_, _) => shown.TrySetResult();

        // Not awaited: the dialog stays up while the caller goes on.
        _ = dialog.ShowAsync(((IClassicDesktopStyleApplicationLifetime)application.ApplicationLifetime!).MainWindow);
        return shown.Task;
    }
}
