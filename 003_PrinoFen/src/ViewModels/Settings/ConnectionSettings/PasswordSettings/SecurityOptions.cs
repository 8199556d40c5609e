using Dlms.Client.Common.Enums;
using Dlms.Client.DataLinkLayer.HdlcProtocol;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

/// <summary>
/// The client side of an association, as MeterManager.InitManager takes it. The keys are empty for
/// mechanisms without a cipher.
/// </summary>
public record SecurityOptions(
    SecurityMechanism SecurityMechanism,
    string Password,
    byte[] AuthKey,
    byte[] GlobalKey,
    SecurityType SecurityType,
    HdlcAddress SourceAddress);
