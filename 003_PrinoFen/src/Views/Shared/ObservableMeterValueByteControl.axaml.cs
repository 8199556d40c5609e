/*
 * Avalonia user control code-behind; the constructor only loads its XAML layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueByteControl : UserControl
{
    public ObservableMeterValueByteControl()
    {
        InitializeComponent();
    }
}
