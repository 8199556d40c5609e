using Avalonia.Controls;

namespace PrinoFen.Views.TariffSchedule;

public partial class CalendarControl : UserControl
{
    public CalendarControl()
    {
        InitializeComponent();
    }
}
