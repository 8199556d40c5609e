/*
 * Outcome of checking a modem reply: undecided, success or error.
 */
namespace Dlms.Client.LinkInterface;

public enum AtResult
{
    Pending = 0,
    Success = 1,
    Error = 2
}
