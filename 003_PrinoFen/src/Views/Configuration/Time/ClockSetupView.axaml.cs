/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Time;

public partial class ClockSetupView : UserControl
{
    public ClockSetupView()
    {
        InitializeComponent();
    }
}
