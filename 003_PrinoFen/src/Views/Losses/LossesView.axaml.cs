/*
 * Avalonia user control whose constructor only loads its paired markup.
 */
using Avalonia;
using Avalonia.Controls;

namespace PrinoFen.Views.Losses;

public partial class LossesView : UserControl
{
    public LossesView()
    {
        InitializeComponent();
    }
}
