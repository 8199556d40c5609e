using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using PrinoFen.ModelViews;
using PrinoFen.ModelViews.TariffSchedule;
using PrinoFen.Plugin.Actaris.ModelViews.General;

namespace PrinoFen.Views.TariffSchedule;

public partial class SpecialDayControl : UserControl
{
    public SpecialDayControl()
    {
        // Loads the markup; its bindings expect a SpecialDaysModelView DataContext.
        InitializeComponent();
    }
}
