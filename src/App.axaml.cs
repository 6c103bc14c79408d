using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using CryptoNG.Abstractions.App;
using CryptoNG.Abstractions.Cryptography.Providers;
using CryptoNG.Abstractions.Dialogs;
using CryptoNG.Abstractions.Drivers;
using CryptoNG.Abstractions.Sessions;
using CryptoNG.Abstractions.UI;
using CryptoNG.Abstractions.Updates;
using CryptoNG.Abstractions.UsersSettings;
using CryptoNG.Application.Desktop.Configuration;
using CryptoNG.Application.Desktop.DependencyInjection;
using CryptoNG.Application.Desktop.Services;
using CryptoNG.Services.Cryptography.Providers;
using CryptoNG.Services.Drivers;
using CryptoNG.Services.Sessions;
using CryptoNG.Services.UsersSettings;
using Microsoft.ApplicationInsights;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace CryptoNG.Application.Desktop;

public partial class App : Avalonia.Application, IDisposable
{
    private IHost? _host;

    internal static AppInfo Info { get; } = new();

    /// <summary>
    /// Outlives the services, so Program can run a scheduled installer after they are disposed.
    /// </summary>
    public static IUpdateInstaller UpdateInstaller { get; } = new UpdateInstaller();

    public static TelemetryClient? TelemetryClient { get; private set; }

    public override void Initialize() => AvaloniaXamlLoader.Load(this);

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime)
        {
            // Reads appsettings.json beside the executable, whatever the working directory is.
            var builder = Host.CreateApplicationBuilder(new HostApplicationBuilderSettings { ContentRootPath = AppContext.BaseDirectory });
            builder.Services
                .AddLogging(builder.Configuration, out var telemetryClient)
                .AddConfiguration(builder.Configuration)
                .AddAppLifetime()
                .AddSingleton(typeof(Lazy<>), typeof(LazyService<>))
                .AddSingleton<IDispatcher, Dispatcher>()
                .AddSingleton<IDialogService, DialogService>()
                .AddSingleton<IUsersSettingsManager, UsersSettingsManager>()
                .AddSingleton<IDriversManager, DriversManager>()
                .AddSingleton<IProvidersManager, ProvidersManager>()
                .AddSingleton<ISessionInfoProvider, SessionInfoProvider>();
            TelemetryClient = telemetryClient;
            _host = builder.Build();

            // Set through AppLifetime so it hooks the window's close.
            _host.Services.GetRequiredService<IAppLifetime<Window>>().MainWindow = new MainWindow();

            // Logged while the services live: the session's info is read here, so the lines that
            // Program writes after they are disposed carry it too.
            Serilog.Log.Information("The app has started");
        }

        base.OnFrameworkInitializationCompleted();
    }

    public void Dispose() => _host?.Dispose();
}
