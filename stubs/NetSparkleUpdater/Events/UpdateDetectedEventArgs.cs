// Stand-in for the NetSparkleUpdater package, which no registry here serves: the newer feed item and what to do with it.
using NetSparkleUpdater.Enums;

namespace NetSparkleUpdater.Events;

public class UpdateDetectedEventArgs(AppCastItem latestVersion) : EventArgs
{
    public AppCastItem LatestVersion { get; } = latestVersion;

    /// <summary>
    /// Set by the handlers; the window is shown only for <see cref="NextUpdateAction.ShowStandardUserInterface"/>.
    /// </summary>
    public NextUpdateAction NextAction { get; set; } = NextUpdateAction.ShowStandardUserInterface;
}
