/*
 * Avalonia user control code-behind whose constructor loads the layout defined in XAML.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Password
{
    public partial class KuznKeyChangeView : UserControl
    {
        public KuznKeyChangeView()
        {
            InitializeComponent();
        }
    }
}
