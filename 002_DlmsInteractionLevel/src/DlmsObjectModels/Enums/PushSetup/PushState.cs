/*
 * Push states 0 to 8 in declaration order, from Disable through SendError.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;

public enum PushState
{
    Disable,
    Idle,
    PreparationOfMessages,
    ReadyForShipment,
    ReadyForResending,
    Send,
    WaitingExpirationOfTimeout,
    SendOk,
    SendError
}
