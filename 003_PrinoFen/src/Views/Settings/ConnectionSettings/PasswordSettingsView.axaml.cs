using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Settings.ConnectionSettings
{
    public class PasswordSettingsView : UserControl
    {
        public PasswordSettingsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passing false skips loading the markup, leaving the control without content.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
        }
    }
}
