/*
 * Current-related event codes, numbered implicitly from 0 to 37 in declaration order. The members
 * form 19 opening and closing pairs. Each pair opens on an even value, and its closing event is
 * one higher, so parity tells start from end only while this order is kept. Inserting or removing
 * a member renumbers every member after it.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum AmperageProfileEvent
{
    PhaseAExportBeginning,
    PhaseAExportEnd,
    PhaseBExportBeginning,
    PhaseBExportEnd,
    PhaseCExportBeginning,
    PhaseCExportEnd,
    BreakPhaseACurrentTransformer,
    RestorationPhaseACurrentTransformer,
    BreakPhaseBCurrentTransformer,
    RestorationPhaseBCurrentTransformer,
    BreakPhaseCCurrentTransformer,
    RestorationPhaseCCurrentTransformer,
    CurrentImbalanceBeginning,
    CurrentUnbalanceEnd,
    CurrentTransformerShortCircuitStart,
    EndOfCurrentTransformerClosure,
    ExcessCurrentOfAnyPhaseStart,
    EndOfOvercurrentOfAnyPhase,
    PhaseAPresencOfCurrentInAbsenceOfVoltageBeginning,
    PhaseAPresenceOfCurrentInAbsenceOfVoltageEnd,
    PhaseBPresencOfCurrentInAbsenceOfVoltageBeginning,
    PhaseBPresenceOfCurrentInAbsenceOfVoltageEnd,
    PhaseCPresencOfCurrentInAbsenceOfVoltageBeginning,
    PhaseCPresenceOfCurrentInAbsenceOfVoltageEnd,
    PhaseAExceedingMaximumCurrentBeginning,
    PhaseAMaximumCurrentExceededEnd,
    PhaseBExceedingMaximumCurrentBeginning,
    PhaseBMaximumCurrentExceededEnd,
    PhaseCExceedingMaximumCurrentBeginning,
    PhaseCMaximumCurrentExceededEnd,
    /// <summary>
    /// Worked example: NeutralBreakStart is 30 and NeutralBreakEnd is 31, the 16th pair.
    /// </summary>
    NeutralBreakStart,
    NeutralBreakEnd,
    CurrentExportInUnidirectionalMeterStart,
    CurrentExportInUnidirectionalMeterEnd,
    MultidirectionalPowerByPhaseStart,
    MultidirectionalPowerByPhaseEnd,
    PresenceOfCurrentWhenRelayIsTurnedOffStart,
    PresenceOfCurrentWhenRelayIsTurnedOffEnd,
}
