/*
 * Avalonia user control whose code-behind only loads its markup-defined layout.
 */
using Avalonia.Controls;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.ViewModels;
using PrinoFen.ViewModels.LoadControl;

namespace PrinoFen.Views.LoadControl;

public partial class DisconnectObjectControl : UserControl
{
    public DisconnectObjectControl()
    {
        // Builds the visual tree from the paired .axaml markup.
        InitializeComponent();
    }
}
