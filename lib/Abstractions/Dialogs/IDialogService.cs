namespace CryptoNG.Abstractions.Dialogs;

public interface IDialogService
{
    /// <summary>
    /// Shows the message with an endless progress bar; completes once the dialog shows.
    /// </summary>
    Task ShowBusyDialog(string message);
}
