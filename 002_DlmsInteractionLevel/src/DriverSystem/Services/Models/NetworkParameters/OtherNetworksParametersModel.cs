using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.NetworkParameters;

/// <summary>
/// Values:
/// <para>- Instantaneous PMax+ for phase A</para>
/// <para>- Instantaneous PMax+ for phase B</para>
/// <para>- Instantaneous PMax+ for phase C</para>
/// <para>- Instantaneous PMax+ for any phase</para>
/// <para>- Active power for periodic subscription</para>
/// <para>- Temperature</para>
/// </summary>
public class OtherNetworksParametersModel
{
    /// <summary>
    /// Each value starts as an empty MeterValue rather than null, so callers can set its flags
    /// without a null check.
    /// </summary>
    public MeterValue<ScalableValue> MaximumActivePowerPhaseA { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> MaximumActivePowerPhaseB { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> MaximumActivePowerPhaseC { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> MaximumActivePowerAnyPhase { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> ActivePowerForPeriod { get; set; } = new MeterValue<ScalableValue>();
    /// <summary>
    /// In the notification array temperature is index 7, after the two loss values, not right after
    /// the power values.
    /// </summary>
    public MeterValue<ScalableValue> Temperature { get; set; } = new MeterValue<ScalableValue>();
}
