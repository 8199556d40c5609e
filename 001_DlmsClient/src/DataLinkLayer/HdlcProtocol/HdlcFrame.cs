using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dlms.Client.Extensions;
using Dlms.Client.LLC;

namespace Dlms.Client.DataLinkLayer.HdlcProtocol
{
    /// <summary>
    /// HDLC frame header
    /// </summary>
    public class HdlcFrameHeader
    {
        /// <summary>
        /// Frame format
        /// </summary>
        public HdlcFormat Format { get; private set; }
        /// <summary>
        /// Destination address
        /// </summary>
        public HdlcAddress DestinationAddress { get; private set; }
        /// <summary>
        /// Source address
        /// </summary>
        public HdlcAddress SourceAddress { get; private set; }
        /// <summary>
        /// Control byte
        /// </summary>
        public HdlcControl Control { get; private set; }
        /// <summary>
        /// Frame crc
        /// </summary>
        public ushort HeaderCrc { get; private set; }
        /// <summary>
        /// Calculated crc. Should be equal to HeaderCrc
        /// </summary>
        public ushort CalculatedCrc { get; private set; }
        /// <summary>
        /// Complete Crc check
        /// </summary>
        public bool IsCrcValid
        {
            get
            {
                return HeaderCrc == CalculatedCrc;
            }
        }
        /// <summary>
        /// Constructor for snrm request
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        /// <param name="frameLength"></param>
        public HdlcFrameHeader(DlmsSession session, Dlms.Client.DlmsCommands.Snrm.SnrmCommand command, int frameLength)
        {
            DestinationAddress = session.TargetAddress;
            SourceAddress = session.SourceAddress;
            Control = new HdlcControl(command);
            // The frame length given by the caller covers only the bytes after the header. The
            // header's own size is added here.
            Format = new HdlcFormat(frameLength + HeaderLength);

            // The header checksum covers the format, address and control bytes. It must be
            // computed after all of them are set.
            RecalculateCrc();
            HeaderCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for disc request
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        /// <param name="frameLength"></param>
        public HdlcFrameHeader(DlmsSession session, Dlms.Client.DlmsCommands.Disc.DiscCommand command, int frameLength)
        {
            DestinationAddress = session.TargetAddress;
            SourceAddress = session.SourceAddress;
            Control = new HdlcControl(command);
            Format = new HdlcFormat(frameLength + HeaderLength);

            RecalculateCrc();
            HeaderCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for recieve repeate cframe
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        /// <param name="frameLength"></param>
        public HdlcFrameHeader(DlmsSession session, Dlms.Client.DlmsCommands.Snrm.ReciverReadyCommand command, int frameLength)
        {
            DestinationAddress = session.TargetAddress;
            SourceAddress = session.SourceAddress;
            // RR takes its N(R) from the session when the header is built, so build it after the
            // last received frame has been counted.
            Control = new HdlcControl(command, session);
            Format = new HdlcFormat(frameLength + HeaderLength);

            RecalculateCrc();
            HeaderCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for Aarq command
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        /// <param name="frameLength"></param>
        public HdlcFrameHeader(DlmsSession session, Dlms.Client.DlmsCommands.Aarq.AarqCommand command, int frameLength)
        {
            DestinationAddress = session.TargetAddress;
            SourceAddress = session.SourceAddress;
            Control = new HdlcControl(command, session);
            Format = new HdlcFormat(frameLength + HeaderLength);

            RecalculateCrc();
            HeaderCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for data frame
        /// </summary>
        /// <param name="session"></param>
        /// <param name="frameLength"></param>
        public HdlcFrameHeader(DlmsSession session, int frameLength)
        {
            DestinationAddress = session.TargetAddress;
            SourceAddress = session.SourceAddress;
            Control = new HdlcControl(session);
            Format = new HdlcFormat(frameLength + HeaderLength);

            RecalculateCrc();
            HeaderCrc = CalculatedCrc;
        }
        private int HeaderLength
        {
            get
            {
                // 5 = 2 format bytes + 1 control byte + 2 header checksum bytes. Both addresses
                // are re-encoded to get their actual byte lengths.
                return 5 + DestinationAddress.Build().Length + SourceAddress.Build().Length;
            }
        }
        /// <summary>
        /// Parse frame data
        /// </summary>
        /// <param name="data"></param>
        public HdlcFrameHeader(IList<byte> data)
        {
            // The order matches the wire layout: format, destination, source, control, then the
            // 2-byte header checksum.
            Format = new HdlcFormat(data);
            DestinationAddress = new HdlcAddress(data);
            SourceAddress = new HdlcAddress(data);
            Control = new HdlcControl(data);
            HeaderCrc = data.PopUInt16();

            // The check is done against the re-encoded fields rather than the raw bytes received.
            // An address with a different encoding would change the result.
            RecalculateCrc();
        }
        private void RecalculateCrc()
        {
            CalculatedCrc = HdlcCrcCalculator.CalculateCRC(BuildHeader());
        }
        /// <summary>
        /// Build header byte list
        /// </summary>
        /// <returns></returns>
        public byte[] BuildHeader()
        {
            List<byte> result = new List<byte>(10);
            result.AddRange(Format.Build());
            result.AddRange(DestinationAddress.Build());
            result.AddRange(SourceAddress.Build());
            result.Add(Control.Build());

            return result.ToArray();
        }
        public byte[] BuildHeaderWithCrc()
        {
            var result = new List<byte>(BuildHeader());
            // BitConverter gives the machine's byte order. Reversing it writes the checksum high
            // byte first on little-endian hosts.
            result.AddRange(BitConverter.GetBytes(HeaderCrc).Reverse());
            return result.ToArray();
        }
    }
    /// <summary>
    /// HDLC frame
    /// </summary>
    public class HdlcFrame
    {
        /// <summary>
        /// Frame header
        /// </summary>
        public HdlcFrameHeader Header { get; private set; }
        /// <summary>
        /// Application layer information, e.i. AARQ, AARE, GET.request, etc
        /// </summary>
        public List<byte> Information { get; private set; } = new List<byte>();
        /// <summary>
        /// Frame crc
        /// </summary>
        public ushort FrameCrc { get; private set; }
        /// <summary>
        /// Calculated frame crc. Should be equal to FrameCrc
        /// </summary>
        public ushort CalculatedCrc { get; private set; }

        /// <summary>
        /// Crc information valid check
        /// </summary>
        public bool IsCrcValid
        {
            get
            {
                // A header-only frame carries no frame checksum, so it counts as valid.
                return Information.Count == 0 || FrameCrc == CalculatedCrc;
            }
        }
        /// <summary>
        /// LLC layer
        /// </summary>
        public LlcMessage? LLC { get; private set; }
        /// <summary>
        /// Constructor for data frame
        /// </summary>
        /// <param name="session"></param>
        /// <param name="data"></param>
        public HdlcFrame(DlmsSession session, List<byte> data)
        {
            Information = data;
            LLC = new LlcMessage();

            // The extra 5 allows for the LLC bytes added in BuildFrame and the 2-byte frame
            // checksum.
            Header = new HdlcFrameHeader(session, Information.Count + 5);
            RecalculateCrc();
            FrameCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for snrm request
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        public HdlcFrame(DlmsSession session, Dlms.Client.DlmsCommands.Snrm.SnrmCommand command)
        {
            Information = command.GetFrame();
            LLC = null;

            // SNRM has no LLC, so only the 2-byte frame checksum is added to the information
            // length.
            Header = new HdlcFrameHeader(session, command, Information.Count + 2);
            RecalculateCrc();
            FrameCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for disc request
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        public HdlcFrame(DlmsSession session, Dlms.Client.DlmsCommands.Disc.DiscCommand command)
        {
            Information = command.GetFrame();
            LLC = null;

            // The information length is used without a checksum allowance. BuildFrame writes a
            // frame checksum only when Information is not empty.
            Header = new HdlcFrameHeader(session, command, Information.Count);
            RecalculateCrc();
            FrameCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for recieve repeat frame
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        public HdlcFrame(DlmsSession session, Dlms.Client.DlmsCommands.Snrm.ReciverReadyCommand command)
        {
            Information = command.GetFrame();
            LLC = null;

            Header = new HdlcFrameHeader(session, command, Information.Count);
            RecalculateCrc();
            FrameCrc = CalculatedCrc;
        }
        /// <summary>
        /// Constructor for AARQ command
        /// </summary>
        /// <param name="session"></param>
        /// <param name="command"></param>
        public HdlcFrame(DlmsSession session, Dlms.Client.DlmsCommands.Aarq.AarqCommand command)
        {
            Information = command.GetFrame();
            LLC = new LlcMessage();

            Header = new HdlcFrameHeader(session, command, Information.Count + 5);
            RecalculateCrc();
            FrameCrc = CalculatedCrc;
        }

        /// <summary>
        /// Check Header and FrameCrc
        /// </summary>
        public bool IsAllCrcOk
        {
            get
            {
                return Header != null && Header.IsCrcValid && IsCrcValid;
            }
        }

        /// <summary>
        /// Parse from framedata
        /// </summary>
        /// <param name="data"></param>
        public HdlcFrame(IList<byte> data)
        {
            //Start byte fails
            if(data.Pop() != FrameStartStopByte)
            {
                // Both flags are removed before parsing, so the header starts at the first
                // remaining byte.
                throw new InvalidDataException("Invalid start byte");
            }
            //Stop byte fails
            if (data.PopLast() != FrameStartStopByte)
            {
                throw new InvalidDataException("Invalid end byte");
            }

            Header = new HdlcFrameHeader(data);

            // Nothing after the header means a header-only frame. FrameCrc and Information stay at
            // their defaults.
            if (data.Count == 0)
            {
                return;
            }

            // The frame checksum is taken off the end first, so the LLC check and Information see
            // only the payload.
            FrameCrc = data.PopLastUInt16();

            if(Header.Control.FrameType == HdlcFrameType.IFrame ||
                Header.Control.FrameType == HdlcFrameType.UFrame)
            {
                // An LLC header is only looked for in I- and U-frames with more than 3 payload
                // bytes.
                if (data.Count > 3 && LlcMessage.ContainsLLC(data))
                {
                    LLC = new LlcMessage(data);
                }
            }
            // Whatever is left after the LLC becomes Information. The frame checksum is then
            // recomputed over the header with its checksum, the LLC and Information.
            Information = data.ToList();
            RecalculateCrc();


        }

        private void RecalculateCrc()
        {
            // The frame checksum covers everything after the opening flag up to the checksum
            // itself, including the header checksum.
            CalculatedCrc = HdlcCrcCalculator.CalculateCRC(BuildFrameWithInformation());
        }
        private byte[] BuildFrameWithInformation()
        {
            List<byte> result = new List<byte>(10 + Information.Count);
            result.AddRange(Header.BuildHeaderWithCrc());
            if(LLC != null)
            {
                result.AddRange(LLC.Build());
            }
            result.AddRange(Information);
            return result.ToArray();
        }
        /// <summary>
        /// Build frame data for link interface
        /// </summary>
        /// <returns></returns>
        public byte[] BuildFrame()
        {
            // The layout is: flag, header with checksum, optional LLC, information and frame
            // checksum (only when there is information), flag.
            List<byte> result = new List<byte>(14 + Information.Count) { FrameStartStopByte };
            result.AddRange(Header.BuildHeaderWithCrc());
            if(LLC != null)
            {
                result.AddRange(LLC.Build());
            }
            // Without information, no frame checksum is written. This matches IsCrcValid, which
            // accepts an empty Information.
            if (Information.Count > 0)
            {
                result.AddRange(Information);
                result.AddRange(BitConverter.GetBytes(FrameCrc).Reverse());
            }

            result.Add(FrameStartStopByte);
            return result.ToArray();
        }
        /// <summary>
        /// Frame start/stop byte
        /// </summary>
        private static readonly byte FrameStartStopByte = 0x7E;
        /// <summary>
        /// Minimal frame length
        /// </summary>
        private static readonly byte MinimalFrameLength = 9;
    }

}
