/*
 * Builds a power-quality report from the first row of a profile read and judges each group of
 * values against fixed limits. Parse fetches harmonic orders 2 to 40, the summary harmonic, the
 * clock and the remaining per-phase and single readings. It returns null as soon as any of them is
 * missing, so a profile is all-or-nothing. The constructor scales most readings by 100, derives
 * the start date from the period and computes every status flag once. The DateTime fields are
 * excluded from JSON, and the date strings are written instead.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using Dlms.InteractionLevel.Extensions;
using System.Text.Json.Serialization;

namespace PrinoFen.Managers.Services.Quality
{
    public class MaceProfile
    {
        [JsonIgnore]
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Derived once from the end date: one day earlier for Day, and seven days earlier for any
        /// other period.
        /// </summary>
        [JsonIgnore]
        public DateTime StartDateTime { get; }
        
        /// <summary>
        /// Written with ToShortDateString, so its format follows the current culture.
        /// </summary>
        public string EndDate { get; set; }

        public MaceProfilePeriod MaceProfilePeriod { get; set; }

        public double GreatestPonA { get; set; }
        public double GreatestPonB { get; set; }
        public double GreatestPonC { get; set; }

        public double TtwoPonA { get; set; }
        public double TtwoPonB { get; set; }
        public double TtwoPonC { get; set; }

        public double GreatestOonA { get; set; }
        public double GreatestOonB { get; set; }
        public double GreatestOonC { get; set; }

        public double TtwoOonA { get; set; }
        public double TtwoOonB { get; set; }
        public double TtwoOonC { get; set; }

        public double TopK2u { get; set; }
        public double GreatestK2u { get; set; }
        public double TOneK2u { get; set; }
        public double TtwoK2u { get; set; }

        public double TopK0u { get; set; }
        public double GreatestK0u { get; set; }
        public double TOneK0u { get; set; }
        public double TtwoK0u { get; set; }

        public double TopDf { get; set; }
        public double GreatestDf { get; set; }
        public double DownDf { get; set; }
        public double LowestDf { get; set; }
        public double TOneDf { get; set; }
        public double TtwoDf { get; set; }

        public double GreatestKdfA { get; set; }
        public double GreatestKdfB { get; set; }
        public double GreatestKdfC { get; set; }

        public HarmonicParameters[] Harmonics { get; set; }

        public HarmonicParameters SummaryHarmonic { get; set; }

        /// <summary>
        /// The status flags are set only in the constructor and are get-only, so changing a
        /// settable reading afterwards does not update them.
        /// </summary>
        public bool K2UStatus { get; }
        public bool K0UStatus { get; }
        public bool CoefficientOfHarmonicComponentsStatus { get; }
        public bool SummaryCoefficientOfHarmonicComponentsStatus { get; }
        public bool VoltageDeviationStatus { get; }
        public bool FrequencyDeviationStatus { get; }
        public bool FlickerStatus { get; }
        public string StartDate { get; }

        /// <summary>
        /// Compares the scaled deviations with 10. Only an upper bound is checked, so a negative
        /// value of any size passes. Unlike VoltageDeviationStatus, this is recomputed on each
        /// access.
        /// </summary>
        internal bool VoltageIsOk => new double[] { GreatestOonA, GreatestOonB, GreatestOonC, GreatestPonA, GreatestPonB, GreatestPonC }.All(voltage => voltage <= 10);

        private static readonly double _flickerThereshold = 1.38;

        /// <summary>
        /// Flicker values are stored unscaled, so the 1.38 limit applies to the raw meter values.
        /// </summary>
        internal bool FlickerIsOk => new double[] { GreatestKdfA, GreatestKdfB, GreatestKdfC }.All(flicker => flicker <= _flickerThereshold);

        public MaceProfile(DateTime endDate, MaceProfilePeriod maceProfilePeriod, double greatestPonA, double greatestPonB, double greatestPonC, double ttwoPonA, double ttwoPonB, double ttwoPonC, double greatestOonA, double greatestOonB, double greatestOonC, double ttwoOonA, double ttwoOonB, double ttwoOonC, double topK2u, double greatestK2u, double tOneK2u, double ttwoK2u, double topK0u, double greatestK0u, double tOneK0u, double ttwoK0u, double topDf, double greatestDf, double downDf, double lowestDf, double tOneDf, double ttwoDf, double greatestKdfA, double greatestKdfB, double greatestKdfC, HarmonicParameters[] harmonics, HarmonicParameters summaryHarmonic)
        {
            EndDateTime = endDate;
            StartDateTime = maceProfilePeriod == MaceProfilePeriod.Day ? endDate.AddDays(-1) : endDate.AddDays(-7);
            EndDate = endDate.ToShortDateString();

            MaceProfilePeriod = maceProfilePeriod;
            // The deviations, the K2u and K0u readings and the two Df time values are multiplied
            // by 100; for example, a raw 0.035 becomes 3.5. The other Df values and the flicker
            // values keep their raw scale, which is the scale the FreqIsOk and FlickerIsOk limits
            // compare against.
            GreatestPonA = greatestPonA * 100;
            GreatestPonB = greatestPonB * 100;
            GreatestPonC = greatestPonC * 100;
            TtwoPonA = ttwoPonA * 100;
            TtwoPonB = ttwoPonB * 100;
            TtwoPonC = ttwoPonC * 100;
            GreatestOonA = greatestOonA * 100;
            GreatestOonB = greatestOonB * 100;
            GreatestOonC = greatestOonC * 100;
            TtwoOonA = ttwoOonA * 100;
            TtwoOonB = ttwoOonB * 100;
            TtwoOonC = ttwoOonC * 100;
            TopK2u = topK2u * 100;
            GreatestK2u = greatestK2u * 100;
            TOneK2u = tOneK2u * 100;
            TtwoK2u = ttwoK2u * 100;
            TopK0u = topK0u * 100;
            GreatestK0u = greatestK0u * 100;
            TOneK0u = tOneK0u * 100;
            TtwoK0u = ttwoK0u * 100;
            TopDf = topDf;
            GreatestDf = greatestDf;
            DownDf = downDf;
            LowestDf = lowestDf;
            TOneDf = tOneDf * 100;
            TtwoDf = ttwoDf * 100;
            GreatestKdfA = greatestKdfA;
            GreatestKdfB = greatestKdfB;
            GreatestKdfC = greatestKdfC;
            Harmonics = harmonics;
            SummaryHarmonic = summaryHarmonic;
            // These flags must be set after every reading is assigned, because the properties they
            // read return the stored values; placed above the assignments, they would see zeros.
            // Harmonics and summaryHarmonic must be non-null here, since IsHarmonicOk and
            // IsSummaryHarmonicOk dereference them.
            K2UStatus = K2uIsOk;
            K0UStatus = K0uIsOk;
            CoefficientOfHarmonicComponentsStatus = IsHarmonicOk;
            SummaryCoefficientOfHarmonicComponentsStatus = IsSummaryHarmonicOk;
            VoltageDeviationStatus = VoltageIsOk;
            FrequencyDeviationStatus = FreqIsOk;
            FlickerStatus = FlickerIsOk;
            // Repeats the StartDateTime rule as a short date string, using the period property set
            // above.
            StartDate = (MaceProfilePeriod == MaceProfilePeriod.Day ? endDate.AddDays(-1) : endDate.AddDays(-7)).ToShortDateString();
        }

        /// <summary>
        /// Works on scaled values. A raw greatest value of 0.035 becomes 3.5 and passes, while a
        /// raw top value of 0.021 becomes 2.1 and fails.
        /// </summary>
        private bool K2uIsOk => GreatestK2u <= 4 && TopK2u <= 2;

        /// <summary>
        /// Applies the same limits as K2uIsOk to the K0u readings.
        /// </summary>
        private bool K0uIsOk => GreatestK0u <= 4 && TopK0u <= 2;

        /// <summary>
        /// Uses the unscaled Df values. Top must be at most 0.2 and down at least -0.2; greatest
        /// must be at most 0.4 and lowest at least -0.4. For example, a top value of 0.25 fails.
        /// </summary>
        internal bool FreqIsOk => TopDf <= 0.2 && DownDf >= -0.2 && GreatestDf <= 0.4 && LowestDf >= -0.4;

        /// <summary>
        /// The non-short-circuit &amp; makes IsOk run on every harmonic even after one fails. The
        /// result is true only if all pass, and it is true for an empty array.
        /// </summary>
        internal bool IsHarmonicOk => Harmonics.Aggregate(true, (current, harmonic) => current & harmonic.IsOk());

        /// <summary>
        /// Runs on the summary object, whose table limits are 0, so the fixed summary limits are
        /// used instead of IsOk.
        /// </summary>
        internal bool IsSummaryHarmonicOk => SummaryHarmonic.IsOkAsSummary();

        public static MaceProfile Parse(MeterManager instance, List<Dictionary<DlmsCaptureObjectStructure, object>> values, MaceProfilePeriod period)
        {
            // Only the first captured row is used, and later rows are ignored. An empty list makes
            // First throw rather than return null.
            var key = values.First();

            List<HarmonicParameters> harmonics = new(40);

            // Orders 2 to 40 inclusive give 39 entries, matching the keys of the limit tables. One
            // missing order rejects the whole profile.
            for (var col = 2; col <= 40; col++)
            {
                var harmonic = HarmonicParameters.Parse(instance, key, col);

                if (harmonic is null) return null;

                harmonics.Add(harmonic);
            }

            // The clock and the summary are checked together after the harmonics, so a missing
            // clock is found only after all 39 harmonic reads.
            var dateTime = key.GetValue<DlmsDateTime>(instance.Manager, SpodesObject.Clock);
            var sum = HarmonicParameters.ParseSum(instance, key);

            if (sum is null || dateTime is null) return null;

            // Each following group is read and null-checked before the next one, so parsing stops
            // at the first group with a missing value.
            var greatestPonA = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestPonA);
            var greatestPonB = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestPonB);
            var greatestPonC = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestPonC);

            if (greatestPonA is null || greatestPonB is null || greatestPonC is null) return null;

            var ttwoPonA = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2PonA);
            var ttwoPonB = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2PonB);
            var ttwoPonC = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2PonC);

            if (ttwoPonA is null || ttwoPonB is null || ttwoPonC is null) return null;

            var greatestOonA = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestOonA);
            var greatestOonB = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestOonB);
            var greatestOonC = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestOonC);

            if (greatestOonA is null || greatestOonB is null || greatestOonC is null) return null;

            var ttwoOonA = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2OonA);
            var ttwoOonB = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2OonB);
            var ttwoOonC = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2OonC);

            if (ttwoOonA is null || ttwoOonB is null || ttwoOonC is null) return null;

            var topK2U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.TopK2u);
            var greatestK2U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestK2u);
            var tOneK2U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T1K2u);
            var ttwoK2U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2K2u);

            if (topK2U is null || greatestK2U is null || tOneK2U is null || ttwoK2U is null) return null;

            var topK0U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.TopK0u);
            var greatestK0U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestK0u);
            var tOneK0U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T1K0u);
            var ttwoK0U = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2K0u);

            if (topK0U is null || greatestK0U is null || tOneK0U is null || ttwoK0U is null) return null;

            var topDF = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.TopDf);
            var greatestDf = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestDf);
            var downDf = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.DownDf);
            var lowestDF = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.LowestDf);

            if (topDF is null || greatestDf is null || downDf is null || lowestDF is null) return null;

            var tOneDf = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T1Df);
            var ttwoDf = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.T2Df);

            if (tOneDf is null || ttwoDf is null) return null;

            var greatestKdfA = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestKdfA);
            var greatestKdfB = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestKdfB);
            var greatestKdfC = key.GetValue<ScalableValue>(instance.Manager, SpodesObject.GreatestKdfC);

            if (greatestKdfA is null || greatestKdfB is null || greatestKdfC is null) return null;

            // Raw DoubleValue results are passed on, and the constructor applies the scaling by
            // 100; passing already scaled values here would scale them twice.
            return new MaceProfile(dateTime.ToSystemDateTime(), period, greatestPonA.DoubleValue, greatestPonB.DoubleValue, greatestPonC.DoubleValue, ttwoPonA.DoubleValue, ttwoPonB.DoubleValue, ttwoPonC.DoubleValue, greatestOonA.DoubleValue, greatestOonB.DoubleValue, greatestOonC.DoubleValue, ttwoOonA.DoubleValue, ttwoOonB.DoubleValue, ttwoOonC.DoubleValue, topK2U.DoubleValue, greatestK2U.DoubleValue, tOneK2U.DoubleValue, ttwoK2U.DoubleValue, topK0U.DoubleValue, greatestK0U.DoubleValue, tOneK0U.DoubleValue, ttwoK0U.DoubleValue, topDF.DoubleValue, greatestDf.DoubleValue, downDf.DoubleValue, lowestDF.DoubleValue, tOneDf.DoubleValue, ttwoDf.DoubleValue, greatestKdfA.DoubleValue, greatestKdfB.DoubleValue, greatestKdfC.DoubleValue, harmonics.ToArray(), sum);
        }
    }
}
