/*
 * Code-behind for an Avalonia user control whose content is defined in its paired AXAML markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings;

public partial class AddressSettingsControl : UserControl
{
    public AddressSettingsControl()
    {
        // Builds the control's children from that markup; named elements are unavailable until
        // this runs.
        InitializeComponent();
    }
}
