/*
 * Code-behind for a user control whose layout is loaded from its markup file.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.SystemData
{
    public partial class SystemDataView : UserControl
    {
        public SystemDataView()
        {
            InitializeComponent();
        }
    }
}
