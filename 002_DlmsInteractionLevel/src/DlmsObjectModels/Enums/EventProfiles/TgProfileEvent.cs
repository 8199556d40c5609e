/*
 * Threshold events: ExceedingSetThresholdStart is 0, its End is 1.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum TgProfileEvent
{
    ExceedingSetThresholdStart,
    ExceedingSetThresholdEnd,
}
