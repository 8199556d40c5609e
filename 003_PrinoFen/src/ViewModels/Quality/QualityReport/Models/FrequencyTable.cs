/*
 * Turns frequency-deviation and power-off journal entries inside a time window into three results:
 * a text table of events, a chart series and that series' value range. The constructor maps each
 * matching entry to a DateModel at a fixed level (±0.4, ±0.2 or 0), sorts the entries by time and
 * then by magnitude, and passes that list to GetTable. It then adds zero points at the window
 * edges, keeps one point per timestamp for the chart, and takes the maximum and minimum over all
 * points.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using LiveChartsCore.Defaults;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    internal class FrequencyTable
    {
        /// <summary>
        /// Each row holds the event time, formatted with the "G" pattern, and its level text; rows
        /// follow the sorted order of the events.
        /// </summary>
        public string[][] Table { get; set; }
        public List<DateModel> ChartModels { get; set; }
        /// <summary>
        /// Zero points at startTime and endTime are included before this and MinFValue are
        /// computed, so MaxFValue is never below 0 and MinFValue never above 0; with no events both
        /// are 0.
        /// </summary>
        public double MaxFValue { get; set; }
        public double MinFValue { get; set; }

        public FrequencyTable(List<StemNetworkQualityProfileItem> qualityJournal, List<StemOnOffProfileItem> onOffJournal, DateTime startTime, DateTime endTime)
        {
            var models = new List<DateModel>();

            // Both window bounds are inclusive, and the two return-after-deviation events are
            // charted at level 0.
            foreach (var group in qualityJournal.Where(group => group.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.StemNetworkQualityProfileEvent.ReturnAfterFrequencyDeviationZeroPointTwo 
                    || group.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.StemNetworkQualityProfileEvent.ReturnAfterFrequencyDeviationZeroPointFour).Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime))
            {
                models.Add(new DateModel(group.Timestamp.ToSystemDateTime(), 0));
            }
            foreach (var group in qualityJournal.Where(group => group.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.StemNetworkQualityProfileEvent.FrequencyIncreaseOfMoreThanZeroPointFour).Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime))
            {
                models.Add(new DateModel(group.Timestamp.ToSystemDateTime(), 0.4));
            }
            foreach (var group in qualityJournal.Where(group => group.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.StemNetworkQualityProfileEvent.FrequencyIncreaseOfMoreThanZeroPointTwo).Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime))
            {
                models.Add(new DateModel(group.Timestamp.ToSystemDateTime(), 0.2));
            }
            foreach (var group in qualityJournal.Where(group => group.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.StemNetworkQualityProfileEvent.FrequencyReductionOfMoreThanZeroPointFour).Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime))
            {
                models.Add(new DateModel(group.Timestamp.ToSystemDateTime(), -0.4));
            }
            foreach (var group in qualityJournal.Where(group => group.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.StemNetworkQualityProfileEvent.FrequencyReductionOfMoreThanZeroPointTwo).Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime))
            {
                models.Add(new DateModel(group.Timestamp.ToSystemDateTime(), -0.2));
            }

            // Power-off events are charted at level 0, the same as the return events.
            foreach (var group in onOffJournal.Where(unit => unit.Event == Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles.OnOffProfileEvent.PowerOff && unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime))
            {
                models.Add(new DateModel(group.Timestamp.ToSystemDateTime(), 0));
            }

            
            // Sorting by time, then by absolute value, puts a 0 row before a ±0.2 row and that
            // before a ±0.4 row at a shared timestamp. The table is built before the edge points
            // are added, so those points never appear in it.
            models = models.OrderBy(v => v, new FrequencyComparer()).ToList();
            Table = GetTable(models);
            
            models.Add(new DateModel(startTime, 0));
            // For each timestamp, only the point with the largest magnitude is kept: a 0.2 and a
            // -0.4 at the same time leave only -0.4. OrderByDescending is stable, so with +0.2 and
            // -0.2 at one time the +0.2, which was added earlier, is kept.
            ChartModels = models.GroupBy(x => x.Time).Select(x => x.OrderByDescending(v => v.Value, new AbsComparer()).First()).OrderBy(d => d.Time).ToList();
            // The closing point repeats the last charted level, so the final segment stays flat up
            // to endTime.
            ChartModels.Add(models.Any() ? new DateModel(endTime, ChartModels.Last().Value) : new DateModel(endTime, 0));
            // This endTime zero only feeds the range computed below, not ChartModels.
            models.Add(new DateModel(endTime, 0));

            models = models.OrderBy(v => v, new FrequencyComparer()).ToList();

            MaxFValue = models.Max(val => val.Value);
            MinFValue = models.Min(val => val.Value);
        }

        private string[][] GetTable(List<DateModel> models)
        {
            string[][] table = new string[models.Count][];
            for (int i = 0; i < models.Count; i++)
            {
                var model = models[i];
                string value = "";
                // The ±0.1 thresholds separate the three level groups: -0.2 gives "<=-0.2", 0.4
                // gives ">=0.4", and 0 gives "0".
                if (model.Value < -0.1)
                {
                    value = $"<={model.Value:0.0}";
                }
                else if (model.Value > 0.1)
                {
                    value = $">={model.Value:0.0}";
                }
                else
                {
                    value = $"0";
                }
                table[i] = new string[] { model.Time.ToString("G"), value };
            }
            return table;
        }

        /// <summary>
        /// Orders by time, then by ascending absolute value, so the sign of a level is ignored at
        /// equal times.
        /// </summary>
        private class FrequencyComparer : IComparer<DateModel>
        {
            public int Compare(DateModel a, DateModel b)
            {
                if (!a.Time.Equals(b.Time))
                {
                    return a.Time.CompareTo(b.Time);
                }
                double f1 = Math.Abs(a.Value);
                double f2 = Math.Abs(b.Value);
                return f1.CompareTo(f2);
            }
        }

        /// <summary>
        /// Compares magnitudes only, so -0.4 ranks above 0.2 and +0.2 ties with -0.2.
        /// </summary>
        private class AbsComparer : IComparer<double>
        {
            public int Compare(double x, double y)
            {
                x = Math.Abs(x);
                y = Math.Abs(y);
                return x.CompareTo(y);
            }
        }
    }
}
