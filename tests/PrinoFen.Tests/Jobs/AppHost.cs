using System.Reflection;
using Avalonia;
using Avalonia.Headless;
using MeterSimulator;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

[assembly: AvaloniaTestApplication(typeof(PrinoFen.Tests.Jobs.AppHost))]
// The app keeps its state in statics (MeterManager.Instance, DriverManager, the messenger, user settings),
// so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoFen.Tests.Jobs;

/// <summary>
/// Runs the app's own start (its DI container and the splash that loads the drivers) headless, and
/// connects it to the meter stand-in on a free loopback port the way a user does on the connection page.
/// Job tests are [AvaloniaFact], so they run on the headless UI thread.
/// </summary>
public static class AppHost
{
    private static ServiceProvider? _services;

    /// <summary>
    /// Skia draws for real, so what the app renders into files (report charts, screenshots) has content.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() =>
        AppBuilder.Configure<Application>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });

    /// <summary>
    /// The container App.ConfigureServices builds at start (every page model a singleton).
    /// </summary>
    public static IServiceProvider Services => _services ??= (ServiceProvider)typeof(global::PrinoFen.App)
        .GetMethod("ConfigureServices", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, null)!;

    public static T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>
    /// The main window's view model, after its splash has loaded the drivers.
    /// </summary>
    public static async Task<MainViewModel> StartAsync()
    {
        var main = Get<MainViewModel>();
        if (main.InitAppViewModel.IsLoading)
        {
            main.InitAppViewModel.LoadAppData();
            while (main.InitAppViewModel.IsLoading)
            {
                await Task.Delay(20);
            }
        }
        return main;
    }

    /// <summary>
    /// Starts a meter stand-in and connects to it over TCP as the given client type, through the
    /// connection page. Returns the meter; the caller disconnects and stops it (see <see cref="DisconnectAsync"/>).
    /// </summary>
    public static async Task<Meter> ConnectTcpAsync(UserType user = UserType.Configurator, SimulatorOptions? options = null)
    {
        await StartAsync();
        // The stand-in loads its driver synchronously, so it is built off the UI thread.
        var meter = await Task.Run(() =>
        {
            var m = new Meter(options ?? new SimulatorOptions { Port = 0 });
            m.Start();
            return m;
        });

        var connection = Get<ConnectionSettingsViewModel>();
        connection.PasswordSettings.LoadDefaults();
        connection.PasswordSettings.SelectedClientType = connection.PasswordSettings.ClientTypes.First(c => c.UserType == user);
        connection.InterfaceSettings.SelectedInterface =
            connection.InterfaceSettings.InterfaceTypes.First(i => i.InterfaceType == InterfaceType.TCP);
        connection.InterfaceSettings.TCP.Ip = "127.0.0.1";
        connection.InterfaceSettings.TCP.Port = meter.Port;
        connection.OtherSettings.ResponseTimeout = 5000;
        var passport = Get<PassportInformationViewModel>();
        passport.Items = new();
        await connection.Connect();
        // After a connect the app moves to the passport page, which reads the meter; wait for that read
        // so the test's own commands don't meet a busy link.
        for (var i = 0; i < 200 && passport.Items.Count == 0; i++)
        {
            await Task.Delay(25);
        }
        return meter;
    }

    public static async Task DisconnectAsync(Meter meter)
    {
        await Get<ConnectionSettingsViewModel>().Disconnect();
        meter.Stop();
    }
}
