namespace Dlms.Client.DlmsCommands;

/// <summary>
/// Anything the data link layer returns for a received frame.
/// </summary>
public interface IDlmsResponse
{
}
