/*
 * Bundles battery voltage, a power state enum and a raw byte status. Each is a MeterValue created
 * at construction, so a new model has no null properties.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.SystemData
{
    public class SystemDataModel
    {
        public MeterValue<ScalableValue> BatteryVoltage { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<MeterPowerStateEnum> MeterPowerState { get; set; } = new MeterValue<MeterPowerStateEnum>();
        public MeterValue<byte> MeterStatus { get; set; } = new MeterValue<byte>();
    }
}
