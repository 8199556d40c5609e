/*
 * Avalonia user control code-behind whose constructor only loads the layout declared in markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Shared
{
    public partial class ObservableMeterValueStringControl : UserControl
    {
        public ObservableMeterValueStringControl()
        {
            InitializeComponent();
        }
    }
}
