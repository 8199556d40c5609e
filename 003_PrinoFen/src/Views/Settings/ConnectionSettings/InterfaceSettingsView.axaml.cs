using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class InterfaceSettingsView : UserControl
{
    /// <summary>
    /// Needs an InterfaceSettingsModel as DataContext; the XAML's compiled bindings assume it.
    /// </summary>
    public InterfaceSettingsView()
    {
        InitializeComponent();
    }
}
