/*
 * Holds IP and port for the client TCP link, plus a list of up to five recent connections shown
 * newest first. Choosing a recent entry copies its IP and port into the editable fields.
 * GetInterface saves the current IP and port, records the connection in the recent list, persists
 * that list, and returns a DlmsTcp. The constructor loads nothing, so LoadFromSettings must be
 * called separately.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.LinkInterface;

using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;
using System.Collections.ObjectModel;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public partial class TCPSettingsModel : ViewModelBase, IInterfaceSettings
    {
        /// <summary>
        /// Caps LastConnections; a new connection beyond this count evicts the entry with the
        /// oldest timestamp.
        /// </summary>
        private const int _maxLastConnections = 5;

        private readonly ISettingsManager<TcpSettingsDto> _settingsManager;
        private readonly ISettingsManager<TcpConnectionsDto> _savedConnectionsManager;

        [ObservableProperty]
        private string? _ip;

        [ObservableProperty]
        private int? _port;

        public ObservableCollection<TcpConnectionInfo> LastConnections { get; set; } = [];
        private TcpConnectionInfo _selectedInfo;
        public TcpConnectionInfo SelectedInfo 
        {
            get => _selectedInfo;
            set
            {
                SetProperty(ref _selectedInfo, value);
                // Clearing the selection leaves the current IP and port unchanged.
                if (value != null)
                {
                    Ip = value.IP;
                    Port = value.Port;
                }
            }
        }
        private TcpSettingsDto? GetSettingsModel()
        {
            return new TcpSettingsDto()
            {
                Port = Port,
                IP = Ip!
            };
        }
        private void SaveSettings()
        {
            _settingsManager.Save(GetSettingsModel()!);
        }
        /// <summary>
        /// A known ip and port pair only gets its timestamp refreshed, and its place in the list
        /// stays until the next load re-sorts it. A new pair first evicts the oldest entry when
        /// five are already held, then is added. The list is then rebuilt newest first, so five
        /// entries plus one new connection still leaves five, with the new one on top.
        /// </summary>
        private void SaveConnectionsSettings(string ip, int port)
        {
            var currest = LastConnections.FirstOrDefault(x => x.IP == ip && x.Port == port);
            if (currest == null)
            {
                if (LastConnections.Count >= _maxLastConnections)
                {
                    var oldest = LastConnections.MinBy(x => x.Timestamp);
                    if (oldest != null)
                        LastConnections.Remove(oldest);
                }
                var list = LastConnections.ToList();
                var newInfo = new TcpConnectionInfo
                {
                    IP = ip,
                    Port = port,
                    Timestamp = DateTime.Now
                };
                

                list.Add(newInfo);
                // Clearing and re-adding lets the ObservableCollection notify the view of the new
                // sorted order.
                LastConnections.Clear();
                list.OrderByDescending(x => x.Timestamp).ToList().ForEach(x => LastConnections.Add(x));
            }
            else
            {
                currest.Timestamp = DateTime.Now;
            }
            // The whole list is written each time, whether or not it gained an entry.
            _savedConnectionsManager.Save(
                new TcpConnectionsDto() 
                { 
                    Connections = LastConnections.ToArray()
                });

        }

        public void LoadFromSettings()
        {
            var settings = _settingsManager.Load();
            if (settings != null)
            {
                Ip = settings.IP;
                Port = settings.Port;
            }
            var connections = _savedConnectionsManager.Load();
            if (connections?.Connections != null)
            {
                LastConnections.Clear();
                // Stored entries are re-sorted newest first, whatever order they were saved in.
                connections.Connections.OrderByDescending(x => x.Timestamp).ToList().ForEach(x => LastConnections.Add(x));
            }
        }
        public IDlmsLinkInterface? GetInterface()
        {
            // Without both an IP and a port, nothing is saved and no interface is built.
            if (Ip == null || !Port.HasValue)
            {   
                return null;
            }
            SaveSettings();
            SaveConnectionsSettings(Ip, Port.Value);
            return new DlmsTcp(Ip, Port.Value);
        }

        public TCPSettingsModel(ISettingsManager<TcpSettingsDto> settingsManager, ISettingsManager<TcpConnectionsDto> savedConnectionsManager)
        {
            _settingsManager = settingsManager;
            _savedConnectionsManager = savedConnectionsManager;
        }
    }
}
