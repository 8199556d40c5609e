using Avalonia.Controls;

namespace PrinoFen.Views.TariffSchedule;

public partial class AddWeekControl : UserControl
{
    public AddWeekControl()
    {
        InitializeComponent();
    }
}
