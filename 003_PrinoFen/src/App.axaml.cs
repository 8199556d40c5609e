/*
 * Starts the Avalonia application. Once the framework is initialized, it upgrades settings from a
 * previous version when needed and applies the saved culture. It then builds a
 * dependency-injection container of singleton view models and gives the resolved main view model
 * to whichever window or single view the platform lifetime offers. The router in that container
 * creates pages by asking the same provider for their type, so navigation works only for page
 * types registered in ConfigureServices. Culture is set before any view model is resolved.
 */
using System.Configuration;
using System.Globalization;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data.Core.Plugins;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;
using PrinoFen.Routing;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels;
using PrinoFen.ViewModels.About;
using PrinoFen.ViewModels.AppPreferences;
using PrinoFen.ViewModels.Archives;
using PrinoFen.ViewModels.Configuration.Archive;
using PrinoFen.ViewModels.Configuration.AveragePower;
using PrinoFen.ViewModels.Configuration.CurrentReadings;
using PrinoFen.ViewModels.Configuration.DayZones;
using PrinoFen.ViewModels.Configuration.Gateway;
using PrinoFen.ViewModels.Configuration.IEC;
using PrinoFen.ViewModels.Configuration.ImpulseSettings;
using PrinoFen.ViewModels.Configuration.Indication;
using PrinoFen.ViewModels.Configuration.Interfaces;
using PrinoFen.ViewModels.Configuration.Password;
using PrinoFen.ViewModels.Configuration.PushSetup;
using PrinoFen.ViewModels.Configuration.Resistance;
using PrinoFen.ViewModels.Configuration.Theresholds;
using PrinoFen.ViewModels.Configuration.Time;
using PrinoFen.ViewModels.Configuration.UpdateMeter;
using PrinoFen.ViewModels.Configuration.UserData;
using PrinoFen.ViewModels.EventProfiles;
using PrinoFen.ViewModels.Energy;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.LoadControl;
using PrinoFen.ViewModels.Losses;
using PrinoFen.ViewModels.MainView;
using PrinoFen.ViewModels.NetworkParameters;
using PrinoFen.ViewModels.Notification;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Quality;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.SystemData;
using PrinoFen.ViewModels.TariffSchedule;
using PrinoFen.ViewModels.Telemetry;
using PrinoFen.ViewModels.Configuration.EventProfiles;
using PrinoFen.Views;
using Microsoft.Extensions.DependencyInjection;

namespace PrinoFen;

/// <summary>
/// Avalonia calls Initialize to load the XAML before it calls OnFrameworkInitializationCompleted,
/// so resources declared in XAML exist by the time startup wiring runs.
/// </summary>
public class App : Application
{
    /// <summary>
    /// Культура приложения.
    /// </summary>
    private readonly DefaultAppPreferencesManager<string> _cultureSettings = new("CultureSettings");

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public override void Initialize() => AvaloniaXamlLoader.Load(this);

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    public override void OnFrameworkInitializationCompleted()
    {
        // Line below is needed to remove Avalonia data validation.
        // Without this line you will get duplicate validations from both Avalonia and CT
        BindingPlugins.DataValidators.RemoveAt(0);
        // Upgrades run before culture loading and before any view model is resolved, so everything
        // created below reads the upgraded values. They run only while this version has no settings
        // file of its own: Upgrade copies the previous version's values, which would otherwise
        // replace every change made since the update.
        // The user settings live under the local application data folder; on Linux a missing
        // ~/.local/share would make Upgrade fail, so the folder is created first.
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
        // PerUserRoamingAndLocal resolves to the local user configuration path for the running
        // version. The upgrades therefore run only on a start where that file does not yet exist.
        if (!File.Exists(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath))
        {
            AppPreferencesSettings.Default.Upgrade();
            ConnectionSettings.Default.Upgrade();
            ArchiveSettings.Default.Upgrade();
        }
        // The culture is set before ConfigureServices and before the main view model is resolved.
        // Any view model constructor that formats numbers or loads localized strings already sees
        // the chosen culture.
        LoadCulture();
        // DI - регистрация сервисов
        var services = ConfigureServices();

        // Resolving the main view model also builds its constructor dependencies. Because every
        // registration is a singleton, later lookups of the same types return these same
        // instances.
        MainViewModel mainViewModel = services.GetRequiredService<MainViewModel>();
        
        // Only desktop and single-view lifetimes are handled. Under any other lifetime the main
        // view model is still created, but nothing is assigned to display it.
        switch (ApplicationLifetime)
        {
            case IClassicDesktopStyleApplicationLifetime desktop:
                desktop.MainWindow = new MainWindow()
                {
                    DataContext = mainViewModel
                };
                break;
            case ISingleViewApplicationLifetime singleViewPlatform:
                singleViewPlatform.MainView = new MainView()
                {
                    DataContext = mainViewModel
                };
                break;
        }

        // The base call comes after the main window or view is assigned.
        base.OnFrameworkInitializationCompleted();
    }

