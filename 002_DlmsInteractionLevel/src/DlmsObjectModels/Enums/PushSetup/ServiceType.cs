/*
 * Transport types 0 to 8 by declaration order; Disabled is set apart at 255.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;

public enum ServiceType
{
    Tcp,
    Udp,
    Ftp,
    Smtp,
    Sms,
    Hdlc,
    MBus,
    ZigBee,
    Gateway,
    Disabled = 255
}
