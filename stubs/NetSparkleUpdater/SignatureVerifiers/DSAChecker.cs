// Stand-in for the NetSparkleUpdater package, which no registry here serves: holds the security mode and the DSA key names.
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.Interfaces;

namespace NetSparkleUpdater.SignatureVerifiers;

/// <summary>
/// With <see cref="SecurityMode.OnlyVerifySoftwareDownloads"/> the appcast is not checked. This
/// stand-in downloads no installer (the window only shows the link), so the key
/// (<paramref name="publicKey"/> or the file <paramref name="publicKeyFile"/>) is never read.
/// </summary>
public class DSAChecker : ISignatureVerifier
{
    public DSAChecker(SecurityMode mode, string? publicKey, string? publicKeyFile)
    {
        SecurityMode = mode;
    }

    public SecurityMode SecurityMode { get; }
}
