/*
 * Avalonia user control whose constructor only loads its paired markup layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.TariffSchedule;

public partial class TariffScheduleView : UserControl
{
    public TariffScheduleView()
    {
        InitializeComponent();
    }
}
