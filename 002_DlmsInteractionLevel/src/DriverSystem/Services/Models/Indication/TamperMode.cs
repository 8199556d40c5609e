using Dlms.InteractionLevel.Extensions;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

/// <summary>
/// Tamper and event kinds as a bit set (double-long-unsigned on the wire), used both for the
/// tamper indication setting and for the flags of a data notification. There is deliberately no
/// 0 member: HasFlag(0) is always true.
/// </summary>
[Flags]
public enum TamperMode : uint
{
    [LocalizedDescription(nameof(Resources.TamperModeDeviceCover), typeof(Resources))]
    DeviceCover = 1 << 0,
    [LocalizedDescription(nameof(Resources.TamperModeElectricCover), typeof(Resources))]
    ElectricCover = 1 << 1,
    [LocalizedDescription(nameof(Resources.TamperModeMagneticField), typeof(Resources))]
    MagneticField = 1 << 2,
    [LocalizedDescription(nameof(Resources.TamperModeWrongPhaseOrder), typeof(Resources))]
    WrongPhaseOrder = 1 << 3,
    [LocalizedDescription(nameof(Resources.TamperModeVoltageDeviationHigh), typeof(Resources))]
    VoltageDeviationHigh = 1 << 4,
    [LocalizedDescription(nameof(Resources.TamperModeVoltageDeviationLow), typeof(Resources))]
    VoltageDeviationLow = 1 << 5,
    [LocalizedDescription(nameof(Resources.TamperModeVoltageJournal), typeof(Resources))]
    VoltageJournal = 1 << 6,
    [LocalizedDescription(nameof(Resources.TamperModeActivePower), typeof(Resources))]
    ActivePower = 1 << 7,
    [LocalizedDescription(nameof(Resources.TamperModeProgramming), typeof(Resources))]
    Programming = 1 << 8
}
