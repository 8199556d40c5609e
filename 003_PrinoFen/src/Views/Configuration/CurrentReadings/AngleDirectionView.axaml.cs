/*
 * Avalonia user control whose code-behind only loads its XAML-defined layout.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.CurrentReadings
{
    public partial class AngleDirectionView : UserControl
    {
        public AngleDirectionView()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
