/*
 * Avalonia user control whose code-behind does nothing beyond loading its markup layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Indication
{
    public partial class IndicationSettingsView : UserControl
    {
        public IndicationSettingsView()
        {
            InitializeComponent();
        }
    }
}
