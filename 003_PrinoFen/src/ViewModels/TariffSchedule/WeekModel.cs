using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// A week profile: its name and the day profile of each weekday, Monday first.
/// </summary>
public partial class WeekModel : ObservableObject, ICloneable
{
    private static readonly DayOfWeek[] _mondayFirst =
    [
        DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday,
        DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday
    ];

    /// <summary>
    /// Every weekday starts on day profile dayIndex.
    /// </summary>
    public WeekModel(string index, int dayIndex)
        : this(index, _mondayFirst.Select(day => new WeekDayModel(day, dayIndex)).ToList())
    {
    }

    public WeekModel(string index, List<WeekDayModel> dayModels)
    {
        Index = index;
        DayModels = dayModels;
        UpdateDescription();
    }

    public string Index { get; }

    public List<WeekDayModel> DayModels { get; }

    [ObservableProperty] private string _description = string.Empty;

    /// <summary>
    /// Copies the weekdays too, so editing the copy leaves this week unchanged.
    /// </summary>
    public object Clone()
        => new WeekModel(Index, DayModels.Select(day => new WeekDayModel(day.DayOfWeek, day.IntIndex)).ToList());

    /// <summary>
    /// Short day name and day profile number per weekday, e.g. "Mo 1, Tu 1, ..., Su 2".
    /// </summary>
    public void UpdateDescription()
    {
        Description = string.Join(", ", DaysHelper.GetAllDaysShortNames().Zip(DayModels, (name, day) => $"{name} {day.IntIndex}"));
    }
}
