/*
 * Avalonia user control whose constructor loads the layout declared in its markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.GroupOperations;

public partial class WritingGroupOperationsView : UserControl
{
    public WritingGroupOperationsView()
    {
        this.InitializeComponent();
    }
}
