/*
 * On/off and relay switching event codes: 35 members, numbered 0 to 34 in declaration order.
 * Unlike the current profile, these members are not laid out in even/odd pairs. PowerOff is 0 and
 * PowerOn is 1, while many relay events have no matching partner at all. Adding a member anywhere
 * but the end changes every later code.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;

public enum OnOffProfileEvent
{
    PowerOff,
    PowerOn,
    RemoteLoadOff,
    RemoteLoadOn,
    GettingPermissionToEnableSubscriber,
    RelayOffBySubscriber,
    RelayOnBySubscriber,
    LocalShutdownWhenActivePowerLimitIsExceeded,
    LocalShutdownWhenMaximumCurrentIsExceeded,
    LocalShutdownWhenExposedToMagneticField,
    LocalShutdownDueToOvervoltage,
    LocalSwitchingOnWhenVoltageReturnsToNormal,
    LocalShutdownBasedOnPresenceOfCurrentOnAbsenceOfVoltage,
    LocalShutdownDueToCurrentImbalance,
    ShutdownLocalByTemperature,
    SwitchingOnBackupPower,
    DisconnectionOfBackupPower,
    LocalShutdownWhenOpeningTerminalCoverOrHousing,
    TurningOffRelayWhenEnergyLimitsAreExceededAccordingToTariffs,
    SwitchingOnRelayAfterSwitchingOffDueToExcessActivePower,
    SwitchingOnRelayAfterSwitchingOffDueToExcessCurrent,
    SwitchingOnRelayAfterSwitchingOffDueToExcessCurrentImbalance,
    TurnOnRelayAfterTemperatureReturnsToNormal,
    TurningOnRelayAfterMagneticFieldReturnsToNormal,
    SwitchingOffRelayThroughArbiter,
    SwitchingOnTelayThroughArbiter,
    TurningOnRelayThroughPhysicalBlocker,
    TurningOffRelayThroughPhysicalBlocker,
    CompleteLossOfPowerSupplyToTheControlUnit,
    /// <summary>
    /// MainPowerOn is 29 and MainPowerOff is 30, the reverse of the PowerOff/PowerOn order at the
    /// top.
    /// </summary>
    MainPowerOn,
    MainPowerOff,
    LocalShutdownByOpeningDeviceCase,
    LocalShutdownByOpeningTerminalBlockCover,
    LocalShutdownBasedOnExcessEnergyConsumptionForBillingPeriod,
    LocalActivationAfterControlledParametersReturnToNormal
}
