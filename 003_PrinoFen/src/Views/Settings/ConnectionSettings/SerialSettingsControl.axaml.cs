using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class SerialSettingsControl : UserControl
{
    public SerialSettingsControl()
    {
        InitializeComponent();
    }
}
