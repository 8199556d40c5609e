/*
 * Byte connection states: Disconnected 0, Connected 1, ReadyForReconnection 2.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

public enum ControlState : byte
{
    Disconnected,
    Connected,
    ReadyForReconnection
}
