/*
 * Edits a DlmsDate through four dropdowns for year, month, day and day of week, where any of them
 * can be set to "-" to mark that field as unspecified. The constructor fills the option lists and
 * then loads the given date through SetDate. GetDlmsDate turns the current selections back into a
 * DlmsDate with the matching undefined flags. Changing the year or month rebuilds the day list to
 * that month's length. Whenever year, month and day form a real date, the day of week is
 * recomputed from them. Months are matched by the current culture's month names for both display
 * and parsing.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Types.Date;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrinoFen.ViewModels.TariffSchedule;

namespace PrinoFen.ViewModels.Shared
{
    public partial class CustomDlmsDatePickerModel : ViewModelBase
    {
        /// <summary>
        /// By default the value of the dropdowns when not specified is "-"
        /// </summary>
        static string _noneStr = "-";

        /// <summary>
        /// Setting the day only recalculates the day of week, since the number of available days
        /// depends on month and year alone.
        /// </summary>
        public string SelectedDay
        {
            get => _selectedDay;
            set
            {
                SetProperty(ref _selectedDay, value);
                UpdateLists(false);
            }
        }
        private string _selectedDay;
        /// <summary>
        /// The month and year setters rebuild the day list because together they decide how many
        /// days are offered.
        /// </summary>
        public string SelectedMonth
        {
            get 
            { 
                return _selectedMonth; 
            }
            set
            {
                SetProperty(ref _selectedMonth, value);
                UpdateLists(true);
            }
        }
        private string _selectedMonth;
        public string SelectedYear
        {
            get
            {
                return _selectedYear;
            }
            set
            {
                SetProperty(ref _selectedYear, value);
                UpdateLists(true);
            }
        }
        private string _selectedYear;

        [ObservableProperty]
        private List<string> _days;

        [ObservableProperty]
        private List<string> _months;

        [ObservableProperty]
        private List<string> _years;

        [ObservableProperty] // "-" means not set (e.g. 'day linked to no specific weekday')
        private List<string> _daysOfWeek;

        [ObservableProperty]
        private string _selectedDayOfWeek;
        /// <summary>
        /// Maps DLMS day numbers, 1 for Monday through 7 for Sunday, to .NET DayOfWeek, which
        /// numbers Sunday as 0; SetDate reads it by key and GetDlmsDate searches it by value.
        /// </summary>
        readonly Dictionary<byte, DayOfWeek> _dayOfWeekMap = new Dictionary<byte, DayOfWeek>
        {
            { 1, DayOfWeek.Monday },
            { 2, DayOfWeek.Tuesday },
            { 3, DayOfWeek.Wednesday },
            { 4, DayOfWeek.Thursday },
            { 5, DayOfWeek.Friday },
            { 6, DayOfWeek.Saturday },
            { 7, DayOfWeek.Sunday }
        };
        public CustomDlmsDatePickerModel(DlmsDate date)
        {
            // Offers ten years starting at the date's own year, so year Y gives Y to Y+9, then
            // appends the current year when it falls outside that span, and "-" last.
            var years = Enumerable.Range(date.Year, 10).Select(value => value.ToString()).ToList();
            if (!years.Contains(DateTime.Now.Year.ToString()))
            {
                years.Add(DateTime.Now.Year.ToString());
            }
            years.Add(_noneStr);
            Years = years;
            Days = GetDays(DateTime.DaysInMonth(date.Year, date.Month));
            // MonthNames has thirteen entries with an empty last one, so that empty entry becomes
            // the "-" choice at the end of the list.
            Months = DateTimeFormatInfo.CurrentInfo?.MonthNames.ToList().Select(value => value==string.Empty? _noneStr : value).ToList();
            var l = DaysHelper.DaysTitles.Values.ToList();
            l.Add(_noneStr);
            DaysOfWeek = l;
            SetDate(date);
        }
        /// <summary>
        /// Order matters: setting the year first skips UpdateLists because the month is still null,
        /// the month then rebuilds the days, and the day may recompute the day of week. The day of
        /// week from the date is assigned last, so it replaces any computed value.
        /// </summary>
        private void SetDate(DlmsDate date)
        {
            SelectedYear = date.Undefined.HasFlag(DateTimeUndefined.YearUnspecified) ? _noneStr : date.Year.ToString();
            // DLMS months start at 1, so month 3 selects MonthNames[2], the third name.
            SelectedMonth = date.Undefined.HasFlag(DateTimeUndefined.MonthUnspecified) ? _noneStr : DateTimeFormatInfo.CurrentInfo?.MonthNames[date.Month - 1];
            SelectedDay = date.Undefined.HasFlag(DateTimeUndefined.DayUnspecified) ? _noneStr : date.Day.ToString();
            SelectedDayOfWeek = date.Undefined.HasFlag(DateTimeUndefined.DayofweekUnspecified) ? _noneStr : DaysHelper.DaysTitles[_dayOfWeekMap[date.DayOfWeek]];
        }
        private List<string> GetDays(int n)
        {
            List<string> days = Enumerable.Range(1, n).Select(value => value.ToString()).ToList();
            days.Add(_noneStr);
            return days;
        }
        public DlmsDate GetDlmsDate()
        {
            // Unspecified fields keep these placeholders (current year, month 1, day 1, weekday 1
            // for Monday) next to their undefined flag.
            DateTimeUndefined undefined = 0;
            int year = DateTime.Now.Year;
            int month = 1;
            int day = 1;
            byte dayOfWeek = 1;

            if (SelectedYear == _noneStr)
            {
                undefined |= DateTimeUndefined.YearUnspecified;
            }
            else
            {
                year = int.Parse(SelectedYear);
            }
            if (SelectedMonth == _noneStr)
            {
                undefined |= DateTimeUndefined.MonthUnspecified;
            }
            else
            {
                // IndexOf is zero-based, so "March" in an English culture sits at index 2 and
                // becomes month 3.
                month = DateTimeFormatInfo.CurrentInfo.MonthNames
                    .ToList()
                    .IndexOf(SelectedMonth) + 1;
            }   
            if (SelectedDay == _noneStr)
            {
                undefined |= DateTimeUndefined.DayUnspecified;
            }
            else
            {
                day = int.Parse(SelectedDay);
            }
            if (SelectedDayOfWeek == _noneStr)
            {
                undefined |= DateTimeUndefined.DayofweekUnspecified;
            }
            else
            {
                // The title is resolved to its DayOfWeek key and then to the DLMS byte, so
                // selecting Sunday yields 7.
                var dow = DaysHelper.DaysTitles.Single(value => value.Value.Equals(SelectedDayOfWeek)).Key;
                dayOfWeek = _dayOfWeekMap.First(d => d.Value == dow).Key;
            }

            return new DlmsDate((ushort)year, (byte)month, (byte)day, dayOfWeek, undefined);
        }

        /// <summary>
        /// Check if the data is valid to create a complete DlmsDate
        /// </summary>
        /// <returns></returns>
        internal bool IsValid()
        {
            // Any mix with at least one concrete field counts as valid; only a null selection, or
            // all four set to "-", fails.
            if (SelectedDay == null || SelectedDayOfWeek == null || SelectedMonth == null || SelectedYear == null)
                return false;
            if (SelectedDay==_noneStr && SelectedDayOfWeek==_noneStr && SelectedMonth==_noneStr && SelectedYear==_noneStr)
                return false;
            return true;
        }

        /// <summary>
        /// Does nothing until both month and year are chosen, and overwrites the day of week only
        /// when GetNormalDate yields a real date.
        /// </summary>
        public void UpdateLists(bool updateDays=true)
        {
            if (SelectedMonth != null && SelectedYear != null)
            {
                if(updateDays)
                    Days = GetDays(DaysInMonth());

                DateTime? fixNormDate = GetNormalDate();
                if (fixNormDate.HasValue)
                {
                    SelectedDayOfWeek = DaysHelper.DaysTitles[fixNormDate.Value.DayOfWeek];
                }
            }
        }
        private int DaysInMonth()
        {
            if (SelectedMonth == _noneStr)// 31 is the max day value, month is unspecified though
                return 31;

            if (SelectedYear == _noneStr)// an available leap year will be considered
                return DateTime.DaysInMonth(2004, DateTime.ParseExact(SelectedMonth, "MMMM", CultureInfo.CurrentCulture).Month);

            // With year and month both known, the exact length is used, so April gives 30.
            return DateTime.DaysInMonth(int.Parse(SelectedYear), DateTime.ParseExact(SelectedMonth, "MMMM", CultureInfo.CurrentCulture).Month);
        }
        private DateTime? GetNormalDate()
        {
            if (SelectedYear == null || SelectedMonth == null || SelectedDay == null)
                return null;
            if (SelectedYear == _noneStr || SelectedMonth == _noneStr || SelectedDay == _noneStr)
                return null;
            // A day beyond the month's length, such as 31 with April, returns null, so the day of
            // week stays unchanged and no invalid DateTime is built.
            if (int.Parse(SelectedDay) > DaysInMonth())
                return null;

            return new DateTime(
                int.Parse(SelectedYear),
                DateTimeFormatInfo.CurrentInfo.MonthNames
                    .ToList()
                    .IndexOf(SelectedMonth)+1,
                int.Parse(SelectedDay),
                0, 0, 0);
        }
    }
}
