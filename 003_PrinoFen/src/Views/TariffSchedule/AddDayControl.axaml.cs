using Avalonia.Controls;

namespace PrinoFen.Views.TariffSchedule;

public partial class AddDayControl : UserControl
{
    public AddDayControl()
    {
        InitializeComponent();
    }
}
