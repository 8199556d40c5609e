/*
 * One selectable impulse output mode. It holds a display title, the byte value exchanged with the
 * device, and a selection flag that raises change notifications.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.Configuration.ImpulseSettings;

public partial class ImpulseMode : ObservableObject
{
    public ImpulseMode(string title, byte internalValue, bool isSelected)
    {
        Title = title;
        InternalValue = internalValue;
        IsSelected = isSelected;
    }

    public string Title { get; set; }
    public byte InternalValue { get; set; }
    [ObservableProperty]
    private bool _isSelected;
}
