/*
 * Self-diagnosis event codes, 0 to 34 in declaration order. Error and recovery events are not
 * always adjacent. ComputingBlockError is 3 but ComputingBlockNormal is 18, so a recovery code
 * cannot be found by adding one to its error code.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum SelfDiagnosisProfileEvent
{
    MeterInit,
    MeasuringUnitError,
    MeasuringUnitNormal,
    ComputingBlockError,
    RtcError,
    RtcNormal,
    PowerUnitError,
    PowerUnitNormal,
    DisplayError,
    DisplayNormal,
    DataMemoryError,
    DataMemoryNormal,
    ProgramMemoryError,
    ProgramMemoryNormal,
    CoreClockSystemError,
    CoreClockSystemNormal,
    ClockTimingSystemError,
    ClockTimingSystemNormal,
    ComputingBlockNormal,
    WriteMemory,
    InvalidTemperature,
    MiWatchdog,
    PuCrcError,
    PuCrcRestore,
    MiCrcError,
    MiCrcRestore,
    CalibrationCoefficientsCrcError,
    CalibrationCoefficientsCrcRestore,
    FrmCrcPuError,
    FrmCrcPuOk,
    LoadProfileCrcError,
    EnergyProfileCrcError,
    SNTPSyncError,
    LowVoltageBatteryBegin,
    LowVoltageBatteryEnd,
}
