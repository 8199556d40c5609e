/*
 * Code-behind for an Avalonia user control that only loads its XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Interfaces;

public partial class GsmSettingsView : UserControl
{
    public GsmSettingsView()
    {
        InitializeComponent();
    }
}
