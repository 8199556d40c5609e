using Dlms.Client.LinkInterface;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.InterfaceSettings;

/// <summary>
/// Settings of one link type.
/// </summary>
public interface IInterfaceSettings
{
    void LoadFromSettings();

    /// <summary>
    /// A new link built from the settings; null while they are incomplete.
    /// </summary>
    IDlmsLinkInterface? GetInterface();
}
