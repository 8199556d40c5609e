/*
 * Avalonia user control whose visual content is defined in its paired XAML markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Indication
{
    public partial class IndicationPageView : UserControl
    {
        public IndicationPageView()
        {
            // Loads the XAML-declared content; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
