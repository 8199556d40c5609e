/*
 * Four access-control event codes, 0 to 3 by declaration order.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum AccessControlProfileEvent
{
    UnauthorizedAccessAttempt,
    ViolationOfProtocolEequirements,
    BlockingByExceedingNumberOfIncorrectPasswords,
    FirmwareVerificationError
}
