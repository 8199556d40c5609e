// Stand-in for the NetSparkleUpdater package, which no registry here serves: the signature checker SparkleUpdater is given.
using NetSparkleUpdater.Enums;

namespace NetSparkleUpdater.Interfaces;

public interface ISignatureVerifier
{
    SecurityMode SecurityMode { get; }
}
