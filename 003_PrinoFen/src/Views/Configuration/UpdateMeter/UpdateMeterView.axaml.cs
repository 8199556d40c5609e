/*
 * Avalonia user control whose constructor only loads its XAML-defined layout via
 * InitializeComponent.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.UpdateMeter;

public partial class UpdateMeterView : UserControl
{
    public UpdateMeterView()
    {
        InitializeComponent();
    }
}
