/*
 * Handles a three-byte header that can start a message. The parsing constructor reads the
 * destination, the source and a third byte. Build writes the two addresses back with a zero third
 * byte. ContainsLLC checks whether a byte list begins with one of two known patterns, and
 * Direction is derived from the source byte alone.
 */
using Dlms.Client.Extensions;

namespace Dlms.Client.LLC;

public class LlcMessage
{
    /// <summary>
    /// Only these two three-byte patterns are recognised; they differ only in which of 230 and 231
    /// comes first, and both end in zero.
    /// </summary>
    private static List<byte[]> AllValues = new List<byte[]>
    {
        new byte[3] { 230, 231, 0 },
        new byte[3] { 231, 230, 0 }
    };

    public byte DestinationAddress { get; private set; }

    public byte SourceAddress { get; private set; }

    public LlcDirection? Direction
    {
        get
        {
            switch (SourceAddress)
            {
                case 230:
                    return LlcDirection.Request;
                case 231:
                    return LlcDirection.Response;
                default:
                    return null;
            }
        }
    }

    public LlcMessage()
    {
        SourceAddress = 230;
        DestinationAddress = 230;
    }

    public LlcMessage(IList<byte> data)
    {
        DestinationAddress = data.Pop();
        SourceAddress = data.Pop();
        // The third byte is consumed but not kept; Build always writes zero in its place.
        data.Pop();
    }

    public byte[] Build()
    {
        return new byte[3] { DestinationAddress, SourceAddress, 0 };
    }

    public static bool ContainsLLC(IList<byte> data)
    {
        var arg = data.Take(3);
        foreach (var item in AllValues)
        {
            if (item.SequenceEqual(arg))
            {
                return true;
            }
        }

        return false;
    }
}
