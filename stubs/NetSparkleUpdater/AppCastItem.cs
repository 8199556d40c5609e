// Stand-in for the NetSparkleUpdater package, which no registry here serves: one item of the appcast feed.
namespace NetSparkleUpdater;

public class AppCastItem
{
    /// <summary>
    /// The version the feed gives for this item, as written there.
    /// </summary>
    public string Version { get; set; } = string.Empty;

    /// <summary>
    /// The enclosure URL, or null when the item has none.
    /// </summary>
    public string? DownloadLink { get; set; }
}
