using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class SerialPortSettingsControl : UserControl
{
    public SerialPortSettingsControl()
    {
        InitializeComponent();
    }
}
