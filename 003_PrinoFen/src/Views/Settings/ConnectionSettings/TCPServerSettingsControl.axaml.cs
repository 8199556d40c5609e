using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class TCPServerSettingsControl : UserControl
{
    public TCPServerSettingsControl()
    {
        // Loads the XAML; its Port field expects a TCPServerSettingsModel DataContext.
        InitializeComponent();
    }
}
