using System;
using System.Collections.Generic;
using Dlms.Client.Extensions;

namespace Dlms.Client.DataLinkLayer.HdlcProtocol
{
    /// <summary>
    /// HDLC frame format in type 3 of frame.
    /// Contains information about frame type, and frame length
    /// </summary>
    public class HdlcFormat
    {
        /// <summary>
        /// Current frame type. Can be different when varying frames
        /// </summary>
        public byte FrameType { get; private set; }
        /// <summary>
        /// Is more data expected
        /// </summary>
        public bool IsMoreData { get; private set; }
        /// <summary>
        /// Frame data length
        /// </summary>
        public int FrameLength { get; private set; }
        /// <summary>
        /// Type 3 format (A00x)
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Type 3 means the upper nibble of the first format byte is 0xA. The other three
                // bits of that nibble must be clear.
                return FrameType == 0b1010_0000;
            }
        }

        /// <summary>
        /// Constructor for HdlcFormat
        /// </summary>
        /// <param name="length">Length of frame</param>
        public HdlcFormat(int length)
        {
            FrameType = 0b1010_0000;
            IsMoreData = false;
            // A built frame is never segmented. The length counts every byte between the flags.
            FrameLength = length;
        }
        /// <summary>
        /// Constructor for input frame
        /// </summary>
        /// <param name="value"></param>
        public HdlcFormat(IList<byte> value)
        {
            byte formatByte = value.Pop();
            byte fsLsByte = value.Pop();

            FrameType = (byte)(formatByte & 0b1111_0000);
            // Bit 3 is the segmentation flag.
            IsMoreData = (formatByte & 0b0000_1000) != 0;
            if((formatByte & 0b0000_0111) != 0)
            {
                // The low 3 bits are the top of an 11-bit length. For example, 0xA1 0x05 gives
                // 0x105 = 261, and 0xA8 0x81 gives 129 with more data to follow.
                FrameLength = (formatByte & 0b0000_0111) << 8;
            }
            FrameLength += fsLsByte;
        }
        /// <summary>
        /// Build frame bytes
        /// </summary>
        /// <returns></returns>
        public byte[] Build()
        {
            // FrameLength must stay below 2048. Higher bits would overflow into the segmentation
            // flag and the frame type.
            byte formatByte = (byte)(FrameType |
                ((IsMoreData) ? 0b1000 : 0) |
                (FrameLength >> 8));
            byte fsLsByte = (byte)(FrameLength & 0xFF);
            return new byte[] { formatByte, fsLsByte };
        }
    }
}
