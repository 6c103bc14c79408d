namespace CryptoNG.Abstractions.Updates;

public interface IUpdateInstaller
{
    /// <summary>
    /// The installer scheduled to run after a clean exit; null when none is pending.
    /// </summary>
    string? InstallerPath { get; set; }

    /// <summary>
    /// Starts the installer and completes once it has started.
    /// </summary>
    Task RunAsync(CancellationToken cancellationToken);
}
