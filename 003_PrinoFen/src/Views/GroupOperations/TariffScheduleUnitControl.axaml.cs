/*
 * Avalonia user control whose visual content is loaded from its paired XAML markup.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;

namespace PrinoFen.Views.GroupOperations;

public partial class TariffScheduleUnitControl : UserControl
{
    public TariffScheduleUnitControl()
    {
        // Without this call, the control's markup-defined children are never created.
        this.InitializeComponent();
    }
}
