/*
 * Checks that UpdateInstaller launches an executable script through the shell, and that a path
 * with no file fails with FileNotFoundException.
 */
using CryptoNG.Application.Desktop.Services;

namespace CryptoNG.Tests;

public class UpdateInstallerTests
{
    [Fact]
    public async Task RunAsyncStartsTheScheduledInstallerAndFailsForAMissingOne()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var installed = Path.Combine(dir, "installed");
        var installer = Path.Combine(dir, "installer.sh");
        File.WriteAllText(installer, $"#!/bin/sh\ntouch '{installed}'\n");
        // The script needs the owner's execute bit to run; this call is Unix only.
        File.SetUnixFileMode(installer, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

        await new UpdateInstaller { InstallerPath = installer }.RunAsync(CancellationToken.None);
        // RunAsync completes once the process starts, not when the script ends, so the test polls
        // for the marker file.
        Assert.True(SpinWait.SpinUntil(() => File.Exists(installed), TimeSpan.FromSeconds(10)));

        // The check throws inside Task.Run, so the error surfaces on await.
        await Assert.ThrowsAsync<FileNotFoundException>(
            () => new UpdateInstaller { InstallerPath = Path.Combine(dir, "missing.sh") }.RunAsync(CancellationToken.None));
        Directory.Delete(dir, true);
    }
}
