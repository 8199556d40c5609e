using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.UpdateMeter;

/// <summary>
/// Offline update view.
/// </summary>
public partial class OfflineUpdateView : UserControl
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public OfflineUpdateView()
    {
        // Loads the XAML; its button binds at runtime to an OpenFile command on the DataContext.
        InitializeComponent();
    }
}
