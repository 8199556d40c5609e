/*
 * Code-behind for an Avalonia user control whose layout lives in its XAML.
 */
using Avalonia.Controls;
using LiveChartsCore;
using LiveChartsCore.SkiaSharpView;
using LiveChartsCore.SkiaSharpView.Avalonia;

namespace PrinoFen.Views.NetworkParameters;

public partial class NetworkStateChartControl : UserControl
{
    public NetworkStateChartControl()
    {
        // Builds the XAML-defined children, which don't exist before this call.
        InitializeComponent();
    }
}
