/*
 * Avalonia user control code-behind; its constructor only loads the markup-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Shared
{
    public partial class ObservableMeterValueUIntControl : UserControl
    {
        public ObservableMeterValueUIntControl()
        {
            InitializeComponent();
        }
    }
}
