/*
 * Backs an Avalonia user control that does nothing beyond loading its markup layout when
 * constructed.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Settings.ConnectionSettings
{
    /// <summary>
    /// Interaction logic for ConnectionSettingsView.axaml
    /// </summary>
    public partial class ConnectionSettingsView : UserControl
    {
        public ConnectionSettingsView()
        {
            // Builds the controls declared in the paired markup file; without this call the view
            // stays empty.
            InitializeComponent();
        }
    }
}
