/*
 * Avalonia user control that just loads its markup-defined layout.
 */
using System.CodeDom.Compiler;
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.DayZones;

public partial class DayZonesView : UserControl
{
    public DayZonesView()
    {
        // Builds the controls declared in the paired markup file.
        InitializeComponent();
    }
}
