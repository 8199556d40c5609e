using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class TheresholdsSettingsUnitControl : UserControl
{
    public TheresholdsSettingsUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need a TheresholdsSettingsUnit DataContext.
        InitializeComponent();
    }
}
