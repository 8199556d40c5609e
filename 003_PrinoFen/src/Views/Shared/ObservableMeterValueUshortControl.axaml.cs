using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueUshortControl : UserControl
{
    public ObservableMeterValueUshortControl()
    {
        // Loads the XAML; compiled bindings expect an ObservableMeterValueUshort as DataContext.
        InitializeComponent();
    }
}
