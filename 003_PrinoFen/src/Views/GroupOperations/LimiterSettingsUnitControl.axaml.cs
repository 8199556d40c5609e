using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class LimiterSettingsUnitControl : UserControl
{
    public LimiterSettingsUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need a LimiterSettingsUnit DataContext.
        InitializeComponent();
    }
}
