/*
 * Avalonia user control view whose constructor loads its XAML-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Archive
{
    public partial class ArchiveRecordingPeriodView : UserControl
    {
        public ArchiveRecordingPeriodView()
        {
            InitializeComponent();
        }
    }
}
