/*
 * Converts an HDLC address between its numeric value and the wire form, where each byte carries
 * seven address bits in bits 1–7 and bit 0 is set only on the last byte. Parsing takes the size
 * from the first byte with bit 0 set and then decodes that many bytes. Building lays the value out
 * from the stored Size.
 */
using System;
using System.Collections.Generic;
using Dlms.Client.Extensions;

namespace Dlms.Client.DataLinkLayer.HdlcProtocol
{
    /// <summary>
    /// HDLC address
    /// </summary>
    public class HdlcAddress
    {
        /// <summary>
        /// Address value
        /// </summary>
        public uint Address { get; private set; }
        /// <summary>
        /// 1, 2 or 4 bytes
        /// </summary>
        public int Size { get; private set; }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="address">Address value</param>
        /// <param name="size">1, 2 or 4 bytes</param>
        public HdlcAddress(uint address, int size)
        {
            // Size is not checked here; a value other than 1, 2 or 4 makes Build throw.
            Address = address;
            Size = size;
        }
        /// <summary>
        /// Parse address from framedata
        /// </summary>
        /// <param name="value">Address frame buffer</param>
        public HdlcAddress(IList<byte> value)
        {
            Size = GetSize(value);
            Address = GetAddress(value, Size);
        }
        private uint GetAddress(IList<byte> value, int size)
        {
            switch (size)
            {
                case 1:
                    {
                        var v = value.Pop();
                        return (byte)((v & 0xFE) >> 1);
                    }
                case 2:
                    {
                        var v = value.PopUInt16();
                        // Masking with 0xFE drops each byte's end bit, so bits 1–7 of v become
                        // address bits 0–6 and bits 9–15 become bits 7–13.
                        return (uint)(((v & 0xFE) >> 1) | ((v & 0xFE00) >> 2));
                    }
                case 4:
                    {
                        var v = value.PopUInt32();
                        return ((v & 0xFE) >> 1) | ((v & 0xFE00) >> 2) | ((v & 0xFE0000) >> 3) | ((v & 0xFE000000) >> 4);
                    }
                default:
                    throw new ArgumentException("Wrong address size");
            }
        }
        private int GetSize(IList<byte> value)
        {
            // Counts bytes up to and including the first with bit 0 set. With no such byte the
            // whole list is counted, and an empty list gives 0; GetAddress rejects any count other
            // than 1, 2 or 4.
            int size = 0;
            foreach (var b in value)
            {
                size++;
                if ((b & 0x01) == 1)
                {
                    break;
                }
            }
            return size;
        }
        /// <summary>
        /// Build frame data from address value
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Wrong address size</exception>
        public byte[] Build()
        {
            switch (Size)
            {
                case 1:
                    // Seven bits fit one byte, so 0x10 becomes 0x21: the value shifted left with
                    // the end bit set.
                    if (Address < 0x80)
                    {
                        return new byte[] { (byte)((Address << 1) | 0x01) };
                    }
                    // A one-byte address of 0x80 or more does not fit seven bits, so it is written
                    // in the two-byte form.
                    return new byte[] { (byte)((Address >> 6) & 0xFE), (byte)((Address << 1 & 0xFF) | 0x01) };
                case 2:
                    // The high byte holds address bits 7–13 and the low byte holds bits 0–6 plus
                    // the end bit, so 0x100 gives 0x04, 0x01.
                    return new byte[] { (byte)((Address >> 6) & 0xFE), (byte)((Address << 1 & 0xFF) | 0x01) };
                case 4:
                    return new byte[] { (byte)((Address >> 20) & 0xFE), (byte)((Address >> 13) & 0xFE), (byte)((Address >> 6) & 0xFE),
                                            (byte)((Address << 1 & 0xFF) | 0x01) };
                default:
                    throw new ArgumentException("Wrong address size");
            }
        }
    }
}
