/*
 * Avalonia user control whose content is built from its paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Archive;

public partial class ResetArchiveListView : UserControl
{
    public ResetArchiveListView()
    {
        // Loads that markup; named controls are unavailable until this runs.
        InitializeComponent();
    }
}
