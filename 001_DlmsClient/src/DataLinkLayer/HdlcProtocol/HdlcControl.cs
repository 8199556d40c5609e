/*
 * Encodes and decodes the HDLC control byte for I-, S- and U-frames. Outgoing controls come from
 * per-command constructors: SNRM and DISC give U-frames, receiver-ready gives an S-frame with the
 * session's receive counter, and AARQ and data give I-frames that first advance the session's send
 * counter. Build packs the fields into one byte using the two command tables, and the list
 * constructor reverses this for a received byte. Both directions use the same layout: poll/final
 * is 0x10, the receive number is in bits 5–7 and the send number is in bits 1–3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dlms.Client.DlmsCommands.Aarq;
using Dlms.Client.DlmsCommands.Snrm;
using Dlms.Client.Extensions;

namespace Dlms.Client.DataLinkLayer.HdlcProtocol
{
    /// <summary>
    /// Hdlc control byte
    /// </summary>
    public class HdlcControl
    {
        /// <summary>
        /// Keys in both tables are control bytes with poll/final cleared, and for S-frames with the
        /// receive number cleared as well. Build searches these tables by value and GetCommand
        /// searches them by key.
        /// </summary>
        private static readonly Dictionary<byte, HdlcCommand> SFrameCommands = new Dictionary<byte, HdlcCommand>()
        {
            { 0b0001, HdlcCommand.RR }
        };
        private static readonly Dictionary<byte, HdlcCommand> UFrameCommands = new Dictionary<byte, HdlcCommand>()
        {
            { 0b0011, HdlcCommand.UI },
            { 0b10000011, HdlcCommand.SNRM },
            { 0b01000011, HdlcCommand.DISC },
            { 0b01100011, HdlcCommand.UA },
        };
        /// <summary>
        /// Frame type
        /// </summary>
        public HdlcFrameType FrameType { get; private set; }
        /// <summary>
        /// Global frame command type
        /// </summary>
        public HdlcCommand Command { get; private set; }
        /// <summary>
        /// Send frame counter 0-7
        /// </summary>
        public byte? SendNumber { get; private set; }
        /// <summary>
        /// Recieve frame counter 0-7
        /// </summary>
        public byte? RecieveNumber { get; private set; }
        /// <summary>
        /// Poll byte
        /// </summary>
        public bool PollByte { get; private set; }
        /// <summary>
        /// Build byte data
        /// </summary>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public byte Build()
        {
            switch (FrameType)
            {
                case HdlcFrameType.IFrame:
                    // Bit 0 stays 0 to mark an I-frame, so poll set with receive number 1 and send
                    // number 1 builds as 0x32.
                    return (byte)(
                            (PollByte ? 0b00010000 : 0b00000000) |
                            (RecieveNumber.GetValueOrDefault() << 5) |
                            (SendNumber.GetValueOrDefault() << 1)
                        );
                case HdlcFrameType.SFrame:
                    // Enumerable.First throws InvalidOperationException if Command has no entry in
                    // the table; the U-frame case below works the same way.
                    return (byte)(
                        SFrameCommands.First(d => d.Value == Command).Key |
                            (PollByte ? 0b00010000 : 0b00000000) |
                            (RecieveNumber.GetValueOrDefault() << 5));
                case HdlcFrameType.UFrame:
                    // For example, SNRM with poll set builds as 0x83 | 0x10 = 0x93.
                    return (byte)(
                        UFrameCommands.First(d => d.Value == Command).Key |
                            (PollByte ? 0b00010000 : 0b00000000));
                default:
                    throw new Exception("Wrong frame type");
            }
        }

        #region SNRM init tx
        /// <summary>
        /// For SNRM request
        /// </summary>
        /// <param name="command"></param>
        public HdlcControl(SnrmCommand command)
        {
            // The command argument is not read, and only its type selects this constructor. No
            // sequence numbers are set, so both stay null.
            FrameType = HdlcFrameType.UFrame;
            Command = HdlcCommand.SNRM;
            PollByte = true;
        }
        /// <summary>
        /// For DISC request
        /// </summary>
        /// <param name="command"></param>
        public HdlcControl(Dlms.Client.DlmsCommands.Disc.DiscCommand command)
        {
            FrameType = HdlcFrameType.UFrame;
            Command = HdlcCommand.DISC;
            PollByte = true;
        }
        /// <summary>  
        /// For Recieve repeat control frame
        /// </summary>
        /// <param name="command"></param>
        /// <param name="session"></param>
        public HdlcControl(ReciverReadyCommand command, DlmsSession session)
        {
            FrameType = HdlcFrameType.SFrame;
            Command = HdlcCommand.RR;
            PollByte = true;
            // Only the receive number comes from the session, and the send counter is left
            // unchanged.
            RecieveNumber = session.FrameCounter.RecieveCounter;
        }

        #endregion
        #region Aarq init tx
        /// <summary>
        /// For Aarq commands
        /// </summary>
        /// <param name="command"></param>
        /// <param name="session"></param>
        public HdlcControl(AarqCommand command, DlmsSession session)
        {
            FrameType = HdlcFrameType.IFrame;
            Command = HdlcCommand.I;
            // The send counter is advanced before it is read, so the frame carries the new value.
            // Every construction moves the session's counter on, whether or not the frame is sent.
            session.FrameCounter.IncreaseSend();
            SendNumber = session.FrameCounter.SendCounter;
            RecieveNumber = session.FrameCounter.RecieveCounter;
            PollByte = true;
        }
        /// <summary>
        /// For data frames
        /// </summary>
        /// <param name="session"></param>
        public HdlcControl(DlmsSession session)
        {
            FrameType = HdlcFrameType.IFrame;
            Command = HdlcCommand.I;
            // As with AARQ, building a data-frame control advances the session's send counter.
            session.FrameCounter.IncreaseSend();
            SendNumber = session.FrameCounter.SendCounter;
            RecieveNumber = session.FrameCounter.RecieveCounter;
            PollByte = true;
        }
        #endregion

        #region From rx byte
        /// <summary>
        /// Parse frame data
        /// </summary>
        /// <param name="data">Byte containing frame type information</param>
        public HdlcControl(IList<byte> data)
        {
            // The cases are tried in order: bit 0 clear means an I-frame, low bits 01 an S-frame
            // and low bits 11 a U-frame. For example, 0x93 ends in 11 and is parsed as a U-frame.
            var b = data.Pop();
            switch (b)
            {
                case byte i when (i & 0b1) == 0:
                    ParseIFrame(b);
                    break;
                case byte i when (i & 0b11) == 0b1:
                    ParseSFrame(b);
                    break;
                case byte i when (i & 0b11) == 0b11:
                    ParseUFrame(b);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Invalid format");
            }
            // Poll/final is read for every frame type, after the type-specific fields.
            PollByte = (b & 0b10000) != 0;

        }
        private void ParseIFrame(byte formatByte)
        {
            FrameType = HdlcFrameType.IFrame;
            Command = HdlcCommand.I;
            SendNumber = GetSendNumber(formatByte);
            RecieveNumber = GetRecieveNumber(formatByte);
        }
        private byte GetSendNumber(byte formatByte)
        {
            // Takes bits 1–3, so 0x32 gives 1.
            return (byte)((formatByte & 0b1110) >> 1);
        }
        private byte GetRecieveNumber(byte formatByte)
        {
            // Takes bits 5–7, so 0x32 gives 1.
            return (byte)((formatByte & 0b11100000) >> 5);
        }
        private HdlcCommand GetCommand(HdlcFrameType frameType, byte formatByte)
        {
            switch (frameType)
            {
                case HdlcFrameType.SFrame:
                    // The mask clears the P/F bit and N(R). A byte whose remaining bits have no
                    // table entry makes the lookup throw KeyNotFoundException.
                    return SFrameCommands[(byte)(formatByte & 0b00001111)];
                case HdlcFrameType.UFrame:
                    // Only poll/final is masked out, so 0x93 and 0x83 both map to SNRM and 0x73
                    // maps to UA. Other bytes throw KeyNotFoundException.
                    return UFrameCommands[(byte)(formatByte & 0b11101111)];
                default:
                    throw new ArgumentOutOfRangeException("Inalid frame");
            }
        }
        private void ParseUFrame(byte formatByte)
        {
            FrameType = HdlcFrameType.UFrame;
            // U-frames carry no sequence numbers, so SendNumber and RecieveNumber stay null.
            Command = GetCommand(FrameType, formatByte);
        }
        private void ParseSFrame(byte formatByte)
        {
            FrameType = HdlcFrameType.SFrame;
            Command = GetCommand(FrameType, formatByte);
            // S-frames carry a receive number but no send number, so SendNumber stays null.
            RecieveNumber = GetRecieveNumber(formatByte);
        }
        #endregion
    }
}
