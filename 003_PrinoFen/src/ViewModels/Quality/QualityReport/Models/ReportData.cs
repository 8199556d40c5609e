/*
 * Assembles what a quality report shows for one meter over the period of a MaceProfile. The
 * constructor decides whether transformation coefficients apply, scales the base voltage and PQP
 * records to match, and picks the matching voltage profile. That profile feeds the overstrain, dip
 * and abort tables and the dip and overstrain chart. The deviation chart comes from the quality
 * and power profiles, and so does the frequency data unless a frequency profile is supplied.
 */
using System.Collections.Generic;
using System.Linq;
using PrinoFen.Managers.Services.Quality;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    public class ReportData
    {
        public string Serial { get; }
        public string MeterType { get; }
        public MaceProfile Mace { get; }
        public List<PqpProfileRecord> Pqp { get; }
        public Dictionary<string, int[]> OverstrainSummary { get; }
        public Dictionary<string, int[]> DipSummary { get; }
        public Dictionary<string, double[]> AbortSummary { get; }
        public string[][] DipEvents { get; }
        public string[][] OverstrainEvents { get; }
        public string[][] AbortEvents { get; }
        public string[][] FrequencyEvents { get; }
        public List<DateModel> DipAndOverstrainChartData { get; }
        public List<DateModel> DeltaVoltageChart { get; }
        public List<DateModel> FrequencyChartData { get; }

        /// <summary>
        /// All work happens in the constructor, and results are exposed through get-only
        /// properties. VoltageTransformation must be non-null when either flag is set, and
        /// AmperageTransformation must also be non-null when coefficients are applied here.
        /// </summary>
        public ReportData(MaceProfile maceProfile, QualityReportProfiles profiles, List<PqpProfileRecord> pqp, double baseVoltage, List<DateModel> frequencyProfile, ReportBaseResponse reportBase, bool applyTransformationCoefficients, bool isTransformationCoefficientsApplyedByMeter)
        {
            // The base voltage is scaled whenever readings are in transformed units, whether the
            // meter or this code applied the ratios; for example, 100 with a voltage ratio of 60
            // becomes 6000.
            if (isTransformationCoefficientsApplyedByMeter || applyTransformationCoefficients)
            {
                baseVoltage = reportBase.VoltageTransformation!.DoubleValue * baseVoltage;
            }

            // Records are scaled here only when the meter has not already done it, so the ratios
            // are never applied twice.
            if (applyTransformationCoefficients && !isTransformationCoefficientsApplyedByMeter)
            {
                //Применили коэффициенты к баф-файлу
                pqp = pqp.ApplyTransformation(reportBase.AmperageTransformation!, reportBase.VoltageTransformation!);
            }

            // A missing serial or meter type becomes an empty string.
            this.Serial = reportBase.Serial ?? "";
            this.MeterType = reportBase.MeterType ?? "";
            this.Mace = maceProfile;
            this.Pqp = pqp;
            // Uses the same condition as the base-voltage scaling, so band thresholds and readings
            // are in the same units.
            var voltage = applyTransformationCoefficients || isTransformationCoefficientsApplyedByMeter ? profiles.VoltageWithTC : profiles.Voltage;
            var overstrainTable = new OverstrainTable(voltage, baseVoltage, maceProfile.StartDateTime, maceProfile.EndDateTime);

            var dipTable = new DipTable(voltage, baseVoltage, maceProfile.StartDateTime, maceProfile.EndDateTime);
            var abortTable = new AbortTable(voltage, maceProfile.StartDateTime, maceProfile.EndDateTime);
            this.OverstrainSummary = overstrainTable.ToTable();
            this.OverstrainEvents = overstrainTable.ToEvents();
            this.DipSummary = dipTable.ToTable();
            this.DipEvents = dipTable.ToEvents();
            this.AbortSummary = abortTable.ToTable();
            this.AbortEvents = abortTable.ToEvents();
            var dipAndOverstrainChart = new DipAndOverstrainChart(voltage, baseVoltage, maceProfile.StartDateTime, maceProfile.EndDateTime);
            var deltaUChart = new DeltaUChart(profiles.Quality, profiles.Power, maceProfile.StartDateTime, maceProfile.EndDateTime);
            this.DipAndOverstrainChartData = dipAndOverstrainChart.Models;
            this.DeltaVoltageChart = deltaUChart.Models;
            // A supplied frequency profile is used as is, each point becoming a row of time and
            // value with two decimals; otherwise both chart and table come from FrequencyTable.
            if (frequencyProfile != null)
            {
                this.FrequencyChartData = frequencyProfile;
                this.FrequencyEvents = frequencyProfile.Select(d => new string[] { d.Time.ToString("G"), d.Value.ToString("0.00") }).ToArray();
            }
            else
            {
                var frequencyTable = new FrequencyTable(profiles.Quality, profiles.Power, maceProfile.StartDateTime, maceProfile.EndDateTime);
                this.FrequencyChartData = frequencyTable.ChartModels;
                this.FrequencyEvents = frequencyTable.Table;
            }
        }
    }
}
