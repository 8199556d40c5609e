// Stand-in for the NetSparkleUpdater package, which no registry here serves: what the signature verifier checks.
namespace NetSparkleUpdater.Enums;

public enum SecurityMode
{
    /// <summary>
    /// Only downloaded installers are checked, not the appcast itself.
    /// </summary>
    OnlyVerifySoftwareDownloads,
}
