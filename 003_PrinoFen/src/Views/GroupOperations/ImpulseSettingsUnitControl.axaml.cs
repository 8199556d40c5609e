using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class ImpulseSettingsUnitControl : UserControl
{
    public ImpulseSettingsUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need an ImpulseSettingsUnit DataContext.
        InitializeComponent();
    }
}
