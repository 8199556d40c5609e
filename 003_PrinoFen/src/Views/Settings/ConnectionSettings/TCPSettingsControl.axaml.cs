/*
 * Code-behind for an Avalonia user control; it only loads its XAML layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
namespace PrinoFen.Views.Settings.ConnectionSettings
{
    public partial class TCPSettingsControl : UserControl
    {
        public TCPSettingsControl()
        {
            // Loads the paired .axaml markup; without it the control renders empty.
            InitializeComponent();
        }
    }
}
