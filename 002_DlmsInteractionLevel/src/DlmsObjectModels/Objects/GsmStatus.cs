/*
 * Byte GSM states numbered 0 to 5, None through Roaming.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public enum GsmStatus : byte
{
    None,
    HomeNetwork,
    Searching,
    Denied,
    Unknown,
    Roaming
}
