using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Losses;

/// <remarks>
/// Values:
/// <para>- Power loss on the line</para>
/// <para>- Power loss on the transformation</para>
/// </remarks>
public class LossesModel
{
    /// <summary>
    /// Line and transformation losses match positions 5 and 6 of the notification array.
    /// </summary>
    public MeterValue<ScalableValue> LossesLine { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> LossesTransform { get; set; } = new MeterValue<ScalableValue>();
}
