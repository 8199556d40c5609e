/*
 * Avalonia user control with no logic of its own; its layout comes from XAML.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Time
{
    public partial class OtherClockSetingsView : UserControl
    {
        public OtherClockSetingsView()
        {
            // Loads the XAML; named child controls are only reachable after this call.
            InitializeComponent();
        }
    }
}
