using System.Reflection;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.About;

/// <summary>
/// About page: shows the running version, taken the same way as the main window title.
/// </summary>
public class AboutViewModel : PageModelBase
{
    public string Version { get; } =
        $"{StringResources.AboutCurrentVersion} {Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? string.Empty}";
}
