using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.CurrentReadings
{
    public class AngleDirectionView : UserControl
    {
        public AngleDirectionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passing false skips loading the XAML, leaving the control empty.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);
        }
    }
}
