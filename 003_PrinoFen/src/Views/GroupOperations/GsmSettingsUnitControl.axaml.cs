using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.GroupOperations;

public partial class GsmSettingsUnitControl : UserControl
{
    public GsmSettingsUnitControl()
    {
        // Builds the row from XAML; compiled bindings expect a GsmSettingsUnit
        // DataContext.
        InitializeComponent();
    }
}
