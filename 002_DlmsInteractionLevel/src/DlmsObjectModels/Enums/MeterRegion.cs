/*
 * Meter regions by declaration order: RU is 0, KZ is 1.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums;

public enum MeterRegion
{
    RU,
    KZ
}
