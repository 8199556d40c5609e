/*
 * Avalonia user control whose constructor only loads its paired AXAML layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Quality;

public partial class HarmonicsView : UserControl
{
    public HarmonicsView()
    {
        InitializeComponent();
    }
}
