// Stand-in for the NetSparkleUpdater package, which no registry here serves: the awaited handler of SparkleUpdater.UpdateDetectedAsync.
namespace NetSparkleUpdater.Events;

public delegate Task UpdateDetectedAsyncEventHandler(object sender, UpdateDetectedEventArgs e);
