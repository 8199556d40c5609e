/*
 * Avalonia user control whose code-behind only loads its markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.EventProfiles;

public partial class ResetEventProfilesListView : UserControl
{
    public ResetEventProfilesListView()
    {
        // Without this call the control would show no content.
        InitializeComponent();
    }
}
