/*
 * Code-behind whose constructor only builds this user control's layout from its paired XAML
 * markup.
 */
using Avalonia.Controls;
using PrinoFen.Assets;



namespace PrinoFen.Views.TariffSchedule;

public partial class WeekControl : UserControl
{
    public WeekControl()
    {
        InitializeComponent();
    }
}
