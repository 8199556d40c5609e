/*
 * Returns one shared Trace-level logger for every category name. Dispose does nothing.
 */
using Microsoft.Extensions.Logging;

namespace PrinoFen.Managers.Logger;

public class PrinoFenLoggerProvider : ILoggerProvider
{
    private static readonly PrinoFenLogger _logger = new (LogLevel.Trace);
    public ILogger CreateLogger(string categoryName) => _logger;

    public void Dispose()
    {
    }
}
