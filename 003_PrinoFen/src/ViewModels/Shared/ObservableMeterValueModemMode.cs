/*
 * Offers the modem modes CSD, Client and Server in a combo box and keeps SelectedItem and Value in
 * step. Picking an item writes Value, and a changed Value reselects the matching item.
 */
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueModemMode : ObservableMeterValue<ModemMode>
{
    public ObservableMeterValueModemMode()
    {
        // Selects the item matching the starting value, if the list has one.
        ValueChanged();
    }

    public List<ModemModeComboboxItem> Items { get; } = new()
    {
        new(ModemMode.CSD, StringResources.GsmCsd),
        new(ModemMode.Client, StringResources.GsmClient),
        new(ModemMode.Server, StringResources.GsmServer),
    };

    private ModemModeComboboxItem? _selectedItem;

    /// <summary>
    /// Follows Value both ways; a mode the list does not know leaves nothing selected.
    /// </summary>
    public ModemModeComboboxItem? SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Writing Value reselects the same item; SetProperty then returns false, so the loop
            // stops. A null selection keeps Value.
            if (SetProperty(ref _selectedItem, value) && value is not null)
                Value = value.Mode;
        }
    }

    /// <summary>
    /// A mode missing from Items gives a null selection.
    /// </summary>
    protected override void ValueChanged() => SelectedItem = Items.FirstOrDefault(item => item.Mode == Value);
}
