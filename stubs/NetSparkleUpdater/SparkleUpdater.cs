// Stand-in for the NetSparkleUpdater package, which no registry here serves: reads the appcast and reports a newer version.
using System.Reflection;
using System.Xml.Linq;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.Events;
using NetSparkleUpdater.Interfaces;

namespace NetSparkleUpdater;

/// <summary>
/// Fetches the appcast (an RSS feed whose items carry an enclosure with a url and a version) from
/// its URL, takes the item with the highest version and, when that version is newer than the
/// running program's, raises <see cref="UpdateDetectedAsync"/>. Unless a handler prohibits it, the
/// <see cref="UIFactory"/> then shows the update. A feed that cannot be fetched or read is ignored.
/// </summary>
public class SparkleUpdater
{
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(30) };
    private static readonly TimeSpan CheckInterval = TimeSpan.FromHours(24);

    private readonly string _appcastUrl;
    private readonly object _sync = new();
    private Task? _check;
    private DateTime? _lastCheck;

    /// <summary>
    /// The verifier is not used: nothing is downloaded beyond the appcast, which
    /// <see cref="SecurityMode.OnlyVerifySoftwareDownloads"/> leaves unchecked.
    /// </summary>
    public SparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier)
    {
        _appcastUrl = appcastUrl;
    }

    public IUIFactory? UIFactory { get; set; }

    /// <summary>
    /// Raised when the feed offers a newer version; the handlers are awaited one after another.
    /// </summary>
    public event UpdateDetectedAsyncEventHandler? UpdateDetectedAsync;

    /// <summary>
    /// Checks in the background every 24 hours. The first check runs at once when
    /// <paramref name="doInitialCheck"/> is set and either <paramref name="forceInitialCheck"/> is set
    /// or no check ran in the last 24 hours.
    /// </summary>
    public void StartLoop(bool doInitialCheck, bool forceInitialCheck)
    {
        _ = Task.Run(async () =>
        {
            if (doInitialCheck && (forceInitialCheck || _lastCheck is null || DateTime.UtcNow - _lastCheck >= CheckInterval))
                await CheckForUpdatesQuietly();

            while (true)
            {
                await Task.Delay(CheckInterval);
                await CheckForUpdatesQuietly();
            }
        });
    }

    /// <summary>
    /// Checks once; a check already running is joined rather than started again.
    /// </summary>
    public Task CheckForUpdatesQuietly()
    {
        lock (_sync)
        {
            if (_check is null || _check.IsCompleted)
                _check = Task.Run(CheckAsync);
            return _check;
        }
    }

    private async Task CheckAsync()
    {
        _lastCheck = DateTime.UtcNow;
        try
        {
            var feed = await Http.GetStringAsync(_appcastUrl);
            var latest = FindLatest(XDocument.Parse(feed));
            if (latest is null)
                return;

            var current = Assembly.GetEntryAssembly()?.GetName().Version;
            if (current is not null && Version.Parse(latest.Version) <= current)
                return;

            var args = new UpdateDetectedEventArgs(latest);
            if (UpdateDetectedAsync is { } handlers)
            {
                foreach (UpdateDetectedAsyncEventHandler handler in handlers.GetInvocationList())
                    await handler(this, args);
            }

            if (args.NextAction == NextUpdateAction.ShowStandardUserInterface)
                UIFactory?.ShowUpdateAvailable(latest);
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException or System.Xml.XmlException)
        {
            // No feed, no update: the next check tries again.
        }
    }

    /// <summary>
    /// The item with the highest version. The version is the enclosure's "version" attribute (any
    /// namespace prefix, e.g. sparkle:version) or else a "version" element of the item; items
    /// without a version that parses are skipped.
    /// </summary>
    private static AppCastItem? FindLatest(XDocument feed)
    {
        AppCastItem? latest = null;
        Version? latestVersion = null;

        foreach (var item in feed.Descendants().Where(x => x.Name.LocalName == "item"))
        {
            var enclosure = item.Elements().FirstOrDefault(x => x.Name.LocalName == "enclosure");
            var versionText = enclosure?.Attributes().FirstOrDefault(x => x.Name.LocalName == "version")?.Value
                ?? item.Elements().FirstOrDefault(x => x.Name.LocalName == "version")?.Value;

            if (!Version.TryParse(versionText?.Trim(), out var version))
                continue;
            if (latestVersion is not null && version <= latestVersion)
                continue;

            latestVersion = version;
            latest = new AppCastItem
            {
                Version = versionText!.Trim(),
                DownloadLink = enclosure?.Attribute("url")?.Value,
            };
        }

        return latest;
    }
}
