using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Time;

public partial class TimeConfigurationView : UserControl
{
    public TimeConfigurationView()
    {
        InitializeComponent();
    }
}
