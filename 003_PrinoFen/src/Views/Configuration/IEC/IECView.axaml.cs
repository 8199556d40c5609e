/*
 * Avalonia user control whose constructor just loads its markup-defined content.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.IEC;

public partial class IECView : UserControl
{
    public IECView()
    {
        // Builds the controls declared in the paired AXAML markup.
        InitializeComponent();
    }
}
