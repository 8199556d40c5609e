/*
 * Holds the four scaled readings for one phase of one harmonic order and builds them from a
 * captured row. Parse looks up each of the four keys in the row and returns null when any value is
 * missing, which lets HarmonicParameters reject the whole order.
 */
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.Extensions;

namespace PrinoFen.Managers.Services.Quality
{
    public class HarmonicPhaseParameter
    {
        public double TOne { get; set; }
        public double TTwo { get; set; }
        public double K100 { get; set; }
        public double K95 { get; set; }

        /// <summary>
        /// Every argument is multiplied by 100, so callers must pass raw values. A raw 0.055
        /// becomes 5.5, the scale on which HarmonicParameters compares its limits.
        /// </summary>
        public HarmonicPhaseParameter(double tOne, double tTwo, double k100, double k95)
        {
            TOne = tOne * 100;
            TTwo = tTwo * 100;
            K100 = k100 * 100;
            K95 = k95 * 100;
        }

        public static HarmonicPhaseParameter Parse(MeterManager instance, Dictionary<DlmsCaptureObjectStructure, object> values, HarmonicPhaseParameterObjects settings)
        {
            var tOne = values.GetValue<ScalableValue>(instance.Manager, settings.TOne);
            var tTwo = values.GetValue<ScalableValue>(instance.Manager, settings.TTwo);
            var k100 = values.GetValue<ScalableValue>(instance.Manager, settings.K100);
            var k95 = values.GetValue<ScalableValue>(instance.Manager, settings.K95);

            if (tOne is not null && tTwo is not null && k100 is not null && k95 is not null)
                return new HarmonicPhaseParameter(tOne.DoubleValue, tTwo.DoubleValue, k100.DoubleValue, k95.DoubleValue);

            return null;
        }
    }
}
