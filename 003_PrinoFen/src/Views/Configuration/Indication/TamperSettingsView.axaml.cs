/*
 * Code-behind for a user control whose constructor only loads its Avalonia markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.ViewModels.Configuration.Indication;


namespace PrinoFen.Views.Configuration.Indication;

public partial class TamperSettingsView : UserControl
{
    public TamperSettingsView()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Builds this instance's control tree from its matching markup.
    /// </summary>
    private void InitializeComponent(){
        AvaloniaXamlLoader.Load(this);
    }
}
