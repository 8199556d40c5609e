using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class TransformationCoefficientsConfigurationUnitControl : UserControl
{
    public TransformationCoefficientsConfigurationUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need a TransformationCoefficientsConfigurationUnit DataContext.
        InitializeComponent();
    }
}
