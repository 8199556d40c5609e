/*
 * Avalonia user control code-behind that only loads its XAML layout when constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.LoadControl;

public partial class LoadControlOtherSettingsView : UserControl
{
    public LoadControlOtherSettingsView()
    {
        InitializeComponent();
    }
}
