namespace Dlms.Client.DlmsCommands.Snrm;

/// <summary>
/// RR: asks the meter for the next segment. The frame has no information field;
/// the receive counter goes into the control byte.
/// </summary>
public class ReciverReadyCommand : IDlmsCommand
{
    public ReciverReadyCommand(DlmsSession session)
    {
    }

    public string GetDescription()
    {
        return "Reciver ready command";
    }

    public List<byte> GetFrame()
    {
        return new List<byte>();
    }
}
