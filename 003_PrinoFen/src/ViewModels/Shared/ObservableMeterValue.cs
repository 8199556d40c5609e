using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace PrinoFen.ViewModels.Shared;

/// <summary>
/// Editable copy of one meter value. Init takes what was read from the meter; GetModel hands back
/// what is to be written. IsSelected is the user's "write this value" tick and IsSelectable shows
/// or hides that tick.
/// </summary>
public partial class ObservableMeterValue<T> : ObservableObject
{
    [ObservableProperty] private T? _value;

    [ObservableProperty] private bool _isReadOnly;

    /// <summary>
    /// True until a read says otherwise, so a value can be written without reading it first.
    /// </summary>
    [ObservableProperty] private bool _isSupported = true;

    [ObservableProperty] private bool _isSelected = true;

    [ObservableProperty] private bool _isSelectable = true;

    public void Init(MeterValue<T> meterValue)
    {
        Value = meterValue.Value;
        IsReadOnly = meterValue.IsReadOnly;
        IsSupported = meterValue.IsSupported;
    }

    /// <summary>
    /// NeedWrite is set only for a ticked, supported, writable value that holds something, so
    /// read-only and empty values are never sent to the meter.
    /// </summary>
    public MeterValue<T> GetModel() => new()
    {
        Value = Value,
        NeedWrite = IsSelected && IsSupported && !IsReadOnly && Value is not null,
        IsSupported = IsSupported,
        IsReadOnly = IsReadOnly
    };

    partial void OnValueChanged(T? value) => ValueChanged();

    /// <summary>
    /// Lets derived editors refresh what they show for the value.
    /// </summary>
    protected virtual void ValueChanged()
    {
    }
}
