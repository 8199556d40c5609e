/*
 * Hosts the group operations layout, which the constructor loads from XAML.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.GroupOperations;

public partial class GroupOperationsView : UserControl
{
    public GroupOperationsView()
    {
        this.InitializeComponent();
    }
}
