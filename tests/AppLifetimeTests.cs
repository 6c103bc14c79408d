using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using CryptoNG.Application.Desktop;
using CryptoNG.Application.Desktop.Services;
using CryptoNG.View.Common.Localization.LocKeys;
using FluentAvalonia.Styling;
using Microsoft.Extensions.Logging.Abstractions;
using static Avalonia.Threading.Dispatcher;

[assembly: AvaloniaTestApplication(typeof(CryptoNG.Tests.TestApp))]

namespace CryptoNG.Tests;

/// <summary>
/// Stands in for App, whose AppInfo refuses this OS; counts its disposals. The headless session's
/// instance gives the styles; a test's own instance takes the desktop lifetime, which the session's
/// refuses once set up.
/// </summary>
public class TestApp : Avalonia.Application, IDisposable
{
    public int Disposals;

    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<TestApp>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    public override void Initialize() => Styles.Add(new FluentAvaloniaTheme());

    public void Dispose() => Disposals++;
}

public class AppLifetimeTests
{
    [AvaloniaFact]
    public void UserCloseShowsBusyDialogCancelsDisposesAndShutsDownOnce()
    {
        // The host's part: the desktop lifetime that StartWithClassicDesktopLifetime gives.
        var desktop = new ClassicDesktopStyleApplicationLifetime();
        var app = new TestApp { ApplicationLifetime = desktop };
        var exits = 0;
        desktop.Exit += (_, _) => exits++;
        var appLifetime = new AppLifetime(NullLogger<AppLifetime>.Instance, new Dispatcher(), app, new DialogService(app));
        var window = new Window();
        appLifetime.MainWindow = window;
        window.Show();
        var dialogsShownAtCancel = 0;
        // CancelAsync runs this off the UI thread, while the shutdown waits for it.
        appLifetime.AppShutdownToken.Register(() => dialogsShownAtCancel = UIThread.Invoke(() =>
            window.GetVisualDescendants().OfType<TextBlock>().Count(textBlock => textBlock.Text == Strings.Closing)));

        window.Close();
        window.Close();
        for (var wait = 0; exits is 0 && wait < 500; wait++)
        {
            UIThread.RunJobs();
            AvaloniaHeadlessPlatform.ForceRenderTimerTick();
            Thread.Sleep(10);
        }

        Assert.Equal(1, dialogsShownAtCancel);
        Assert.True(appLifetime.AppShutdownToken.IsCancellationRequested);
        Assert.True(app.Disposals > 0);
        Assert.Equal(1, exits);
    }
}
