/*
 * Keeps which of five link types is selected and owns one settings model per type, each with its
 * own persisted store. The constructor runs Init, which restores the selection first and then each
 * sub-model's saved values. GetSelectedInterface dispatches on the selected type to the matching
 * sub-model, which builds the link object or returns null when its settings are incomplete.
 * Changing the selection saves it at once.
 */
using System.Collections.Generic;
using System.Linq;
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.Helpers;
using Dlms.Client.LinkInterface;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public class InterfaceSettingsModel : ViewModelBase
    {
        private InterfaceTypeComboboxItem _selectedInterface;
        /// <summary>
        /// Store holding only the selected interface type.
        /// </summary>
        private DefaultConnectionSettingsManager<InterfaceSettingsDto> _settings = new("InterfaceSettings");

        /// <summary>
        /// Order matters: First() falls back to the Optoport entry. The capacity of 5 matches the
        /// five entries listed.
        /// </summary>
        public List<InterfaceTypeComboboxItem> InterfaceTypes { get; set; }
            = new(5)
            {
                new InterfaceTypeComboboxItem(InterfaceType.Optoport),
                new InterfaceTypeComboboxItem( InterfaceType.Rs),
                new InterfaceTypeComboboxItem(InterfaceType.TCP), 
                new InterfaceTypeComboboxItem(InterfaceType.TCPServer),
                new InterfaceTypeComboboxItem(InterfaceType.Csd)
            };

        public SerialPortSettingsModel Rs { get; set; } = new(new DefaultConnectionSettingsManager<RsSettingsDto>("RsSettings"));

        public OptoPortSettingsModel Opto { get; set; } = new(new DefaultConnectionSettingsManager<OptoSettingsDto>("OptoSettings"));

        public TCPServerSettingsModel TCPServer { get; set; } = new(new DefaultConnectionSettingsManager<TcpServerSettingsDto>("TcpServerSettings"));

        public TCPSettingsModel TCP { get; set; } = new(
            new DefaultConnectionSettingsManager<TcpSettingsDto>("TcpSettings"),
            new DefaultConnectionSettingsManager<TcpConnectionsDto>("TcpConnections"));

        public CsdSettingsModel Csd { get; set; } = new(new DefaultConnectionSettingsManager<CsdSettingsDto>("CsdSettings"));

        /// <summary>
        /// Property initializers run before this body, so all sub-models exist when Init loads
        /// them.
        /// </summary>
        public InterfaceSettingsModel()
        {
            Init();
        }
        
        /// <summary>
        /// ConnectionSettingsViewModel.LoadDefaults calls this again after a reset.
        /// </summary>
        public void Init()
        {
            LoadFromSettings();
            Rs.LoadFromSettings();
            TCP.LoadFromSettings();
            TCPServer.LoadFromSettings();
            Opto.LoadFromSettings();
            Csd.LoadFromSettings();
        }
        
        /// <summary>
        /// A saved null type becomes Optoport, and a saved type missing from the list becomes the
        /// first entry; with no record the first entry is used too. The setter saves, so loading
        /// also writes the resolved choice back. For example, a record with a null type is stored
        /// again with Optoport.
        /// </summary>
        public void LoadFromSettings()
        {
            var settings = _settings.Load();
            if (settings is not null)
            {
                var selInterface = settings.InterfaceType ?? InterfaceType.Optoport;
                SelectedInterface = InterfaceTypes.FirstOrDefault(it => it.InterfaceType == selInterface)
                    ?? InterfaceTypes.First();
            }
            else
            {
                SelectedInterface = InterfaceTypes.First();
            }
        }

        /// <summary>
        /// Nothing is saved while the selection is null.
        /// </summary>
        private void SaveSettings()
        {
            if (SelectedInterface != null)
                _settings.Save(new InterfaceSettingsDto { InterfaceType = SelectedInterface.InterfaceType });
        }
        public InterfaceTypeComboboxItem SelectedInterface
        {
            get => _selectedInterface;
            set
            {
                SetProperty(ref _selectedInterface, value);
                SaveSettings();
            }
        }
        
        /// <summary>
        /// Returns null when nothing is selected, when the type has no case below, or when the
        /// chosen sub-model's settings are incomplete. CreateClient and ConnectWithInterfaceWait
        /// both stop on null.
        /// </summary>
        public IDlmsLinkInterface GetSelectedInterface()
        {
            if (_selectedInterface == null)
                return null;

            switch (_selectedInterface.InterfaceType)
            {
                case ViewModels.Settings.ConnectionSettings.InterfaceType.Rs:
                    return Rs?.GetInterface();
                case ViewModels.Settings.ConnectionSettings.InterfaceType.TCP:
                    return TCP?.GetInterface();
                case ViewModels.Settings.ConnectionSettings.InterfaceType.Optoport:
                    return Opto?.GetInterface();
                case ViewModels.Settings.ConnectionSettings.InterfaceType.TCPServer:
                    return TCPServer?.GetInterface();
                case ViewModels.Settings.ConnectionSettings.InterfaceType.Csd:
                    return Csd?.GetInterface();
                default:
                    return null;
            }
        }
    }
}
