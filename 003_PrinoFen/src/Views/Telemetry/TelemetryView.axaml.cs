using Avalonia.Controls;

namespace PrinoFen.Views.Telemetry;

public partial class TelemetryView : UserControl
{
    public TelemetryView()
    {
        InitializeComponent();
    }
}
