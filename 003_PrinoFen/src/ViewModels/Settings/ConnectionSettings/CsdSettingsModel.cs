/*
 * Holds the serial port, baud rate and phone number for a CSD dial-up link and persists them
 * through the injected settings manager. Each of the three value setters saves the whole record at
 * once. LoadFromSettings restores the values, and GetInterface turns a complete set into a
 * DlmsCsdSerialPort for the connection view model.
 */
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;
using PrinoFen.Settings;
using System.IO.Ports;
using Dlms.Client.LinkInterface;
using PrinoFen.Managers;
using PrinoFen.Settings.ConnectionSettings;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public class CsdSettingsModel : ViewModelBase, IInterfaceSettings
    {
        private int[] _availableBaud;
        private string[] _ports;
        private string _selectedPort;
        private int? _selectedSpeed;
        private string _phoneNumber;
        private bool _isDropDownOpenSerialPort;
        /// <summary>
        /// Store for the three values. Every save writes a full CsdSettingsDto, not just the field
        /// that changed.
        /// </summary>
        private readonly ISettingsManager<CsdSettingsDto> _settingsManager;

        public string[] Ports
        {
            get => _ports;
            set => SetProperty(ref _ports, value);
        }
        /// <summary>
        /// Changing the port refreshes the baud list and saves. The list is the same fixed set for
        /// every port and does not clear the chosen speed.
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
        /// Each open or close of the port drop-down re-reads the system's serial ports before
        /// storing the flag, so newly attached adapters appear.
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

        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                SetProperty(ref _phoneNumber, value);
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

        /// <summary>
        /// Snapshot of the current values, with nulls for anything not chosen yet.
        /// </summary>
        private CsdSettingsDto GetSettingsModel()
        {
            var settingsDto = new CsdSettingsDto
            {
                SelectedSpeed = SelectedSpeed,
                SelectedPort = SelectedPort,
                PhoneNumber = PhoneNumber
            };

            return settingsDto;
        }

        private void SaveSettings()
        {
            _settingsManager.Save(GetSettingsModel());
        }

        /// <summary>
        /// A missing record leaves all fields as they are. Each assignment below saves through its
        /// setter, so the record is rewritten three times. After the port is set it briefly holds
        /// the old speed and phone number, and the last write holds all three loaded values.
        /// </summary>
        public void LoadFromSettings()
        {
            var settings = _settingsManager.Load();
            if (settings is null) return;
            SelectedPort = settings.SelectedPort;
            SelectedSpeed = settings.SelectedSpeed;
            PhoneNumber = settings.PhoneNumber;
        }

        /// <summary>
        /// Returns null unless a port, a speed and a non-blank phone number are all present. The
        /// link always uses no parity, 8 data bits, one stop bit and the MeterManager logger.
        /// </summary>
        public IDlmsLinkInterface GetInterface()
        {
            if (SelectedPort is null || !SelectedSpeed.HasValue || string.IsNullOrWhiteSpace(PhoneNumber))
                return null;
            
            return new DlmsCsdSerialPort(SelectedPort, PhoneNumber, null, MeterManager.Instance.Logger,
                SelectedSpeed.Value, Parity.None, 8, StopBits.One);
        }

        /// <summary>
        /// Only the port list is filled here. AvailableBaud stays unset until SelectedPort is
        /// assigned, which LoadFromSettings does when a record exists.
        /// </summary>
        public CsdSettingsModel(ISettingsManager<CsdSettingsDto> settingsManager)
        {
            _settingsManager = settingsManager;
            UpdatePortsList();
        }
    }
}
