using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class RsSettingsUnitControl : UserControl
{
    public RsSettingsUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need a RsSettingsUnit DataContext.
        InitializeComponent();
    }
}
