using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// One weekday of a week profile and the number of the day profile used on it.
/// </summary>
public partial class WeekDayModel : ObservableObject
{
    public WeekDayModel(DayOfWeek dayOfWeek, int intIndex)
    {
        DayOfWeek = dayOfWeek;
        _intIndex = intIndex;
    }

    public DayOfWeek DayOfWeek { get; }

    public string Title => DaysHelper.DaysTitles[DayOfWeek];

    [ObservableProperty] private int _intIndex;
}
