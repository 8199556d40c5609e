/*
 * Loads the main window's markup, titles it with the app name and version, and starts an update
 * check that is given the window icon.
 */
using System.Reflection;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.Views;

/// <summary>
/// Interaction logic for MainWindow.axaml
/// </summary>
public partial class MainWindow : Window
{
	private readonly UpdateHelper _updateHelper;

	public MainWindow()
	{
		InitializeComponent();
        // Without an entry assembly or version, the title still ends in a bare "v".
        Title = $"{StringResources.AppTitle} v{Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? string.Empty}";
		_updateHelper = new(Icon);
		_updateHelper.StartFindUpdate();
	}

	private void InitializeComponent()
	{
		AvaloniaXamlLoader.Load(this);
	}
}
