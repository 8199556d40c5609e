using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml.Templates;

namespace PrinoFen.Views.MainMenu;

/// <summary>
/// Main menu control
/// </summary>
public partial class MainMenuControl : UserControl
{
    /// <summary>
    /// Creates new instance of <see cref="MainMenuControl"/>
    /// </summary>
    public MainMenuControl()
    {
        // Loads the markup, whose compiled bindings expect a MainMenuViewModel as DataContext.
        InitializeComponent();
    }
}
