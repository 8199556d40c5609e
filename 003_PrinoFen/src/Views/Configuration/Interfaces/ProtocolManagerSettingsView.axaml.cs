/*
 * Code-behind for an Avalonia user control whose content comes from its markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Media;
using PrinoFen.Assets;

namespace PrinoFen.Views.Configuration.Interfaces;

public partial class ProtocolManagerSettingsView : UserControl
{
    public ProtocolManagerSettingsView()
    {

        // Loads the markup; named child controls are usable only after this call.
        InitializeComponent();
    }
}
