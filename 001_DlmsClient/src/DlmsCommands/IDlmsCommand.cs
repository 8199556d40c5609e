namespace Dlms.Client.DlmsCommands;

/// <summary>
/// A command the client sends to the meter.
/// </summary>
public interface IDlmsCommand
{
    /// <summary>
    /// Payload of the frame that carries the command (may be empty).
    /// </summary>
    List<byte> GetFrame();

    string GetDescription();
}
