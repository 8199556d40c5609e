/*
 * Offers every BaudRate as a combo box item and keeps SelectedBaudRate and Value in step. Picking
 * an item writes Value, and a new Value reselects its item through the ValueChanged override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueBaudRate : ObservableMeterValue<BaudRate>
{
    public ObservableMeterValueBaudRate()
    {
        // Selects the item that matches the starting value before any read.
        ValueChanged();
    }

    public List<BaudRateComboboxItem> BaudRates { get; } = Enum.GetValues<BaudRate>().Select(rate => new BaudRateComboboxItem(rate)).ToList();

    private BaudRateComboboxItem? _selectedBaudRate;

    /// <summary>
    /// Follows Value both ways.
    /// </summary>
    public BaudRateComboboxItem? SelectedBaudRate
    {
        get => _selectedBaudRate;
        set
        {
            // Setting Value reselects the same item, but SetProperty then returns false, which
            // ends the round trip. A null selection leaves Value unchanged.
            if (SetProperty(ref _selectedBaudRate, value) && value is not null)
                Value = value.BaudRate;
        }
    }

    /// <summary>
    /// A value with no matching item leaves nothing selected.
    /// </summary>
    protected override void ValueChanged() => SelectedBaudRate = BaudRates.FirstOrDefault(item => item.BaudRate == Value);
}
