using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class OtherSettingsView : UserControl
{
    public OtherSettingsView()
    {
        InitializeComponent();
    }
}
