/*
 * Avalonia user control whose constructor builds its content from the paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Settings.ConnectionSettings
{
	// ReSharper disable once ClassNeverInstantiated.Global
	public partial class ServerAddressView : UserControl
	{
		public ServerAddressView()
		{
			// Loads the markup; without this call the control stays empty.
			InitializeComponent();
		}
	}
}
