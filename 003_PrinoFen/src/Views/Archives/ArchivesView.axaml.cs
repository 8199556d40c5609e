/*
 * Avalonia user control whose constructor only loads its markup layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Archives
{
    public partial class ArchivesView : UserControl
    {
        public ArchivesView()
        {
            // Builds the controls declared in the paired markup.
            InitializeComponent();
        }
    }
}
