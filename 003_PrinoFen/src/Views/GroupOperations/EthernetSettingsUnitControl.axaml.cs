using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class EthernetSettingsUnitControl : UserControl
{
    public EthernetSettingsUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need an EthernetSettingsUnit
        // DataContext.
        InitializeComponent();
    }
}
