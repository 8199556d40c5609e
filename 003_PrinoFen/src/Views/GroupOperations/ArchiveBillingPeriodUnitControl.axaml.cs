/*
 * Avalonia user control code-behind; its constructor just builds the content declared in its
 * markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations
{
	public partial class ArchiveBillingPeriodUnitControl : UserControl
	{
		public ArchiveBillingPeriodUnitControl()
		{
			InitializeComponent();
		}
	}
}
