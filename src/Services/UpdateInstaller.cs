using System.Diagnostics;
using CryptoNG.Abstractions.Updates;

namespace CryptoNG.Application.Desktop.Services;

internal sealed class UpdateInstaller : IUpdateInstaller
{
    public string? InstallerPath { get; set; }

    public Task RunAsync(CancellationToken cancellationToken)
        => Task.Run(() =>
        {
            // The shell would not always report a missing file, so it is refused here.
            if (!File.Exists(InstallerPath))
                throw new FileNotFoundException("The installer does not exist.", InstallerPath);

            // Opened as the system would open it, so installer packages start too.
            Process.Start(new ProcessStartInfo(InstallerPath) { UseShellExecute = true })?.Dispose();
        }, cancellationToken);
}
