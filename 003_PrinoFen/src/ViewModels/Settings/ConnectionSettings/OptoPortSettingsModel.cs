/*
 * Holds the serial port chosen for the optical probe and saves it through the injected settings
 * manager on every change. LoadFromSettings restores the port. GetInterface builds a
 * DlmsSerialPort at a fixed 9600 baud with no parity, 8 data bits and one stop bit. Unlike the RS
 * model, no speed is stored.
 */
using System.IO.Ports;
using Dlms.Client.LinkInterface;
using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public class OptoPortSettingsModel: ViewModelBase, IInterfaceSettings
    {
        private string[] _ports;
        private string _selectedPort;
        private bool _isDropDownOpenSerialPort;
        private readonly ISettingsManager<OptoSettingsDto> _settingsManager;

        public string[] Ports
        {
            get => _ports;
            set => SetProperty(ref _ports, value);
        }

        public string SelectedPort
        {
            get => _selectedPort;
            set
            {
                SetProperty(ref _selectedPort, value);
                SaveSettings();
            }
        }
        
        /// <summary>
        /// Opening or closing the drop-down re-reads the system port list before the flag is
        /// stored.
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
        
        public void UpdatePortsList()
        {
            Ports = SerialPortHelper.GetSerialPorts();
        }
        
        private OptoSettingsDto GetSettingsModel()
        {
            var settingsDto = new OptoSettingsDto
            {
                SelectedPort = SelectedPort
            };

            return settingsDto;
        }

        private void SaveSettings()
        {
            _settingsManager.Save(GetSettingsModel());
        }

        /// <summary>
        /// A missing record keeps the current port. Restoring the port also saves it again through
        /// the setter.
        /// </summary>
        public void LoadFromSettings()
        {
            var settings = _settingsManager.Load();
            if (settings is null) return;
            SelectedPort = settings.SelectedPort;
        }

        /// <summary>
        /// Returns null until a port is chosen. The port name is not checked against the current
        /// port list here.
        /// </summary>
        public IDlmsLinkInterface GetInterface()
        {
            if (SelectedPort is null)
                return null;
    
            return new DlmsSerialPort(SelectedPort, 9600, Parity.None, 8, StopBits.One);
        }
        
        /// <summary>
        /// Fills the port list so the drop-down has entries before it is first opened.
        /// </summary>
        public OptoPortSettingsModel(ISettingsManager<OptoSettingsDto> settingsManager)
        {
            _settingsManager = settingsManager;
            UpdatePortsList();
        }
    }
}
