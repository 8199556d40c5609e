/*
 * Pairs the line and transformation resistance readings, each a scalable value wrapped in a
 * MeterValue and created up front, so neither starts null.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Resistance
{
    public class ResistanceModel
    {
        public MeterValue<ScalableValue> LineResistance { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> TrasformationResistance { get; set; } = new MeterValue<ScalableValue>();
    }
}
