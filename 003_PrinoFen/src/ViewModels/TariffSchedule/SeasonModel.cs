/*
 * Holds one season row: the week it uses, chosen from names supplied by a callback, and the date
 * it starts on. The name list is synced in place on construction, whenever the week drop-down is
 * toggled, and on validation. IsValid shows or hides the row's warning.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.ViewModels.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace PrinoFen.ViewModels.TariffSchedule;
public partial class SeasonModel : ObservableObject
{
    private Func<string[]?> _getWeeks;
    public int Index { get; }

    public ObservableCollection<string> AvailableWeekIndex { get; } = new ObservableCollection<string>();

    [ObservableProperty]
    [NotNull]
    private string? _selectedWeek;

    [ObservableProperty]
    [NotNull]
    private CustomDlmsDatePickerModel _datePicker = new CustomDlmsDatePickerModel(new Dlms.Client.Types.Date.DlmsDate(DateTime.Now));

    [ObservableProperty]
    private bool _warningVisibility;

    private bool _isDropDownWeekOpen = false;

    /// <summary>
    /// Toggling the drop-down, whether opening or closing it, refreshes the week names so they
    /// reflect the current weeks.
    /// </summary>
    public bool IsDropDownWeekOpen
    {
        get { return _isDropDownWeekOpen; }
        set
        {
            SetProperty(ref _isDropDownWeekOpen, value);
            UpdateWeeks();
        }
    }


    public SeasonModel(int index, Func<string[]?> getWeeks)
    {
        Index = index;
        _getWeeks = getWeeks;
        UpdateWeeks();
    }

    public SeasonModel() { }


    public SeasonModel(int index, Func<string[]?> getWeeks, Dlms.Client.Types.Date.DlmsDateTime date, string weekName)
    {
        Index = index;
        _getWeeks = getWeeks;
        // The names are loaded before the selection is set, so the list already holds them when
        // the selected week is assigned.
        UpdateWeeks();
        SelectedWeek = weekName;
        DatePicker = new CustomDlmsDatePickerModel(new Dlms.Client.Types.Date.DlmsDate(date));
    }

    /// <summary>
    /// Syncs the collection in place rather than replacing it. With [A, B, C] held and [B, D]
    /// supplied, A and C are removed and D appended, giving [B, D]. A null result leaves the list
    /// as it is.
    /// </summary>
    public void UpdateWeeks()
    {
        var weeks = _getWeeks.Invoke()?.ToArray();
        if (weeks is null)
            return;

        var toRemove = new List<string>();

        foreach (var week in AvailableWeekIndex)
        {
            if (!weeks.Contains(week))
            {
                toRemove.Add(week);
            }
        }

        foreach (var itemToRemove in toRemove)
        {
            AvailableWeekIndex.Remove(itemToRemove);
        }

        foreach (var item in weeks)
        {
            if (!AvailableWeekIndex.Contains(item))
                AvailableWeekIndex.Add(item);
        }

    }

    public bool IsValid
    {
        get
        {
            UpdateWeeks();
            if (SelectedWeek == null)
            {
                WarningVisibility = true;
                return false;
            }

            // A week name that has since disappeared from the list makes the season invalid even
            // though it is still selected.
            var isValid = DatePicker.IsValid() && AvailableWeekIndex.Contains(SelectedWeek);
            WarningVisibility = !isValid;
            return isValid;

        }
    }
}
