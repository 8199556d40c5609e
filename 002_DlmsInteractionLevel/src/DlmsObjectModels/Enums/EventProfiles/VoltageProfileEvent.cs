/*
 * Voltage event codes, 0 to 31 in declaration order. The first 14 Start/End pairs open on even
 * values, for example DipPhaseAStart 18 and DipPhaseAEnd 19. Reordering any member shifts every
 * code after it.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum VoltageProfileEvent
{
    VoltageInterruptionPhaseAStart,
    VoltageInterruptionPhaseAEnd,
    VoltageInterruptionPhaseBStart,
    VoltageInterruptionPhaseBEnd,
    VoltageInterruptionPhaseCStart,
    VoltageInterruptionPhaseCEnd,
    HighVoltageStart,
    HighVoltageEnd,
    LowVoltageStart,
    LowVoltageEnd,
    ExcessVoltageUnbalanceFactorInReverseOrderStart,
    ExcessVoltageUnbalanceFactorInReverseOrderEnd,
    OverstrainPhaseAStart,
    OverstrainPhaseAEnd,
    OverstrainPhaseBStart,
    OverstrainPhaseBEnd,
    OverstrainPhaseCStart,
    OverstrainPhaseCEnd,
    DipPhaseAStart,
    DipPhaseAEnd,
    DipPhaseBStart,
    DipPhaseBEnd,
    DipPhaseCStart,
    DipPhaseCEnd,
    WrongPhaseSequenceStart,
    WrongPhaseSequenceEnd,
    VoltageAbortStart,
    VoltageAbortEnd,
    /// <summary>
    /// Dip (28) and Overstrain (29) have no End partner; the zero-order unbalance pair follows at
    /// 30 and 31.
    /// </summary>
    Dip,
    Overstrain,
    ExcessVoltageUnbalanceFactorInZeroOrderStart,
    ExcessVoltageUnbalanceFactorInZeroOrderEnd,
}
