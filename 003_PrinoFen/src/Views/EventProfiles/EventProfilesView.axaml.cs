/*
 * Avalonia user control whose constructor only loads its paired XAML layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.EventProfiles;

public partial class EventProfilesView : UserControl
{
    public EventProfilesView()
    {
        InitializeComponent();
    }
}
