using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.UpdateMeter;

/// <summary>
/// Online update view.
/// </summary>
public partial class OnlineUpdateView : UserControl
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public OnlineUpdateView()
    {
        // Loads the XAML, which holds only an empty panel and uses no bindings.
        InitializeComponent();
    }
}
