using Avalonia.Controls;

namespace PrinoFen.Views.Shared;

public partial class CustomDlmsDatePickerControl : UserControl
{
    public CustomDlmsDatePickerControl()
    {
        // Loads the XAML; compiled bindings expect a CustomDlmsDatePickerModel as DataContext, whose
        // lists offer "-" for a part of the date left open.
        InitializeComponent();
    }
}
