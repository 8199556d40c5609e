using Dlms.Client.DlmsCommands;
using Microsoft.Extensions.Logging;

namespace Dlms.Client.Extensions;

/// <summary>
/// Logs the exchange with the meter: the command sent and the raw frames as hex.
/// </summary>
public static class DlmsLoggerExtensions
{
    public static void LogCommand(this ILogger logger, IDlmsCommand command)
    {
        logger.LogDebug("{Command}", command.GetDescription());
    }

    public static void SendLog(this ILogger logger, byte[] data)
    {
        logger.LogTrace("TX: {Frame}", ToHex(data));
    }

    /// <summary>
    /// Nothing is logged when no frame was received.
    /// </summary>
    public static void ReceiveLog(this ILogger logger, IList<byte>? data)
    {
        if (data == null || data.Count == 0)
        {
            return;
        }
        logger.LogTrace("RX: {Frame}", ToHex(data));
    }

    private static string ToHex(IEnumerable<byte> data)
    {
        return string.Join(" ", data.Select(b => b.ToString("X2")));
    }
}
