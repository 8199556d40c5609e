/*
 * Avalonia user control code-behind that only loads its markup-defined layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Password
{
    public partial class PasswordConfigurationView : UserControl
    {
        public PasswordConfigurationView()
        {
            // Loads the paired XAML markup; without this call the control shows nothing.
            this.InitializeComponent();
        }
    }
}
