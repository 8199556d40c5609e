/*
 * Service response carrying one set of quality indicators read from a meter. Most properties are a
 * MeterValue of ScalableValue. Phase-dependent indicators come as separate A, B and C properties
 * rather than a collection. Every property starts as a new MeterValue, so a freshly created
 * response has no null entries until a setter replaces one.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Quality
{
    public class CurrentQualityModel : BaseServiceResponse
    {
        /// <summary>
        /// These two coefficients are single values that do not split by phase.
        /// </summary>
        public MeterValue<ScalableValue> ZeroUnsimmetryCoefficient { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> ReverseUnsimmetryCoefficient { get; set; } = new MeterValue<ScalableValue>();

        /// <summary>
        /// Short and long flicker each come as a triple of per-phase properties, so code reading
        /// all phases must touch three properties per indicator.
        /// </summary>
        public MeterValue<ScalableValue> ShortFlickerPhaseA { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> ShortFlickerPhaseB { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> ShortFlickerPhaseC { get; set; } = new MeterValue<ScalableValue>();

        public MeterValue<ScalableValue> LongFlickerPhaseA { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> LongFlickerPhaseB { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> LongFlickerPhaseC { get; set; } = new MeterValue<ScalableValue>();

        /// <summary>
        /// Positive and negative deviation follow the same per-phase triple layout as flicker.
        /// </summary>
        public MeterValue<ScalableValue> PositiveDeviationPhaseA { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> PositiveDeviationPhaseB { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> PositiveDeviationPhaseC { get; set; } = new MeterValue<ScalableValue>();

        public MeterValue<ScalableValue> NegativeDeviationPhaseA { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> NegativeDeviationPhaseB { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> NegativeDeviationPhaseC { get; set; } = new MeterValue<ScalableValue>();
        /// <summary>
        /// CurrentReactive, CurrentDuration and FrequencyDeviation are single values, not per
        /// phase.
        /// </summary>
        public MeterValue<ScalableValue> CurrentReactive { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> CurrentDuration { get; set; } = new MeterValue<ScalableValue>();

        public MeterValue<ScalableValue> FrequencyDeviation { get; set; } = new MeterValue<ScalableValue>();

        public MeterValue<ScalableValue> HighZoneDuration { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> LowZoneDuration { get; set; } = new MeterValue<ScalableValue>();
        /// <summary>
        /// CurrentDayZone is the only property held as a plain byte rather than a ScalableValue,
        /// unlike the durations and maximum values around it.
        /// </summary>
        public MeterValue<byte> CurrentDayZone { get; set; } = new MeterValue<byte>();
        public MeterValue<ScalableValue> LowZoneMaxValue { get; set; } = new MeterValue<ScalableValue>();
        public MeterValue<ScalableValue> HighZoneMaxValue { get; set; } = new MeterValue<ScalableValue>();

    }
}
