using System.Collections.Generic;
using System.Linq;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Shared;

/// <summary>
/// The Ethernet mode byte of the meter, offered as modes 1 to 4.
/// </summary>
public class ObservableMeterValueEthernetMode : ObservableMeterValue<byte>
{
    public ObservableMeterValueEthernetMode()
    {
        ValueChanged();
    }

    public List<EthernetModeComboboxItem> Items { get; } = new()
    {
        new(1, StringResources.EthernetMode1),
        new(2, StringResources.EthernetMode2),
        new(3, StringResources.EthernetMode3),
        new(4, StringResources.EthernetMode4),
    };

    private EthernetModeComboboxItem? _selectedItem;

    /// <summary>
    /// Follows Value both ways; a mode the list does not know leaves nothing selected and keeps the
    /// value as read.
    /// </summary>
    public EthernetModeComboboxItem? SelectedItem
    {
        get => _selectedItem;
        set
        {
            if (SetProperty(ref _selectedItem, value) && value is not null)
                Value = value.Mode;
        }
    }

    protected override void ValueChanged() => SelectedItem = Items.FirstOrDefault(item => item.Mode == Value);
}
