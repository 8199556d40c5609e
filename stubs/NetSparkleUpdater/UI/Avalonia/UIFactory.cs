// Stand-in for the NetSparkleUpdater.UI.Avalonia package, which no registry here serves: a plain window that names the new version.
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Threading;
using NetSparkleUpdater.Interfaces;

namespace NetSparkleUpdater.UI.Avalonia;

/// <summary>
/// Shows a small window with the new version and its download link. An empty
/// <paramref name="title"/> or <paramref name="message"/> gives the built-in text; the message may
/// hold "{0}" for the version.
/// </summary>
public class UIFactory(WindowIcon? icon, string title, string message) : IUIFactory
{
    public void ShowUpdateAvailable(AppCastItem item)
    {
        Dispatcher.UIThread.Post(() =>
        {
            var close = new Button { Content = "Close", HorizontalAlignment = HorizontalAlignment.Right };
            var panel = new StackPanel { Margin = new(16), Spacing = 8 };
            panel.Children.Add(new TextBlock
            {
                Text = string.Format(string.IsNullOrEmpty(message) ? "Version {0} is available." : message, item.Version)
            });
            if (item.DownloadLink is not null)
                panel.Children.Add(new SelectableTextBlock { Text = item.DownloadLink });
            panel.Children.Add(close);

            var window = new Window
            {
                Title = string.IsNullOrEmpty(title) ? "Update available" : title,
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                MinWidth = 320,
                CanResize = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            if (icon is not null)
                window.Icon = icon;
            close.Click += (_, _) => window.Close();
            window.Show();
        });
    }
}
