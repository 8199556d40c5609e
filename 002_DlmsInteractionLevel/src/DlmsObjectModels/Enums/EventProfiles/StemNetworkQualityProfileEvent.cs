/*
 * Network-quality event codes, 0 to 31 in declaration order. Most deviations come as Start/End
 * pairs with Start on an even value. The first pair is reversed, and the six frequency events from
 * 2 to 7 are grouped by kind rather than paired.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum StemNetworkQualityProfileEvent
{
    /// <summary>
    /// VoltageDeviationReturn is 0 and VoltageDeviationStart is 1, so here the end precedes the
    /// start.
    /// </summary>
    VoltageDeviationReturn,
    VoltageDeviationStart,
    FrequencyReductionOfMoreThanZeroPointFour,
    FrequencyReductionOfMoreThanZeroPointTwo,
    FrequencyIncreaseOfMoreThanZeroPointTwo,
    FrequencyIncreaseOfMoreThanZeroPointFour,
    ReturnAfterFrequencyDeviationZeroPointTwo,
    ReturnAfterFrequencyDeviationZeroPointFour,
    /// <summary>
    /// The per-phase deviation pairs begin here: PhaseAPositiveDeviationTenProcentStart is 8 and
    /// its End is 9.
    /// </summary>
    PhaseAPositiveDeviationTenProcentStart,
    PhaseAPositiveDeviationTenProcentEnd,
    PhaseBPositiveDeviationTenProcentStart,
    PhaseBPositiveDeviationTenProcentEnd,
    PhaseCPositiveDeviationTenProcentStart,
    PhaseCPositiveDeviationTenProcentEnd,
    PhaseANegativeDeviationTenProcentStart,
    PhaseANegativeDeviationTenProcentEnd,
    PhaseBNegativeDeviationTenProcentStart,
    PhaseBNegativeDeviationTenProcentEnd,
    PhaseCNegativeDeviationTenProcentStart,
    PhaseCNegativeDeviationTenProcentEnd,
    PhaseAPositiveDeviationTwentyProcentStart,
    PhaseAPositiveDeviationTwentyProcentEnd,
    PhaseBPositiveDeviationTwentyProcentStart,
    PhaseBPositiveDeviationTwentyProcentEnd,
    PhaseCPositiveDeviationTwentyProcentStart,
    PhaseCPositiveDeviationTwentyProcentEnd,
    PhaseRotationDisruptionStart,
    PhaseRotationDisruptionEnd,
    ActiveEnergyExportStart,
    ActiveEnergyExportEnd,
    NetworkFailureStart,
    NetworkFailureEnd
}
