/*
 * Avalonia user control code-behind whose constructor just loads the control's XAML layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Indication;

public partial class OtherLCDSettingsView : UserControl
{
    public OtherLCDSettingsView()
    {
        InitializeComponent();
    }
}
