/*
 * Keeps a date and a separate time of day as observable properties, joins them into one DateTime,
 * and splits a DateTime back into both.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.Shared
{
    public partial class CustomDateTimePickerModel : ViewModelBase
    {
        [ObservableProperty]
        public DateTimeOffset _selectedDate = new DateTimeOffset(DateTime.Now);

        [ObservableProperty]
        public TimeSpan _selectedTime = new TimeSpan(0, 0, 0);
        /// <summary>
        /// Only the calendar day is read from SelectedDate and only whole hours, minutes and
        /// seconds from SelectedTime, so milliseconds and the offset are dropped.
        /// </summary>
        public DateTime GetDateTime() => new DateTime(SelectedDate.Year, SelectedDate.Month, SelectedDate.Day, SelectedTime.Hours, SelectedTime.Minutes, SelectedTime.Seconds);

        internal void SetDate(DateTime newDate)
        {
            SelectedDate = new DateTimeOffset(newDate);
            // GetDateTime reads the clock part from SelectedTime, not SelectedDate, so the time
            // must be set here too.
            SelectedTime = new TimeSpan(newDate.Hour, newDate.Minute, newDate.Second);
        }
    }
}
