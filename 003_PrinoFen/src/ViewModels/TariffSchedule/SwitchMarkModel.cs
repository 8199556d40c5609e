using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.TariffSchedule;

/// <summary>
/// One tariff switch of a day profile: from Time on, Tariff applies. A full-day mark sets the
/// tariff for the whole day.
/// </summary>
public partial class SwitchMarkModel : ObservableObject
{
    [ObservableProperty] private bool _isActive = true;

    [ObservableProperty] private bool _isFullDay;

    [ObservableProperty] private ushort _tariff = 1;

    [ObservableProperty] private TimeSpan _time;

    /// <summary>
    /// Called with this mark whenever IsFullDay changes.
    /// </summary>
    public Action<SwitchMarkModel>? IsFullDayCommand { get; set; }

    partial void OnIsFullDayChanged(bool value) => IsFullDayCommand?.Invoke(this);
}
