/*
 * Holds one special day row: a date and the index of the day template it uses, picked from index
 * strings supplied by a callback. The choices are refreshed when the drop-down toggles, on
 * construction from device data, and on validation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Types.Date;
using PrinoFen.ViewModels.Shared;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace PrinoFen.ViewModels.TariffSchedule;
public partial class SpecialDay : ObservableObject
{
    private readonly Func<string[]?> _getDays;

    [ObservableProperty]
    private CustomDlmsDatePickerModel _datePicker
        = new CustomDlmsDatePickerModel(new Dlms.Client.Types.Date.DlmsDate(DateTime.Now));

    [ObservableProperty]
    [NotNull]
    private string[]? _daysIndexToSelect = Array.Empty<string>();

    [ObservableProperty]
    [NotNull]
    private string _selectedDayIndex = string.Empty;

    [ObservableProperty]
    private bool _warningVisibility;

    private bool _isDropDownDayOpen = false;

    public SpecialDay() { }

    public SpecialDay(Func<string[]?> getDays)
    {
        _getDays = getDays;
    }

    public bool IsDropDownDayOpen
    {
        get { return _isDropDownDayOpen; }
        set
        {
            SetProperty(ref _isDropDownDayOpen, value);
            UpdateDays();
        }
    }

    public SpecialDay(Func<string[]?> getDays, DlmsDate date, byte dayId)
    {
        DatePicker = new CustomDlmsDatePickerModel(date);
        _getDays = getDays;
        UpdateDays();
        SelectedDayIndex = dayId.ToString();
    }


    public void UpdateDays()
    {
        // Replaces the array rather than editing it; with no callback or a null result, the
        // choices become empty.
        DaysIndexToSelect = _getDays?.Invoke() ?? Array.Empty<string>();
    }

    /// <summary>
    /// int.Parse throws on the empty default or on any non-numeric selection.
    /// </summary>
    public int GetIntIndex() => int.Parse(SelectedDayIndex);

    internal bool IsValid
    {
        get
        {
            UpdateDays();
            // The default selection is an empty string, not null, so it passes this check and
            // instead fails on the Contains check, unless the choices include an empty string.
            if (SelectedDayIndex == null)
            {
                WarningVisibility = true;
                return false;
            }

            var isValid = DatePicker.IsValid() && DaysIndexToSelect.Contains(SelectedDayIndex);
            WarningVisibility = !isValid;
            return isValid;
        }
    }



}
