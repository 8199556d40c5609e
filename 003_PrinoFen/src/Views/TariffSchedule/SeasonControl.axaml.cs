/*
 * Code-behind for an Avalonia user control whose constructor only loads its XAML layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Interactivity;

namespace PrinoFen.Views.TariffSchedule;
public partial class SeasonControl : UserControl
{
    public SeasonControl()
    {
        // Builds the child controls from the paired XAML markup.
        InitializeComponent();
    }
}
