/*
 * Reason a Recieve call returned no frame, or None on success.
 */
namespace Dlms.Client.LinkInterface;

public enum LinkLevelError
{
    None = 0,
    Timeout = 1,
    Canceled = 2
}
