/*
 * Avalonia user control whose constructor only loads its paired AXAML markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Quality;

public partial class QualityReportControl : UserControl
{
    public QualityReportControl()
    {
        InitializeComponent();
    }
}
