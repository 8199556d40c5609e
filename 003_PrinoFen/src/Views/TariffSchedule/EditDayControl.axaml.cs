/*
 * Code-behind for an Avalonia user control whose layout comes from markup.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.TariffSchedule;

public partial class EditDayControl : UserControl
{
    public EditDayControl()
    {
        // Builds the markup-defined children, which are unavailable before this call.
        InitializeComponent();
    }
}
