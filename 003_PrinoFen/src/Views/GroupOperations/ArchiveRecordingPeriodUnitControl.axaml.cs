using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class ArchiveRecordingPeriodUnitControl : UserControl
{
    public ArchiveRecordingPeriodUnitControl()
    {
        // Loads the markup, whose bindings expect an ArchiveRecordingPeriodUnit as
        // DataContext.
        this.InitializeComponent();
    }
}
