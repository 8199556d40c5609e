// Stand-in for the NetSparkleUpdater package, which no registry here serves: what SparkleUpdater shows to the user.
namespace NetSparkleUpdater.Interfaces;

public interface IUIFactory
{
    /// <summary>
    /// Tells the user that <paramref name="item"/> can be downloaded. Called from a background thread.
    /// </summary>
    void ShowUpdateAvailable(AppCastItem item);
}
