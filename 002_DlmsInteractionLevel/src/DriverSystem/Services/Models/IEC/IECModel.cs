using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;

/// <remarks>
/// Values:
/// <para>- Absolute voltage threshold</para>
/// <para>- Absolute amperage threshold</para>
/// <para>- Absolute frequency threshold</para>
/// <para>- Absolute active power threshold</para>
/// <para>- Absolute reactive power threshold</para>
/// <para>- Absolute full(aggregated) power threshold</para>
/// <para>- Relative voltage threshold</para>
/// <para>- Relative amperage threshold</para>
/// <para>- Relative frequency threshold</para>
/// <para>- Relative active power threshold</para>
/// <para>- Relative reactive power threshold</para>
/// <para>- Relative full(aggregated) power threshold</para>
/// <para>- Transformation coefficient is applied(boolean)</para>
/// <para>- Timezone settings</para>
/// </remarks>
public class IECModel
{
    /// <summary>
    /// Absolute and relative thresholds pair up by quantity. Each is a ScalableValue, so its scaler
    /// travels with the number.
    /// </summary>
    public MeterValue<ScalableValue> AbsoluteVoltageThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> AbsoluteAmperageThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> AbsoluteFrequencyThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> AbsoluteActivePowerThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> AbsoluteReactivePowerThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> AbsoluteFullPowerThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> RelativeVoltageThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> RelativeAmperageThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> RelativeFrequencyThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> RelativeActivePowerThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> RelativeReactivePowerThreshold { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> RelativeFullPowerThreshold { get; set; } = new MeterValue<ScalableValue>();
    /// <summary>
    /// The flag is wrapped in MeterValue so that support and write state are tracked apart from the
    /// bool itself.
    /// </summary>
    public MeterValue<bool> IsTransformationCoefficientApplied { get; set; } = new MeterValue<bool>();
    public MeterValue<IecTimezoneSettings> TimezoneSettings { get; set; } = new MeterValue<IecTimezoneSettings>();
}

/// <summary>
/// Both fields travel inside one MeterValue, so they are always read and written together.
/// </summary>
public class IecTimezoneSettings
{
    public bool IsCorrectionEnabled { get; set; }
    /// <summary>
    /// A signed short, so negative zone values fit.
    /// </summary>
    public short LocalTimeZone { get; set; }
}
