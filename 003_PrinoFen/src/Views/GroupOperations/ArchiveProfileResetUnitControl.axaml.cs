/*
 * Avalonia user control with no logic of its own beyond building its markup-defined content.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations
{
	public partial class ArchiveProfileResetUnitControl : UserControl
	{
		public ArchiveProfileResetUnitControl()
		{
			InitializeComponent();
		}
	}
}
