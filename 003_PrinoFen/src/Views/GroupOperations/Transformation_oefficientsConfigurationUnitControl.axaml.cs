using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class TransformationСoefficientsConfigurationUnitControl : UserControl
{
    public TransformationСoefficientsConfigurationUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need a TransformationСoefficientsConfigurationUnit DataContext.
        InitializeComponent();
    }
}
