namespace Dlms.Client.DlmsCommands.Aarq;

/// <summary>
/// Association-result of the AARE.
/// </summary>
public enum AareResult : byte
{
    Accepted = 0,
    RejectedPermanent = 1,
    RejectedTransient = 2,
}
