/*
 * Avalonia user control code-behind; constructing it only loads its paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.TariffSchedule;

public partial class SpecialDayControl : UserControl
{
    public SpecialDayControl()
    {
        // Must run first, or the named child controls stay unset.
        InitializeComponent();
    }
}
