/*
 * Image transfer stages 0 to 7; verification and activation each run Initiated, Successful, Failed
 * in that order.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums;

public enum ImageTransferStatus
{
    NotInitiated,
    TransferInitiated,
    VerificationInitiated,
    VerificationSuccessful,
    VerificationFailed,
    ActivationInitiated,
    ActivationSuccessful,
    ActivationFailed
}
