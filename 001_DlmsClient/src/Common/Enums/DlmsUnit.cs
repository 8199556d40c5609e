namespace Dlms.Client.Common.Enums;

/// <summary>
/// Unit of a scaler_unit structure (Blue Book unit codes).
/// </summary>
public enum DlmsUnit : byte
{
    /// <summary>
    /// No unit given.
    /// </summary>
    Absent = 0,

    PhaseAngleDegree = 8,

    ActivePower = 27,
    Watt = ActivePower,

    ApparentPower = 28,
    Volt_Ampere = ApparentPower,

    ReactivePower = 29,
    Var = ReactivePower,

    ActiveEnergy = 30,
    Wh = ActiveEnergy,
    WattHour = ActiveEnergy,

    ApparentEnergy = 31,
    Volt_Ampereh = ApparentEnergy,

    ReactiveEnergy = 32,
    Varh = ReactiveEnergy,

    ElectricCurrent = 33,
    Ampere = ElectricCurrent,

    ElectricPotential = 35,
    Volt = ElectricPotential,

    Frequency = 44,
    Hertz = Frequency,

    Percentage = 56,
}
