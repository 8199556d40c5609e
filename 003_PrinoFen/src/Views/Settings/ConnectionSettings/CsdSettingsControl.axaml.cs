using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class CsdSettingsControl : UserControl
{
    public CsdSettingsControl()
    {
        InitializeComponent();
    }
}
