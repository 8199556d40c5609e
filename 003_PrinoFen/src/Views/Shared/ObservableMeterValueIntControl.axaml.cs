/*
 * Avalonia user control code-behind; its constructor builds the control from its XAML.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueIntControl : UserControl
{
    public ObservableMeterValueIntControl()
    {
        this.InitializeComponent();
    }
}
