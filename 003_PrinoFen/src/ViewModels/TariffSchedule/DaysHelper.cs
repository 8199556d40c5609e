using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// Day names in meter order, Monday first.
/// </summary>
public static class DaysHelper
{
    private static readonly DayOfWeek[] _mondayFirst =
    [
        DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday,
        DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday
    ];

    /// <summary>
    /// Full day names of the current culture, built on each call so a culture change is followed.
    /// The entries, and so Values, run Monday first.
    /// </summary>
    public static Dictionary<DayOfWeek, string> DaysTitles
        => _mondayFirst.ToDictionary(day => day, day => DateTimeFormatInfo.CurrentInfo.GetDayName(day));

    public static IEnumerable<string> GetAllDaysShortNames()
    {
        yield return StringResources.MondayShort;
        yield return StringResources.TuesdayShort;
        yield return StringResources.WednesdayShort;
        yield return StringResources.ThursdayShort;
        yield return StringResources.FridayShort;
        yield return StringResources.SaturdayShort;
        yield return StringResources.SundayShort;
    }
}
