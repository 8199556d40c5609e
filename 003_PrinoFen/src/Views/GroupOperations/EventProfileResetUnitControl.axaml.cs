using Avalonia.Controls;

namespace PrinoFen.Views.GroupOperations;

public partial class EventProfileResetUnitControl : UserControl
{
    public EventProfileResetUnitControl()
    {
        // Builds the row from its AXAML; compiled bindings need an EventProfileResetUnit
        // DataContext.
        InitializeComponent();
    }
}
