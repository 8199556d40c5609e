using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class OptoPortSettingsControl : UserControl
{
    public OptoPortSettingsControl()
    {
        InitializeComponent();
    }
}
