using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Password
{
    public class PasswordConfigurationView : UserControl
    {
        public PasswordConfigurationView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passing false skips loading the XAML, so no child controls get created.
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
