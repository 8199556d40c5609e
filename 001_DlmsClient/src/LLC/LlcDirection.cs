namespace Dlms.Client.LLC;

/// <summary>
/// Direction told by the LLC source address: 0xE6 for a request, 0xE7 for a response.
/// </summary>
public enum LlcDirection
{
    Request,
    Response,
}
