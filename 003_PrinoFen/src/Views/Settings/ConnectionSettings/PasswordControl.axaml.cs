using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class PasswordControl : UserControl
{
    public PasswordControl()
    {
        InitializeComponent();
    }
}
