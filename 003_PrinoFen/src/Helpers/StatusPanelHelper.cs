/*
 * Logs each status text at Information level, then broadcasts it as a StatusMessage through the
 * default strong-reference messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Managers.Logger;
using Microsoft.Extensions.Logging;

namespace PrinoFen.Helpers;

public static class StatusPanelHelper
{
    private static ILogger _logger = new PrinoFenLoggerProvider().CreateLogger("");
    public static void Send(string message)
    {
        _logger.LogInformation(message);
        StrongReferenceMessenger.Default.Send(new StatusMessage(message));
    }
}
