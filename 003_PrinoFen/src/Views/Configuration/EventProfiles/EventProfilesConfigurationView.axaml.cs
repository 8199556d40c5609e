/*
 * Avalonia user control code-behind with no logic of its own.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.EventProfiles;

public partial class EventProfilesConfigurationView : UserControl
{
    public EventProfilesConfigurationView()
    {
        // Builds the control's content from its paired XAML markup.
        InitializeComponent();
    }
}
