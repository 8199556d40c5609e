/*
 * Byte call states: Inactive 0, IncomingCall 1, Active 2.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public enum GsmCircuitSwitchStatus : byte
{
    Inactive,
    IncomingCall,
    Active
}
