/*
 * Turns a view model into its view for Avalonia's data-template lookup. A static table maps each
 * view model's exact runtime type to a factory that constructs the matching view. Match says
 * whether the table holds the data's type, and Build runs that type's factory, so the two agree as
 * long as they use the same key. Pages and group-settings editors share one table, so a new page
 * or editor needs one entry naming both types. An unlisted type, or a subclass of a listed one, is
 * not matched. No view is cached, and every Build constructs a fresh control.
 */
using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using PrinoFen.ViewModels.About;
using PrinoFen.ViewModels.AppPreferences;
using PrinoFen.ViewModels.Archives;
using PrinoFen.ViewModels.Configuration.Archive;
using PrinoFen.ViewModels.Configuration.AveragePower;
using PrinoFen.ViewModels.Configuration.CurrentReadings;
using PrinoFen.ViewModels.Configuration.DayZones;
using PrinoFen.ViewModels.Configuration.EventProfiles;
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
using PrinoFen.ViewModels.Energy;
using PrinoFen.ViewModels.EventProfiles;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.LoadControl;
using PrinoFen.ViewModels.Losses;
using PrinoFen.ViewModels.NetworkParameters;
using PrinoFen.ViewModels.Notification;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Quality;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.SystemData;
using PrinoFen.ViewModels.TariffSchedule;
using PrinoFen.ViewModels.Telemetry;
using PrinoFen.Views.About;
using PrinoFen.Views.AppPreferences;
using PrinoFen.Views.Archives;
using PrinoFen.Views.Configuration.Archive;
using PrinoFen.Views.Configuration.AveragePower;
using PrinoFen.Views.Configuration.CurrentReadings;
using PrinoFen.Views.Configuration.DayZones;
using PrinoFen.Views.Configuration.EventProfiles;
using PrinoFen.Views.Configuration.Gateway;
using PrinoFen.Views.Configuration.IEC;
using PrinoFen.Views.Configuration.ImpulseSettings;
using PrinoFen.Views.Configuration.Indication;
using PrinoFen.Views.Configuration.Interfaces;
using PrinoFen.Views.Configuration.Password;
using PrinoFen.Views.Configuration.PushSetup;
using PrinoFen.Views.Configuration.Resistance;
using PrinoFen.Views.Configuration.Theresholds;
using PrinoFen.Views.Configuration.Time;
using PrinoFen.Views.Configuration.UpdateMeter;
using PrinoFen.Views.Configuration.UserData;
using PrinoFen.Views.Energy;
using PrinoFen.Views.EventProfiles;
using PrinoFen.Views.GroupOperations;
using PrinoFen.Views.LoadControl;
using PrinoFen.Views.Losses;
using PrinoFen.Views.NetworkParameters;
using PrinoFen.Views.Notification;
using PrinoFen.Views.PassportInformation;
using PrinoFen.Views.Quality;
using PrinoFen.Views.Settings.ConnectionSettings;
using PrinoFen.Views.SystemData;
using PrinoFen.Views.TariffSchedule;
using PrinoFen.Views.Telemetry;

namespace PrinoFen;

