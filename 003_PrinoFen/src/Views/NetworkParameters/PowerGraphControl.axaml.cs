/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.NetworkParameters;
public partial class PowerGraphControl : UserControl
{
    public PowerGraphControl()
    {
        InitializeComponent();
    }
}
