using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueGsmCircuitSwitchStatusControl : UserControl
{
    public ObservableMeterValueGsmCircuitSwitchStatusControl()
    {
        // Loads the XAML; compiled bindings expect an ObservableMeterValueGsmCircuitSwitchStatus as DataContext.
        InitializeComponent();
    }
}
