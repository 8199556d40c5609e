/*
 * Code-behind for an Avalonia user control; its constructor only builds the layout defined in
 * markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Shared
{
    public partial class ObservableMeterValueBaudRaterControl : UserControl
    {
        public ObservableMeterValueBaudRaterControl()
        {
            InitializeComponent();
        }
    }
}
