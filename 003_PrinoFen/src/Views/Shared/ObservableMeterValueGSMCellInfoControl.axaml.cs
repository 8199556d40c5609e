using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueGSMCellInfoControl : UserControl
{
    public ObservableMeterValueGSMCellInfoControl()
    {
        // Loads the XAML; compiled bindings expect an ObservableMeterValueGSMCellInfo as DataContext.
        InitializeComponent();
    }
}
