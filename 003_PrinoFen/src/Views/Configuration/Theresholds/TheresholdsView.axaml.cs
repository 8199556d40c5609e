/*
 * Avalonia user control whose constructor loads its layout from the matching markup file.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Theresholds;
public partial class TheresholdsView : UserControl
{
    public TheresholdsView()
    {
        InitializeComponent();
    }
}
