/*
 * Avalonia user control whose constructor only loads its markup-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Interfaces
{
    public partial class RsView : UserControl
    {
        public RsView()
        {
            InitializeComponent();
        }
    }
}