    private void LoadCulture()
    {
        // An empty or missing stored value falls back to AppCulture.DefaultCulture, so a first
        // start with no saved preference still gets a valid culture name.
        var cultureSetting = _cultureSettings.Load();
        if (string.IsNullOrEmpty(cultureSetting))
        {
            cultureSetting = AppCulture.DefaultCulture;
        }
        // The CultureInfo constructor throws CultureNotFoundException for a name it does not
        // recognize. A stored value such as "ru-RU" gives Russian number and date formatting and
        // Russian resource lookup.
        CultureInfo culture = new CultureInfo(cultureSetting);
        // This sets the culture of the calling thread only; nothing here changes
        // CultureInfo.DefaultThreadCurrentCulture or DefaultThreadCurrentUICulture.
        Thread.CurrentThread.CurrentUICulture = culture;
        Thread.CurrentThread.CurrentCulture = culture;
    }

    private static ServiceProvider ConfigureServices()
    {
        var services = new ServiceCollection();
        // The router receives a factory that resolves a page type from the provider and casts it
        // to PageModelBase. An unregistered type makes GetRequiredService throw, and a registered
        // type that does not derive from PageModelBase fails the cast.
        services.AddSingleton(s => new HistoryRouter<PageModelBase>(t =>
            (PageModelBase) s.GetRequiredService(t)));
        // Each view model is registered as a singleton, so returning to a page reuses the same
        // instance and keeps its state for the rest of the application's life.
        services.AddSingleton<MainViewModel>();
        services.AddSingleton<ConnectionSettingsViewModel>();
        services.AddSingleton<PassportInformationViewModel>();
        services.AddSingleton<LoadControlViewModel>();
        services.AddSingleton<NetworkParametersViewModel>();
        services.AddSingleton<TelemetryViewModel>();
        services.AddSingleton<AppPreferencesViewModel>();
        services.AddSingleton<EventProfilesViewModel>();
        services.AddSingleton<ArchivesViewModel>();
        services.AddSingleton<QualityViewModel>();
        services.AddSingleton<TariffScheduleViewModel>();
        services.AddSingleton<GroupOperationsViewModel>();
        services.AddSingleton<EventProfilesConfigurationViewModel>();
        services.AddSingleton<ArchiveConfigurationViewModel>();
        services.AddSingleton<UserDataViewModel>();
        services.AddSingleton<TimeConfigurationViewModel>();
        services.AddSingleton<ImpulseSettingsViewModel>();
        services.AddSingleton<InterfacesViewModel>();
        services.AddSingleton<TheresholdsPageViewModel>();
        services.AddSingleton<IndicationPageViewModel>();
        services.AddSingleton<LimitersObjectViewModel>();
        services.AddSingleton<EnergyViewModel>();
        services.AddSingleton<PasswordConfigurationViewModel>();
        services.AddSingleton<DayZonesViewModel>();
        services.AddSingleton<UpdateMeterViewModel>();
        services.AddSingleton<SystemDataViewModel>();
        services.AddSingleton<LossesViewModel>();
        services.AddSingleton<AveragePowerViewModel>();
        services.AddSingleton<ResistanceViewModel>();
        services.AddSingleton<CurrentReadingsViewModel>();
        services.AddSingleton<GatewayViewModel>();
        services.AddSingleton<IECViewModel>();
        services.AddSingleton<NotificationViewModel>();
        services.AddSingleton<PushSetupViewModel>();
        services.AddSingleton<AboutViewModel>();

        // BuildServiceProvider without options does not validate registrations at build time, so a
        // missing constructor dependency shows up only when that type is first resolved.
        return services.BuildServiceProvider();
    }
}
