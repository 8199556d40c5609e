/*
 * Collects threshold settings as a service response: one bool export-commit permission and eight
 * scalable values for tg, maximum current, several voltage levels and two asymmetry limits. Each
 * property starts as a new MeterValue, so a fresh model has every field non-null.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Theresholds
{
    public class TheresholdsModel : BaseServiceResponse
    {
        /// <summary>
        /// The only threshold that is not scalable: a plain bool permission flag.
        /// </summary>
        public MeterValue<bool> CommitPermissionActiveExport { get; set; } = new MeterValue<bool>();
        public MeterValue<ScalableValue> TgThreshold { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> MaxAmperageThreshold { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> MatchedVoltage { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> LowVoltageThreshold { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> HighVoltageThreshold { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> AbortVoltageThreshold { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> ZeroUnsimmetryThreshold { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> ReverseUnsimmetryThreshold { get; set; } = new MeterValue<ScalableValue>();
    }
}
