namespace Dlms.Client.DlmsCommands.Get;

/// <summary>
/// A set request APDU (normal or one block of a long value).
/// </summary>
public interface ISetRequest
{
    List<byte> GetData();

    string GetDescription();
}
