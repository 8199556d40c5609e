/*
 * Avalonia user control with no logic beyond loading its markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.PushSetup
{
	public partial class PushSetupView : UserControl
	{
		public PushSetupView()
		{
			// Builds the child controls declared in the paired XAML.
			InitializeComponent();
		}
	}
}
