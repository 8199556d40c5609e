/*
 * Avalonia user control whose constructor loads its markup-defined layout through
 * InitializeComponent.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Interfaces;

public partial class InterfacesView : UserControl
{ 
    public InterfacesView()
    {
        InitializeComponent();
    }
}
