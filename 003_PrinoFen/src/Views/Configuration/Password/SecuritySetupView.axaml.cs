/*
 * Avalonia user control code-behind that only loads its markup-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Password;

public partial class SecuritySetupView : UserControl
{
    public SecuritySetupView()
    {
        // Builds the child controls from the paired markup file.
        InitializeComponent();
    }
}
