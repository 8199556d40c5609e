/*
 * Avalonia user control whose constructor only loads its layout from the paired markup.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Resistance;

public partial class ResistanceView : UserControl
{
    public ResistanceView()
    {
        // Builds the child controls declared in markup.
        InitializeComponent();
    }
}
