/*
 * Code-behind for an Avalonia user control that only loads its XAML-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.ImpulseSettings;

public partial class ImpulseView : UserControl
{
    public ImpulseView()
    {
        // Builds the controls declared in the paired XAML; without this call the view stays empty.
        InitializeComponent();
    }
}
