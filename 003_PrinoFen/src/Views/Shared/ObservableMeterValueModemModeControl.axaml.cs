using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueModemModeControl : UserControl
{
    public ObservableMeterValueModemModeControl()
    {
        // Loads the XAML; compiled bindings expect an ObservableMeterValueModemMode as DataContext.
        InitializeComponent();
    }
}
