/*
 * External-influence codes 0 to 8; the two seal end events sit last, at 7 and 8, away from their
 * triggers.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum ExternalInfluencesProfileEvent
{
    MagneticFieldBegin,
    MagneticFieldEnd,
    ActivationOfElectronicSealOfTerminalCover,
    TriggeringOfElectronicHousingSeal,
    TriggeringOfElectronicSealOfExternalSensor,
    ExposureToRFFieldBegin,
    ExposureToRFFieldEnd,
    ActivationOfElectronicSealOfTerminalBlockCoverEnd,
    TriggeringOfElectronicHousingSealEnd
}
