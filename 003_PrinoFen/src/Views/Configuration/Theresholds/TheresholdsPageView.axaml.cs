using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Theresholds;

public partial class TheresholdsPageView : UserControl
{
    public TheresholdsPageView()
    {
        InitializeComponent();
    }
}
