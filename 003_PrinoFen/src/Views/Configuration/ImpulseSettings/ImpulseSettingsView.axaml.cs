using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.ViewModels.Configuration.ImpulseSettings;

namespace PrinoFen.Views.Configuration.ImpulseSettings;

public partial class ImpulseSettingsView : UserControl
{
    public ImpulseSettingsView()
    {
        InitializeComponent();
    }


    /// <summary>
    /// Loads the markup, whose nested ImpulseView gets the view model's Model as DataContext.
    /// </summary>
    private void InitializeComponent(){
        AvaloniaXamlLoader.Load(this);
    }
}
