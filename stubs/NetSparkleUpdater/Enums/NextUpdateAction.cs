// Stand-in for the NetSparkleUpdater package, which no registry here serves: what happens after an update is found.
namespace NetSparkleUpdater.Enums;

public enum NextUpdateAction
{
    /// <summary>
    /// The UI factory shows the update window.
    /// </summary>
    ShowStandardUserInterface,

    /// <summary>
    /// Nothing is shown.
    /// </summary>
    ProhibitUpdate,
}
