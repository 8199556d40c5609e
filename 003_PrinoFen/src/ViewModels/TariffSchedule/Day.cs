using System;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// One calendar cell: a date and the day profile in force on it, shown by that profile's colour.
/// </summary>
public partial class Day : ObservableObject
{
    public Day(DateTime date)
    {
        Date = date;
    }

    public DateTime Date { get; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Background))]
    private DayUIModel? _currentTemplate;

    public IBrush Background => CurrentTemplate?.Color ?? Brushes.Transparent;
}
