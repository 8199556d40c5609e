/*
 * Parses unsolicited data notifications and general block transfer messages from the peer.
 * BlockControl splits one control byte into a window size and two flags. GBTCommand reads that
 * byte and two 16-bit block numbers and keeps the rest as raw bytes. DataNotificationCommand reads
 * a timestamp and one data object.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using Dlms.Client.Types.Date;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.DataNotification
{
    public class BlockControl
    {        
        public int Window { get; }
        public bool IsLastBlock { get; }
        public bool IsStreaming { get; }


        public BlockControl(byte value)
        {            
            // The low six bits give the window, bit 6 the streaming flag and bit 7 the last-block
            // flag; 0xC3 gives window 3 with streaming and last block both set.
            Window = (byte)(value & 63);
            IsStreaming = (value & 64) != 0;
            IsLastBlock = (value & 128) != 0;
        }
    }

    public class DataNotificationCommand : IDlmsResponse
    {
        //Long invoke-id
        //Date-time
        //Notification-body
        public DlmsDateTime Timestamp { get; }
        public ApduObject Data { get; }

        public DataNotificationCommand(IList<byte> data, DlmsSession session)
        {
            // The invoke id is read and discarded.
            data.PopUInt32();
            // The inner Pop reads a length byte, and the outer Pop takes that many bytes for the
            // timestamp.
            Timestamp = new DlmsDateTime(data.Pop(data.Pop()));
            Data = new ApduObject(data);          
        }
    }

    public class GBTCommand : IDlmsResponse
    {
        public BlockControl BlockControl { get; }
        public ushort BlockNumber { get; }
        public ushort BlockNumberACK { get; }
        public int Count { get; }
        public byte[] Data { get; }

        public GBTCommand(IList<byte> data, DlmsSession session)
        {
            BlockControl = new BlockControl(data.Pop());
            BlockNumber = data.PopUInt16();
            BlockNumberACK = data.PopUInt16();
            Count = data.GetObjectCount();

            Data = data.ToArray();
        }
    }
}
