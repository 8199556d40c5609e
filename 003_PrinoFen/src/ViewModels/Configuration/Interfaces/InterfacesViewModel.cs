/*
 * Groups the settings view models for the Ethernet, GSM, RS, Optoport and protocol manager
 * interfaces, each created once with the page.
 */
namespace PrinoFen.ViewModels.Configuration.Interfaces
{
    public class InterfacesViewModel : PageModelBase
    {
        public EthernetSettingsViewModel EthernetSettings { get; } = new();
        public GsmSettingsViewModel GsmSettings { get; } = new();
        public RsSettingsViewModel RsSettings { get; } = new();
        public OptoportSettingsViewModel OptoportSettings { get; } = new();
        public ProtocolManagerSettingsViewModel ProtocolManagerSettings { get; } = new();
    }
}
