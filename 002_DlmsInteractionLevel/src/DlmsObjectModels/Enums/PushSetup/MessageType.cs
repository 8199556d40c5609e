/*
 * Message formats: CosemApdu is 0, CosemApduXml is 1.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;

public enum MessageType
{
    CosemApdu,
    CosemApduXml
}
