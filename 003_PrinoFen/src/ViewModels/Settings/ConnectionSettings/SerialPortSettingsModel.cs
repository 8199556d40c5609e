/*
 * Holds the port and baud rate for the RS serial link and saves both through the injected settings
 * manager whenever either changes. LoadFromSettings restores them. GetInterface builds a
 * DlmsSerialPort with no parity, 8 data bits and one stop bit once both are set.
 */
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;
using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;
using System.IO.Ports;
using Dlms.Client.LinkInterface;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public class SerialPortSettingsModel : ViewModelBase, IInterfaceSettings
    {
        private int[] _availableBaud;
        private string[] _ports;
        private string _selectedPort;
        private int? _selectedSpeed;
        private bool _isDropDownOpenSerialPort;
        private readonly ISettingsManager<RsSettingsDto> _settingsManager;

        public string[] Ports
        {
            get => _ports;
            set => SetProperty(ref _ports, value);
        }
        /// <summary>
        /// Choosing a port refreshes the fixed baud list and saves. It does not clear the selected
        /// speed.
        /// </summary>
        public string SelectedPort
        {
            get => _selectedPort;
            set
            {
                SetProperty(ref _selectedPort, value);
                UpdateSpeedList();
                SaveSettings();
            }
        }
        
        /// <summary>
        /// Re-reads the system ports on every open or close of the drop-down.
        /// </summary>
        public bool IsDropDownOpenSerialPort
        {
            get => _isDropDownOpenSerialPort;
            set
            {
                UpdatePortsList();
                SetProperty(ref _isDropDownOpenSerialPort, value);
            }
        }

        public int? SelectedSpeed
        {
            get => _selectedSpeed;
            set
            {
                SetProperty(ref _selectedSpeed, value);
                SaveSettings();
            }
        }

        public int[] AvailableBaud
        {
            get => _availableBaud;
            set => SetProperty(ref _availableBaud, value);
        }

        public void UpdatePortsList()
        {
            Ports = SerialPortHelper.GetSerialPorts();
        }

        public void UpdateSpeedList()
        {
            AvailableBaud = SerialPortHelper.GetBaudRates();
        }

        private RsSettingsDto GetSettingsModel()
        {
            var settingsDto = new RsSettingsDto
            {
                SelectedSpeed = SelectedSpeed,
                SelectedPort = SelectedPort
            };

            return settingsDto;
        }

        private void SaveSettings()
        {
            _settingsManager.Save(GetSettingsModel());
        }

        /// <summary>
        /// A missing record leaves the fields unchanged. Setting the port first saves a record with
        /// the old speed. The speed assignment then saves again with both loaded values.
        /// </summary>
        public void LoadFromSettings()
        {
            var settings = _settingsManager.Load();
            if (settings is null) return;
            SelectedPort = settings.SelectedPort;
            SelectedSpeed = settings.SelectedSpeed;
        }

        /// <summary>
        /// Returns null until both a port and a speed are chosen; for example, a port with a null
        /// speed gives null.
        /// </summary>
        public IDlmsLinkInterface GetInterface()
        {
            if (SelectedPort is null || !SelectedSpeed.HasValue)
                return null;

            return new DlmsSerialPort(SelectedPort, SelectedSpeed.Value, Parity.None, 8, StopBits.One);
        }

        /// <summary>
        /// Only the port list is filled here. The baud list is filled once SelectedPort is
        /// assigned.
        /// </summary>
        public SerialPortSettingsModel(ISettingsManager<RsSettingsDto> settingsManager)
        {
            _settingsManager = settingsManager;
            UpdatePortsList();
        }
    }

}
