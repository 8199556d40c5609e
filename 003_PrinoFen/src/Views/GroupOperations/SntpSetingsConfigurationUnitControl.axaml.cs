using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class SntpSetingsConfigurationUnitControl : UserControl
{
    public SntpSetingsConfigurationUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need a SntpSetingsConfigurationUnit DataContext.
        InitializeComponent();
    }
}
