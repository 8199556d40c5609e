/*
 * Holds current and voltage transformation coefficients and derives the power coefficient as their
 * product. The indexer maps a DlmsUnit to the coefficient that a value in that unit needs, so
 * callers can scale a reading knowing only its unit.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System.Text.Json.Serialization;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models
{
    public class TransformationCoefficients
    {
        /// <summary>
        /// Unlike the flag below, these two coefficients have no initializer and start null. Until
        /// both are set, the power coefficient and the power and energy cases of the indexer return
        /// null.
        /// </summary>
        public ScalableValue AmperageTransformationCoefficient { get; set; }
        public ScalableValue VoltageTransformationCoefficient { get; set; }
        public MeterValue<bool> ApplyTransformationRatiosByMeter { get; set; } = new MeterValue<bool>();

        /// <summary>
        /// Коэффициент трансформации мощности равен
        /// коэффициенту трансформации тока умноженному
        /// на коэффициент трансформации напряжения
        /// </summary>
        [JsonIgnore]
        public ScalableValue PowerTransformationCoefficient 
        {
            get 
            {
                // If either factor is missing there is no product, so null is returned instead of
                // throwing.
                if (VoltageTransformationCoefficient == null || AmperageTransformationCoefficient == null)
                    return null;

                // Uses ScalableValue's multiplication; for example, current 100 and voltage 10
                // give 1000. It is recomputed on every read, so it follows later changes to either
                // coefficient, and JsonIgnore keeps this derived value out of serialized output.
                return AmperageTransformationCoefficient * VoltageTransformationCoefficient;
            }
        }

        /// <summary>
        /// Получаем том или иной коэффициент транфсормации по его типу
        /// </summary>
        public ScalableValue this[DlmsUnit unit] {
            get {
                switch (unit)
                {
                    case DlmsUnit.Volt:
                        return VoltageTransformationCoefficient;
                    case DlmsUnit.Ampere:
                        return AmperageTransformationCoefficient;
                    case DlmsUnit.Watt:
                    case DlmsUnit.Var:
                    case DlmsUnit.Volt_Ampere:
                        return PowerTransformationCoefficient;
                    // Energy units use the same power coefficient, because energy is power
                    // accumulated over time and time itself is not transformed.
                    case DlmsUnit.Wh:
                    case DlmsUnit.Varh:
                    case DlmsUnit.Volt_Ampereh:
                        return PowerTransformationCoefficient;
                    // Any other unit gets null, so callers must handle a missing coefficient.
                    default:
                        return null;
                }
            }
        }
    }
}
