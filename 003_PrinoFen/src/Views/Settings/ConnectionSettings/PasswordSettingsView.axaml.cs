/*
 * Avalonia user control whose constructor does nothing but build its XAML-declared content.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Settings.ConnectionSettings
{
    public partial class PasswordSettingsView : UserControl
    {
        public PasswordSettingsView()
        {
            this.InitializeComponent();
        }
    }
}
