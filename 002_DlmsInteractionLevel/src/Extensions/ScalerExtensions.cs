/*
 * Maps DLMS units, optionally combined with a milli or kilo scaler, to localized unit names held
 * in Resources. The two static tables store resource key names rather than text, so the text is
 * looked up through Resources.ResourceManager at call time. GetScalerDescription uses the scaled
 * table for the units it covers. For other units it falls back to GetDescription, which draws on
 * the wider unscaled table.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.Extensions;

public static class ScalerExtensions
{
    /// <summary>
    /// Maps unit to scaler to resource key, where nameof yields the member name that is used as the
    /// key. Each of the eight units here has exactly Milli, None and Kilo entries.
    /// </summary>
    private static Dictionary<DlmsUnit, Dictionary<AdditionalScaler, string>> _descriptions = new Dictionary<DlmsUnit, Dictionary<AdditionalScaler, string>>
    {
        {
            DlmsUnit.ElectricPotential,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.VoltageUnitMili) },
                { AdditionalScaler.None, nameof(Resources.VoltageUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.VoltageUnitKilo) }
            }
        },
        {
            DlmsUnit.ActivePower,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.ActivePowerUnitMili) },
                { AdditionalScaler.None, nameof(Resources.ActivePowerUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.ActivePowerUnitKilo) }
            }
        },
        {
            DlmsUnit.ReactivePower,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.ReactivePowerUnitMili) },
                { AdditionalScaler.None, nameof(Resources.ReactivePowerUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.ReactivePowerUnitKilo) }
            }
        },
        {
            DlmsUnit.ApparentPower,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.ApparentPowerUnitMili) },
                { AdditionalScaler.None, nameof(Resources.ApparentPowerUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.ApparentPowerUnitKilo) }
            }
        },
        {
            DlmsUnit.ElectricCurrent,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.CurrentUnitMili) },
                { AdditionalScaler.None, nameof(Resources.CurrentUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.CurrentUnitKilo) }
            }
        },
        {
            DlmsUnit.ActiveEnergy,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.ActiveEnergyUnitMili) },
                { AdditionalScaler.None, nameof(Resources.ActiveEnergyUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.ActiveEnergyUnitKilo) }
            }
        },
        {
            DlmsUnit.ReactiveEnergy,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.ReactiveEnergyUnitMili) },
                { AdditionalScaler.None, nameof(Resources.ReactiveEnergyUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.ReactiveEnergyUnitKilo) }
            }
        },
        {
            DlmsUnit.ApparentEnergy,
            new Dictionary<AdditionalScaler, string>
            {
                { AdditionalScaler.Milli, nameof(Resources.ApparentEnergyUnitMili) },
                { AdditionalScaler.None, nameof(Resources.ApparentEnergyUnit) },
                { AdditionalScaler.Kilo, nameof(Resources.ApparentEnergyUnitKilo) }
            }
        }
    };

    /// <summary>
    /// Unscaled keys; this table also covers PhaseAngleDegree, Frequency and Percentage, which have
    /// no scaled entries in _descriptions.
    /// </summary>
    private static Dictionary<DlmsUnit, string> _descriptionKeys = new Dictionary<DlmsUnit, string>
    {
        { DlmsUnit.ElectricPotential, nameof(Resources.VoltageUnit) },
        { DlmsUnit.ReactivePower, nameof(Resources.ReactivePowerUnit) },
        { DlmsUnit.ActivePower, nameof(Resources.ActivePowerUnit) },
        { DlmsUnit.ElectricCurrent, nameof(Resources.CurrentUnit) },
        { DlmsUnit.ApparentPower, nameof(Resources.ApparentPowerUnit) },
        { DlmsUnit.PhaseAngleDegree, nameof(Resources.PhaseAngleDegree) },
        { DlmsUnit.Frequency, nameof(Resources.FrequencyUnit) },
        { DlmsUnit.ActiveEnergy, nameof(Resources.ActiveEnergyUnit) },
        { DlmsUnit.ReactiveEnergy, nameof(Resources.ReactiveEnergyUnit) },
        { DlmsUnit.ApparentEnergy, nameof(Resources.ApparentEnergyUnit) },
        { DlmsUnit.Percentage, nameof(Resources.PercentageUnit) }
    };

    /// <summary>
    /// Returns the plain localized name of a unit, used directly and as the fallback of
    /// GetScalerDescription.
    /// </summary>
    public static string GetDescription(this DlmsUnit unit)
    {
        // An unlisted unit, or a key whose resource string is null, gives an empty string rather
        // than null.
        return _descriptionKeys.ContainsKey(unit) ? Resources.ResourceManager.GetString(_descriptionKeys[unit]) ?? string.Empty : string.Empty;
    }

    /// <summary>
    /// The default of None makes a one-argument call return the unscaled unit name.
    /// </summary>
    public static string GetScalerDescription(this DlmsUnit dlmsUnit, AdditionalScaler additionalScaler = AdditionalScaler.None)
    {
        // Traces: ActivePower with Kilo reads the ActivePowerUnitKilo resource; Frequency with
        // None goes through GetDescription to FrequencyUnit; Frequency with Kilo returns the enum
        // name "Frequency" without localization. For a covered unit, a scaler absent from its
        // inner map throws KeyNotFoundException, and a missing resource comes back as null rather
        // than empty.
        return !_descriptions.ContainsKey(dlmsUnit) ? additionalScaler == AdditionalScaler.None ? dlmsUnit.GetDescription() : dlmsUnit.ToString() : Resources.ResourceManager.GetString(_descriptions[dlmsUnit][additionalScaler]);
    }
}
