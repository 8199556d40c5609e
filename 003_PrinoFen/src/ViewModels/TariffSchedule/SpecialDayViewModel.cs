/*
 * Manages the editable list of special days. It adds blank rows, removes the selected one,
 * rebuilds the list from device special days and validates every row, posting a status message
 * when any fails.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace PrinoFen.ViewModels.TariffSchedule;
public partial class SpecialDayViewModel : ObservableObject
{
    private Func<string[]?> _getDays;

    [ObservableProperty]
    [NotNull]
    private SpecialDay? _selectedDay;

    [ObservableProperty]
    [NotNull]
    private ObservableCollection<SpecialDay> _days = new ObservableCollection<SpecialDay>();

    public SpecialDayViewModel(Func<string[]?> getDays)
    {
        _getDays = getDays;
    }

    public void AddDay()
    {
        Days.Add(new SpecialDay(_getDays));
    }

    public void RemoveDay()
    {
        if (SelectedDay != null)
        {
            Days.Remove(SelectedDay);
        }
    }

    public void Init(Dlms.InteractionLevel.DlmsObjectModels.Objects.SpecialDay[]? specialDays)
    {
        Days.Clear();
        if (specialDays is null)
            return;

        foreach (var item in specialDays)
        {
            // Each device entry becomes a row with its date and day id, sharing this view model's
            // day callback.
            Days.Add(new(_getDays, item.Date, item.DayId));
        }
    }

    public bool IsValid
    {
        get
        {
            // All stops at the first invalid day, so later rows keep their previous warning state.
            var value = Days.All(day => day.IsValid);
            if (!value)
            {
                StatusPanelHelper.Send(StringResources.SpecialDaysValidationError);
            }
            return value;
        }
    }

}
