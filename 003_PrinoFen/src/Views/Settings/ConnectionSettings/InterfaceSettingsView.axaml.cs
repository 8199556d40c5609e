using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class InterfaceSettingsView : UserControl
{
    /// <summary>
    /// Needs an InterfaceSettingsViewModel as DataContext; the XAML's compiled bindings assume it.
    /// </summary>
    public InterfaceSettingsView()
    {
        InitializeComponent();
    }
}
