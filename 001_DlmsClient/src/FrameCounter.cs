/*
 * Tracks HDLC I-frame sequence numbers: SendCounter wraps modulo 8, and RecieveCounter holds the
 * next send number expected from the meter.
 */
namespace Dlms.Client;

public class FrameCounter
{
    private byte _sendCounter;

    public byte RecieveCounter { get; private set; }

    public byte SendCounter
    {
        get => _sendCounter;
        // Wraps on assignment, so incrementing 7 gives 0.
        private set => _sendCounter = (byte)(value % 8);
    }

    public FrameCounter()
    {
        ResetCounters();
    }

    public void ResetCounters()
    {
        RecieveCounter = 0;
        SendCounter = 0;
    }

    public void IncreaseSend()
    {
        // Until an I-frame has been accepted, RecieveCounter is 0 and the send counter stays put.
        if (RecieveCounter == 0)
            return;

        SendCounter++;
    }

    public bool CheckAndUpdateIFrameCounter(byte? recieveValue, byte? sendValue)
    {
        if (recieveValue == null || sendValue == null)
            return false;

        // Example: RecieveCounter 8 gives 0, so a frame with send value 0 is accepted and
        // RecieveCounter becomes 1.
        var init = RecieveCounter % 8;

        if (init == sendValue)
        {
            RecieveCounter = (byte)(sendValue.Value + 1);
            return true;
        }

        return false;
    }
}
