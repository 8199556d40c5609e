/*
 * Code-behind for a user control whose constructor only loads its markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.CurrentReadings;

public partial class CurrentReadingsView : UserControl
{
    public CurrentReadingsView()
    {
        InitializeComponent();
    }
}
