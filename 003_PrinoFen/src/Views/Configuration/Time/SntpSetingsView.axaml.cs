/*
 * Avalonia user control code-behind that only loads its markup-defined layout on construction.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Time
{
    public partial class SntpSetingsView : UserControl
    {
        public SntpSetingsView()
        {
            // Builds the child controls declared in the paired AXAML markup.
            InitializeComponent();
        }
    }
}
