/*
 * Turns a voltage event journal into a time-ordered list of points for charting dips and
 * overvoltages within a time window. The list starts with two points at base voltage, one at each
 * end of the window. Each in-window Dip or Overstrain entry that has both a duration and a depth
 * then adds two points: one where the event starts, at the shifted voltage, and one at its
 * timestamp, back at base voltage. All points are then sorted by time into Models.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.Quality.QualityReport.Models
{
    public class DipAndOverstrainChart
    {
        public DipAndOverstrainChart(List<VoltageProfileItem> journal, double baseVoltage, DateTime startTime, DateTime endTime)
        {
            var result = new List<DateModel>
            {
                new DateModel(startTime, baseVoltage),
                new DateModel(endTime, baseVoltage)
            };

            result.AddRange(journal.Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime && unit.Event == VoltageProfileEvent.Dip)
                        .SelectMany<VoltageProfileItem, DateModel>(stemUnit =>
                        {
                            // An entry missing either value adds no points, so it does not appear
                            // on the chart at all.
                            if (stemUnit.DurationOfDipOvervoltage == null || stemUnit.DepthOfDipOvervoltage == null)
                            {
                                return Array.Empty<DateModel>();
                            }

                            var res = new List<DateModel>();
                            // The timestamp is the end of the event, so the start is found by
                            // subtracting the duration in milliseconds. Example: base 230, depth
                            // 20, duration 500 gives a point 0.5 s before the timestamp at 184.
                            res.Add(new DateModel(stemUnit.Timestamp.ToSystemDateTime().AddMilliseconds(-stemUnit.DurationOfDipOvervoltage.Value), AbsoluteDepth(baseVoltage, stemUnit.DepthOfDipOvervoltage.DoubleValue)));
                            // The return to base voltage at the timestamp makes each event plot as
                            // a step down and back up.
                            res.Add(new DateModel(stemUnit.Timestamp.ToSystemDateTime(), baseVoltage));
                            return res;
                        }));//dip

            result.AddRange(journal.Where(unit => unit.Timestamp.ToSystemDateTime() >= startTime && unit.Timestamp.ToSystemDateTime() <= endTime && unit.Event == VoltageProfileEvent.Overstrain)
                        .SelectMany<VoltageProfileItem, DateModel>(stemUnit =>
                        {
                            if (stemUnit.DurationOfDipOvervoltage == null || stemUnit.DepthOfDipOvervoltage == null)
                                return Array.Empty<DateModel>();

                            var res = new List<DateModel>();
                            res.Add(new DateModel(stemUnit.Timestamp.ToSystemDateTime().AddMilliseconds(-stemUnit.DurationOfDipOvervoltage.Value), AbsoluteValueOverstrain(baseVoltage, stemUnit.DepthOfDipOvervoltage.DoubleValue)));
                            res.Add(new DateModel(stemUnit.Timestamp.ToSystemDateTime(), baseVoltage));
                            return res;
                        }));//overstrain
            // Sorting is needed because the baseline points, dips and overvoltages are appended in
            // separate batches that are not in time order.
            Models = result.OrderBy(unit => unit.Time).ToList();
        }

        public List<DateModel> Models { get; }

        /// <summary>
        /// The depth is a percentage of base voltage taken below it. Example: 230 and 20 give 230 -
        /// 46 = 184.
        /// </summary>
        public double AbsoluteDepth(double baseVoltage, double depthInPercent) => baseVoltage - (baseVoltage * depthInPercent / 100);
        /// <summary>
        /// The same percentage is added above base voltage. Example: 230 and 10 give 230 + 23 =
        /// 253.
        /// </summary>
        public double AbsoluteValueOverstrain(double baseVoltage, double depthInPercent) => baseVoltage + (baseVoltage * depthInPercent / 100);
    }
}
