using Dlms.Client.DataLinkLayer.HdlcProtocol;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;

/// <summary>
/// One way of giving the meter's HDLC server address.
/// </summary>
public interface IServerAddressSetting
{
    void LoadFromSettings();

    /// <summary>
    /// Null when the entered values give no valid address.
    /// </summary>
    HdlcAddress? GetServerAddress();
}
