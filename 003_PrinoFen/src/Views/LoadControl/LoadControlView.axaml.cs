/*
 * Avalonia user control code-behind whose constructor only loads the XAML-defined layout and adds
 * no logic of its own.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using PrinoFen.ViewModels.LoadControl;

namespace PrinoFen.Views.LoadControl;

public partial class LoadControlView : UserControl
{
    public LoadControlView()
    {
        InitializeComponent();
    }
}
