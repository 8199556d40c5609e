/*
 * Avalonia user control whose only behavior is loading its AXAML layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Archives;

public partial class ArchiveControl : UserControl
{
    public ArchiveControl()
    {
        InitializeComponent();
    }
}
