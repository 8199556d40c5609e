using Dlms.InteractionLevel.DataTypes;

namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueScalableValue : ObservableMeterValue<ScalableValue>
{
    /// <summary>
    /// The value as a number for editing. Setting it keeps the scaler and unit read from the meter;
    /// before any read there is nothing to scale, so the number is ignored.
    /// </summary>
    public double? DoubleValue
    {
        get => Value?.DoubleValue;
        set
        {
            if (Value is null || value is null)
                return;

            Value.Update(value.Value);
            OnPropertyChanged();
        }
    }

    protected override void ValueChanged() => OnPropertyChanged(nameof(DoubleValue));
}
