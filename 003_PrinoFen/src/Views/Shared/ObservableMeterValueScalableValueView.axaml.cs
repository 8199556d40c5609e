using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueScalableValueView : UserControl
{
    public ObservableMeterValueScalableValueView()
    {
        // Loads the XAML; compiled bindings expect an ObservableMeterValueScalableValue as
        // DataContext and edit its DoubleValue, which keeps the scaler and unit read from the meter.
        InitializeComponent();
    }
}
