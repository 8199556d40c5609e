using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class ClockSetupUnitControl : UserControl
{
    public ClockSetupUnitControl()
    {
        // Loads the markup, whose bindings expect a ClockSetupUnit as DataContext.
        this.InitializeComponent();
    }
}
