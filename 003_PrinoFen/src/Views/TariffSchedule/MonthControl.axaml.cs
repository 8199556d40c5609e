/*
 * Avalonia user control code-behind whose constructor just loads the layout defined in its paired
 * markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.MarkupExtensions;
using PrinoFen.ViewModels.TariffSchedule;

namespace PrinoFen.Views.TariffSchedule
{
    public partial class MonthControl : UserControl
    {
        public MonthControl()
        {
            // Builds the controls from the markup, so named elements are unavailable before this
            // call.
            InitializeComponent();
        }
    }
}
