/*
 * Byte control modes 0 to 6 and 129 to 134; None equals Mode0, value 0.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

public enum ControlMode : byte
{
    Mode0,
    Mode1,
    Mode2,
    Mode3,
    Mode4,
    Mode5,
    Mode6,
    Mode129 = 129,
    Mode130 = 130,
    Mode131 = 131,
    Mode132 = 132,
    Mode133 = 133,
    Mode134 = 134,
    None = Mode0
}
