/*
 * Builds the main navigation menu as a two-level tree of items, each either a group holding child
 * items or a leaf tied to a view-model type, and turns selection into navigation. All selection
 * goes through the SelectedItem setter: choosing a group flips its expanded state, and choosing a
 * leaf hands its view-model type to the router callback given to the constructor. RouteMessage
 * broadcasts on the default strong-reference messenger reach the same setter through a lookup by
 * view-model type. The constructor selects the connection settings entry before it registers the
 * message listener.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.ViewModels.About;
using PrinoFen.ViewModels.AppPreferences;
using PrinoFen.ViewModels.Archives;
using PrinoFen.ViewModels.Configuration.Archive;
using PrinoFen.ViewModels.Configuration.AveragePower;
using PrinoFen.ViewModels.Configuration.CurrentReadings;
using PrinoFen.ViewModels.Configuration.DayZones;
using PrinoFen.ViewModels.Configuration.Gateway;
using PrinoFen.ViewModels.Configuration.ImpulseSettings;
using PrinoFen.ViewModels.Configuration.IEC;
using PrinoFen.ViewModels.Configuration.EventProfiles;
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
using PrinoFen.ViewModels.NetworkParameters;
using PrinoFen.ViewModels.Notification;
using PrinoFen.ViewModels.Losses;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.ViewModels.Quality;
using PrinoFen.ViewModels.Settings.ConnectionSettings;
using PrinoFen.ViewModels.SystemData;
using PrinoFen.ViewModels.Telemetry;
using PrinoFen.ViewModels.TariffSchedule;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.MainView
{
    /// <summary>
    /// View model behind the main menu; it owns the item tree and the current selection, and it
    /// navigates only through the callback passed to its constructor.
    /// </summary>
    public class MainMenuViewModel:ViewModelBase
    {
        /// <summary>
        /// Current selection; it becomes null when the setter receives a null value.
        /// </summary>
        private MainMenuItem _selectedItem;
        /// <summary>
        /// Takes the view-model type to navigate to. It is assigned once and called by the setter
        /// with no null check, so callers must pass a non-null delegate.
        /// </summary>
        private Action<Type> _routerGoToCallback;

        /// <summary>
        /// The menu must exist before SelectedItem is assigned, because the setter reads the chosen
        /// item's Childs and ViewModel and calls the router callback straight away.
        /// </summary>
        public MainMenuViewModel(Action<Type> routerCallback)
        {
            _routerGoToCallback = routerCallback;
            
            // Kept in a local because the same instance is both a child of the Settings group and
            // the initial selection; a second instance would be a different object from the one
            // shown in the tree.
            var settingsItem = new MainMenuItem(StringResources.MenuItemConnectionsSettings, null, null,typeof(ConnectionSettingsViewModel));
            
            // Each item takes a title, an icon file name, an optional child list and a view-model
            // type. Groups pass children and a null type, leaves pass null children and a type,
            // and only top-level items carry icons.
            MenuItems = new ObservableCollection<MainMenuItem>(){
                new MainMenuItem(StringResources.MenuItemPassportData, "general.png", null,typeof(PassportInformationViewModel)),
                new MainMenuItem(StringResources.ReadingsTitle, "stats.png", new List<MainMenuItem>()
                {   new MainMenuItem(StringResources.MenuItemEnergy, null, null,typeof(EnergyViewModel)),
                    new MainMenuItem(StringResources.NetworkParametersTitle, null, null,typeof(NetworkParametersViewModel)),
                    new MainMenuItem(StringResources.MenuItemTelemetry, null, null,typeof(TelemetryViewModel)),
                    new MainMenuItem(StringResources.MenuItemLosses, null, null,typeof(LossesViewModel)),
                    new MainMenuItem(StringResources.QualityTitle, null, null,typeof(QualityViewModel))
                }, null),
                new MainMenuItem(StringResources.ArchiveTitle, "file.png", null,typeof(ArchivesViewModel)),
                new MainMenuItem(StringResources.MenuItemEventProfiles, "newspaper.png", null,typeof(EventProfilesViewModel)),
                new MainMenuItem(StringResources.MenuItemLoadControl, "plug.png", null,typeof(LoadControlViewModel)),
                new MainMenuItem(StringResources.MenuItemConfig, "conf.png", new List<MainMenuItem>()
                {   
                    new MainMenuItem(StringResources.MenuItemTime, null, null, typeof(TimeConfigurationViewModel)),
                    new MainMenuItem(StringResources.MenuItemInterfaces, null, null, typeof(InterfacesViewModel)),
                    new MainMenuItem(StringResources.MenuItemUserData,null,null,typeof(UserDataViewModel)),
                    new MainMenuItem(StringResources.MenuItemImpulse,null,null,typeof(ImpulseSettingsViewModel)),
                    new MainMenuItem(StringResources.ArchiveTitle,null,null,typeof(ArchiveConfigurationViewModel)),
                    new MainMenuItem(StringResources.MenuItemPushSetup,null,null,typeof(PushSetupViewModel)),
                    new MainMenuItem(StringResources.MenuItemAveragePower,null,null,typeof(AveragePowerViewModel)),
                    new MainMenuItem(StringResources.MenuItemResistance,null,null,typeof(ResistanceViewModel)),
                    new MainMenuItem(StringResources.MenuItemIndication,null,null,typeof(IndicationPageViewModel)),
                    new MainMenuItem(StringResources.MenuItemPassword,null,null,typeof(PasswordConfigurationViewModel)),
                    new MainMenuItem(StringResources.MenuItemCurrentReadings,null,null,typeof(CurrentReadingsViewModel)),
                    new MainMenuItem(StringResources.MenuItemGateway,null,null,typeof(GatewayViewModel)),
                    new MainMenuItem(StringResources.MenuItemUpdateMeter,null,null,typeof(UpdateMeterViewModel)),
                    new MainMenuItem(StringResources.MenuItemEventProfiles,null,null,typeof(EventProfilesConfigurationViewModel)),
                    new MainMenuItem(StringResources.MenuItemTheresholds,null,null,typeof(TheresholdsPageViewModel)),
                    new MainMenuItem(StringResources.MenuItemDayZones,null,null,typeof(DayZonesViewModel)),
                    new MainMenuItem(StringResources.MenuItemIEC,null,null,typeof(IECViewModel)),
                }, null),
                new MainMenuItem(StringResources.MenuItemTariffSchedule, "calendar.png", null,typeof(TariffScheduleViewModel)),
                new MainMenuItem(StringResources.MenuItemSystemData, "search.png", null,typeof(SystemDataViewModel)),
                new MainMenuItem(StringResources.MenuItemGroupOperation, "copy.png", null, typeof(GroupOperationsViewModel)),
                new MainMenuItem(StringResources.MenuItemSettings,"settings.png",new List<MainMenuItem>(){settingsItem,
                    new MainMenuItem(StringResources.UnitsTitle, null, null,typeof(AppPreferencesViewModel)),
                new MainMenuItem(StringResources.MenuItemAbout, null, null,typeof(AboutViewModel)),}, null),
                new MainMenuItem(StringResources.MenuItemNotification, "envelope.png", null,typeof(NotificationViewModel))
            };

            // Goes through the setter like a click: the item is a leaf with a view-model type, so
            // the router callback fires with ConnectionSettingsViewModel during construction.
            SelectedItem = settingsItem;
            
            //Слушаем входящие сообщения
            StrongReferenceMessenger.Default.Register<RouteMessage>(this, (r, msg) =>
            {
                // The recipient argument is unused; the handler works on this instance. The
                // strong-reference messenger keeps this view model registered until it is
                // unregistered.
                SelectElement(msg.ViewModelType);
            });
    }

        private void SelectElement(Type vmType)
        {
            // Only the top-level collection is searched. A type that sits under a group, such as
            // EnergyViewModel under the readings group, finds no item, and the selection stays as
            // it was.
            var item = MenuItems.FirstOrDefault(d => d.ViewModel == vmType);
            // A match is assigned through the setter, so the router callback is invoked again for
            // that type.
            if (item!=null)
                SelectedItem = item;
        }

        /// <summary>
        /// SelectElement and the menu both read whatever collection is assigned here.
        /// </summary>
        public ObservableCollection<MainMenuItem> MenuItems { get; set; }

        public MainMenuItem? SelectedItem
        {
            get => _selectedItem;
            set
            {
                // A null value raises no PropertyChanged. It only flips the expanded state of the
                // item selected before, then clears the selection.
                if (value == null)
                {
                    if (_selectedItem != null)
                    {
                        // Example: the Settings group is selected and expanded, null arrives,
                        // Settings collapses, and the field becomes null.
                        _selectedItem.IsExpandedItem = !_selectedItem.IsExpandedItem;
                    }
                    _selectedItem = value;
                    return;
                }
                _selectedItem = value;
                // Told to the menu, so a move asked for by a RouteMessage shows there too and a
                // later click on the item that was selected before still navigates.
                OnPropertyChanged();
                // Groups never navigate. Selecting the configuration group, with its seventeen
                // child items, flips its expanded state and returns; selecting it again flips it
                // back.
                if (_selectedItem.Childs.Count>0)
                {
                    _selectedItem.IsExpandedItem = !_selectedItem.IsExpandedItem;
                    return;
                }

                // A leaf built without a type only changes the selection.
                if (_selectedItem.ViewModel != null)
                {
                    // The callback runs after PropertyChanged, so the menu already shows the new
                    // selection when navigation starts.
                    _routerGoToCallback!.Invoke(_selectedItem.ViewModel);
                }
            }
            
        }
        
    }
}
