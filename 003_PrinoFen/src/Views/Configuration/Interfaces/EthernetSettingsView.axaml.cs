/*
 * Avalonia user control whose constructor only builds its XAML-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Interfaces
{
	public partial class EthernetSettingsView : UserControl
	{
		public EthernetSettingsView()
		{
			// Builds the markup-defined children, so run it before touching them.
			InitializeComponent();
		}
	}
}
