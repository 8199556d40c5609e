using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.Settings.AppPreferences;

/// <summary>
/// The user's extra scaler per quantity; null keeps the meter's own scale.
/// </summary>
public class UnitSettingsDto
{
    public AdditionalScaler? Voltage { get; set; }

    public AdditionalScaler? Amperage { get; set; }

    /// <summary>
    /// Active, reactive and apparent power.
    /// </summary>
    public AdditionalScaler? Power { get; set; }

    /// <summary>
    /// Active, reactive and apparent energy.
    /// </summary>
    public AdditionalScaler? Energy { get; set; }

    /// <summary>
    /// The scaler chosen for the quantity the unit measures; null for units without a setting.
    /// </summary>
    public AdditionalScaler? this[DlmsUnit unit]
        => unit switch
        {
            DlmsUnit.Volt => Voltage,
            DlmsUnit.Ampere => Amperage,
            DlmsUnit.Watt or DlmsUnit.Var or DlmsUnit.Volt_Ampere => Power,
            DlmsUnit.Wh or DlmsUnit.Varh or DlmsUnit.Volt_Ampereh => Energy,
            _ => null
        };
}
