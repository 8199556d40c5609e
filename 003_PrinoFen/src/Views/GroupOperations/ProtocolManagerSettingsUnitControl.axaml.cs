/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using PrinoFen.ViewModels.GroupOperations;

namespace PrinoFen.Views.GroupOperations;

public partial class ProtocolManagerSettingsUnitControl : UserControl
{
    public ProtocolManagerSettingsUnitControl()
    {
        // Builds the child controls from the paired XAML markup.
        InitializeComponent();
    }
}
