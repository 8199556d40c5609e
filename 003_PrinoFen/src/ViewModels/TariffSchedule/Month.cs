/*
 * Builds one calendar month and marks each date with the day template that the tariff schedule
 * applies to it. The constructor lists a Day per date and computes how many blank cells come
 * before the 1st in a Monday-first grid. ApplySeassons then walks the dates, advancing through the
 * seasons and special days in list order. The season and special-day positions come in and go out
 * by ref, so calling it month after month carries the schedule across months. The two CorrectDate
 * overloads resolve a wildcard device date against the date being filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dlms.Client.Types.Date;
using System.Collections.ObjectModel;
using PrinoFen.ViewModels.TariffSchedule;

namespace PrinoFen.ViewModels.TariffSchedule;

#nullable disable
public class Month
{
    public List<string> DaysTitle { get; set; } = DaysHelper.GetAllDaysShortNames().ToList();

    /// <summary>
    /// Maps DayOfWeek to Monday-first positions, the order GetDayOfWeek uses to index a week's
    /// DayModels.
    /// </summary>
    private static readonly Dictionary<DayOfWeek, int> IndexOfDay = new Dictionary<DayOfWeek, int>
    {
        {DayOfWeek.Monday,      0},
        {DayOfWeek.Tuesday,     1},
        {DayOfWeek.Wednesday,   2},
        {DayOfWeek.Thursday,    3},
        {DayOfWeek.Friday,      4},
        {DayOfWeek.Saturday,    5},
        {DayOfWeek.Sunday,      6},
    };

    public Month(int month, int year)
    {
        Days = new List<Day>();
        var date_in_month = new DateTime(year, month, 1);
        MonthTitle = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);

        // DayOfWeek counts Sunday as 0, so Sunday gives -1 and becomes 6, Monday gives 0, and a
        // month starting on a Wednesday gets an offset of 2.
        var offset = (int)date_in_month.DayOfWeek - 1;
        DaysOffset = offset < 0 ? 6 : offset;

        for (int i = 1; i <= DateTime.DaysInMonth(year, month); i++)
        {
            Days.Add(new Day(new DateTime(year, month, i)));
        }
    }

    public string MonthTitle { get; set; }

    public int DaysOffset { get; set; }


    public List<Day> Days { get; set; }

    internal void ApplySeassons(ObservableCollection<DayUIModel> daysModels,
                                ObservableCollection<WeekModel> weekModels,
                                ObservableCollection<SeasonModel> seasonsModels,
                                ObservableCollection<SpecialDay> specialDaysModels,
                                int startIndex,
                                int startIndexSpecialDay,
                                DateTime activationDate,
                                ref int index,
                                ref int specialDayindex)
    {
        foreach (var day in Days)
        {
            if (day.Date < activationDate || seasonsModels.Count == 0)
            {
                day.CurrentTemplate = null;
                continue;
            }

            // A season at a position above 0 has its start resolved one period back through
            // CorrectDate. The flag clears when this date reaches the next season's start, which
            // advances startIndex by at most one per date.
            var isOldSeason = startIndex != 0;
            if (day.Date >= (DateTime)CorrectDate(seasonsModels[startIndex].DatePicker.GetDlmsDate(), day.Date.Year, day.Date.Month, day.Date.Day, false) && startIndex < seasonsModels.Count - 1)
            {
                var model = seasonsModels[startIndex + 1];
                var date = CorrectDate(model.DatePicker.GetDlmsDate(), day.Date.Year, day.Date.Month, day.Date.Day, false);
                if (day.Date >= (DateTime)date)
                {
                    isOldSeason = false;
                    startIndex++;
                }

            }

            var season = seasonsModels[startIndex];
            var startDate = CorrectDate(season.DatePicker.GetDlmsDate(), day.Date.Year, day.Date.Month, day.Date.Day, isOldSeason);

            // The template is the day model at this weekday's position in the season's week;
            // Single requires exactly one day template with that index.
            if (day.Date >= (DateTime)startDate)
            {
                var week = weekModels.SingleOrDefault(value => value.Index.Equals(season.SelectedWeek));
                var weekDay = week.DayModels[GetDayOfWeek(day.Date)];
                day.CurrentTemplate = daysModels.Single(value => value.DayModel.Index.Equals(weekDay.IntIndex));
            }
            else
            {
                day.CurrentTemplate = null;
            }

            // Only the special day at the current position is checked, so entries are matched one
            // after another in list order. A match overrides the season template and moves on to
            // the next entry.
            if (startIndexSpecialDay <= specialDaysModels.Count() - 1)
            {
                var dayModel = specialDaysModels[startIndexSpecialDay];
                if (CorrectDate(dayModel.DatePicker.GetDlmsDate(), day.Date.Year, day.Date.Month, day.Date.Day) == day.Date.Date)
                {
                    startIndexSpecialDay++;
                    day.CurrentTemplate = daysModels.Single(value => value.DayModel.Index.ToString().Equals(dayModel.SelectedDayIndex));
                }
            }

        }

        // Written back so the next month continues from the same season and special day.
        index = startIndex;
        specialDayindex = startIndexSpecialDay;
    }

    /// <summary>
    /// Fills the undefined year, month or day fields of a wildcard date with the given date's
    /// values. A day past the month's end is clamped, as for seasons.
    /// </summary>
    private DateTime CorrectDate(DlmsDate date, int year, int month, int day)
    {
        var y = date.Undefined.HasFlag(DateTimeUndefined.Year) ? year : date.Year;
        var m = date.Undefined.HasFlag(DateTimeUndefined.Month) ? month : date.Month;
        var d = date.Undefined.HasFlag(DateTimeUndefined.DayOfMonth) ? day : date.Day;
        d = Math.Min(d, DateTime.DaysInMonth(y, m));
        var newDate = new DlmsDate((ushort)y, (byte)m, (byte)d, 1, date.Undefined);
        return new DateTime(newDate.Year, newDate.Month, newDate.Day, 0, 0, 0).Date;
    }

    /// <summary>
    /// For an old season, the year moves back by one and the month by one unless it is January.
    /// With the year undefined and a start of March 1, the date 2024-02-10 resolves to 2023-03-01,
    /// so the season is in effect. A resulting day past the month's end is clamped.
    /// </summary>
    private DlmsDate CorrectDate(DlmsDate date, int year, int month, int day, bool isOldSeason)
    {

        if (isOldSeason)
        {
            year--;
            if (month != 1)
            {
                month--;
            }

        }
        year = date.Undefined.HasFlag(DateTimeUndefined.Year) ? year : date.Year;
        month = date.Undefined.HasFlag(DateTimeUndefined.Month) ? month : date.Month;
        day = date.Undefined.HasFlag(DateTimeUndefined.DayOfMonth) ? day : date.Day;

        var daysInMonth = DateTime.DaysInMonth(year, month);
        day = day > daysInMonth ? daysInMonth : day;
        return new DlmsDate((ushort)year, (byte)month, (byte)day, 1, DateTimeUndefined.None);
    }

    public int GetDayOfWeek(DateTime date) => IndexOfDay[date.DayOfWeek];

}
#nullable restore
