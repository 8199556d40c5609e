/*
 * Avalonia user control code-behind whose constructor only loads the paired XAML layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class ObservableMeterValueEthernetModeControl : UserControl
{
    public ObservableMeterValueEthernetModeControl()
    {
        InitializeComponent();
    }

}
