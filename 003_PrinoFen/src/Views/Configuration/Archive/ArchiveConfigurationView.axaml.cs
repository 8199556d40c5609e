/*
 * Avalonia user control whose constructor only loads its XAML-defined layout.
 */
using Avalonia.Controls;
using PrinoFen.ViewModels.Configuration.Archive;

namespace PrinoFen.Views.Configuration.Archive;

public partial class ArchiveConfigurationView : UserControl
{
    public ArchiveConfigurationView()
    {
        // Builds the child controls from the paired markup before anything uses them.
        InitializeComponent();
    }
}
