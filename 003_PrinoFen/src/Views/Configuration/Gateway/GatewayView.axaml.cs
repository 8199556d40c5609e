/*
 * Code-behind for an Avalonia user control whose constructor calls InitializeComponent to load its
 * markup-defined content.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace PrinoFen.Views.Configuration.Gateway;

public partial class GatewayView : UserControl
{
    public GatewayView()
    {
        InitializeComponent();
    }
}