/// <summary>
/// Shows a view model through its view. The view models that reach a ContentControl (the pages
/// and the group-settings editors) are listed here with their views; any other object keeps the
/// default presentation.
/// </summary>
public class ViewLocator : IDataTemplate
{
    /// <summary>
    /// The table is built once, when the class is first used, and is only read afterwards, so every
    /// ViewLocator instance shares it. The values are factories rather than controls because an
    /// Avalonia control can have only one parent. Handing one shared instance to two
    /// ContentControls would fail, while a lambda yields a new view on each call. The initializer
    /// uses the indexer, so a type listed twice does not throw; the later entry silently replaces
    /// the earlier one. Keys are compared by Type identity, so each entry must name the concrete
    /// view model class, not a base class or an interface.
    /// </summary>
    private static readonly Dictionary<Type, Func<Control>> _views = new()
    {
        [typeof(ConnectionSettingsViewModel)] = () => new ConnectionSettingsView(),
        [typeof(PassportInformationViewModel)] = () => new PassportInformationView(),
        [typeof(LoadControlViewModel)] = () => new LoadControlView(),
        [typeof(NetworkParametersViewModel)] = () => new NetworkParametersView(),
        [typeof(TelemetryViewModel)] = () => new TelemetryView(),
        [typeof(AppPreferencesViewModel)] = () => new AppPreferencesView(),
        [typeof(EventProfilesViewModel)] = () => new EventProfilesView(),
        [typeof(ArchivesViewModel)] = () => new ArchivesView(),
        [typeof(QualityViewModel)] = () => new QualityView(),
        [typeof(TariffScheduleViewModel)] = () => new TariffScheduleView(),
        [typeof(GroupOperationsViewModel)] = () => new GroupOperationsView(),
        [typeof(EventProfilesConfigurationViewModel)] = () => new EventProfilesConfigurationView(),
        [typeof(ArchiveConfigurationViewModel)] = () => new ArchiveConfigurationView(),
        [typeof(UserDataViewModel)] = () => new UserDataView(),
        [typeof(TimeConfigurationViewModel)] = () => new TimeConfigurationView(),
        [typeof(ImpulseSettingsViewModel)] = () => new ImpulseSettingsView(),
        [typeof(InterfacesViewModel)] = () => new InterfacesView(),
        [typeof(TheresholdsPageViewModel)] = () => new TheresholdsPageView(),
        [typeof(IndicationPageViewModel)] = () => new IndicationPageView(),
        [typeof(EnergyViewModel)] = () => new EnergyView(),
        [typeof(PasswordConfigurationViewModel)] = () => new PasswordConfigurationView(),
        [typeof(DayZonesViewModel)] = () => new DayZonesView(),
        [typeof(UpdateMeterViewModel)] = () => new UpdateMeterView(),
        [typeof(SystemDataViewModel)] = () => new SystemDataView(),
        [typeof(LossesViewModel)] = () => new LossesView(),
        [typeof(AveragePowerViewModel)] = () => new AveragePowerView(),
        [typeof(ResistanceViewModel)] = () => new ResistanceView(),
        [typeof(CurrentReadingsViewModel)] = () => new CurrentReadingsView(),
        [typeof(GatewayViewModel)] = () => new GatewayView(),
        [typeof(IECViewModel)] = () => new IECView(),
        [typeof(NotificationViewModel)] = () => new NotificationView(),
        [typeof(PushSetupViewModel)] = () => new PushSetupView(),
        [typeof(AboutViewModel)] = () => new AboutView(),
        // Editors shown in the group-settings overlay.
        [typeof(LimitersObjectViewModel)] = () => new LimitersObjectView(),
        [typeof(ResetArchiveListViewModel)] = () => new ResetArchiveListView(),
        [typeof(ArchiveRecordingPeriodViewModel)] = () => new ArchiveRecordingPeriodView(),
        [typeof(ArchiveBillingPeriodViewModel)] = () => new ArchiveBillingPeriodView(),
        [typeof(TheresholdsViewModel)] = () => new TheresholdsView(),
        [typeof(OtherLCDSettingsViewModel)] = () => new OtherLCDSettingsView(),
        [typeof(TamperSettingsViewModel)] = () => new TamperSettingsView(),
        [typeof(IndicationSettingsViewModel)] = () => new IndicationSettingsView(),
        [typeof(ResetEventProfilesListViewModel)] = () => new ResetEventProfilesListView(),
        [typeof(ImpulseViewModel)] = () => new ImpulseView(),
        [typeof(TransformationCoefficientsConfigurationViewModel)] = () => new TransformationCoefficientsConfigurationView(),
        [typeof(MeteringPointDataViewModel)] = () => new MeteringPointDataView(),
        [typeof(OptoportSettingsViewModel)] = () => new OptoportSettingsView(),
        [typeof(EthernetSettingsViewModel)] = () => new EthernetSettingsView(),
        [typeof(RsSettingsViewModel)] = () => new RsSettingsView(),
        [typeof(GsmSettingsViewModel)] = () => new GsmSettingsView(),
        [typeof(ProtocolManagerSettingsViewModel)] = () => new ProtocolManagerSettingsView(),
        [typeof(SntpSetingsViewModel)] = () => new SntpSetingsView(),
        [typeof(OtherClockSetingsViewModel)] = () => new OtherClockSetingsView(),
        [typeof(ClockSetupViewModel)] = () => new ClockSetupView(),
    };

    /// <summary>
    /// Returns null for null data and for any type missing from the table, which matches what Match
    /// reports. The lookup uses param.GetType(), the runtime type. A view model held through a
    /// base-class variable therefore still finds its entry, but an instance of a derived class does
    /// not. The single TryGetValue call both tests the key and fetches the factory. The factory
    /// runs only on a hit, and it produces a new view each time.
    /// </summary>
    public Control? Build(object? param) =>
        param is not null && _views.TryGetValue(param.GetType(), out var createView) ? createView() : null;

    /// <summary>
    /// Uses the same exact-type key as Build, so whenever this returns true, Build finds a factory
    /// and returns a control. Null never matches. Neither does an object whose type is absent from
    /// the table, so such content falls through to other templates or to the default display.
    /// </summary>
    public bool Match(object? data) => data is not null && _views.ContainsKey(data.GetType());
}
