/*
 * Holds the listening port for the server-side TCP link. GetInterface saves the port and builds a
 * DlmsServerTcp on it. The constructor does not load settings, so callers invoke LoadFromSettings
 * themselves.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.LinkInterface;
using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public partial class TCPServerSettingsModel : ViewModelBase, IInterfaceSettings
    {
        private readonly ISettingsManager<TcpServerSettingsDto> _settingsManager;

        [ObservableProperty]
        private int? _port;

        private TcpServerSettingsDto? GetSettingsModel() 
        {
            return new TcpServerSettingsDto()
            {
                Port = Port
            };
        }

        private void SaveSettings()
        {
            _settingsManager.Save(GetSettingsModel()!);
        }
        public void LoadFromSettings()
        {
            var settings = _settingsManager.Load();
            if (settings != null)
            {
                Port = settings.Port;
            }
        }
        public IDlmsLinkInterface? GetInterface()
        {
            // With no port set, no interface is built and nothing is saved.
            if (!Port.HasValue)
            {   
                return null;
            }

            // The port is persisted only when an interface is actually built from it.
            SaveSettings();
            return new DlmsServerTcp(Port.Value);
        }

        public TCPServerSettingsModel(ISettingsManager<TcpServerSettingsDto> settingsManager)
        {
            _settingsManager = settingsManager;
        }
    }
}
