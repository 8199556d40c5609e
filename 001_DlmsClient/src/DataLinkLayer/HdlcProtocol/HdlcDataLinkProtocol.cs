using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsCommands;
using Dlms.Client.DlmsCommands.Action;
using Dlms.Client.DlmsCommands.Aarq;
using Dlms.Client.DlmsCommands.DataNotification;
using Dlms.Client.DlmsCommands.Disc;
using Dlms.Client.DlmsCommands.Get;
using Dlms.Client.DlmsCommands.Snrm;
using Dlms.Client.Extensions;
using Dlms.Client.LinkInterface;
using Dlms.Client.LLC;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DataLinkLayer.HdlcProtocol
{
    /// <summary>
    /// Hdlc Protocol
    /// </summary>
    public class HdlcDataLinkProtocol : IDataLinkProtocol
    {
        /// <summary>
        /// Create data frame
        /// </summary>
        /// <param name="command"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public byte[] CreateFrame(IDlmsCommand command, DlmsSession session)
        {
            // The first matching case wins, so a command that matches one of the specific types
            // never reaches the IFrameCommand case.
            switch (command)
            {
                case ReciverReadyCommand c:
                    return new HdlcFrame(session, c).BuildFrame();
                case SnrmCommand c:
                    return new HdlcFrame(session, c).BuildFrame();
                case AarqCommand c:
                    return new HdlcFrame(session, c).BuildFrame();
                case DiscCommand c:
                    return new HdlcFrame(session, c).BuildFrame();

                // Here the command supplies only its information bytes. The data-frame
                // constructors add an LLC header and a control byte that advances the session's
                // send counter.
                case IFrameCommand c:
                    return CreateIFrame(c.GetFrame(), session);
            }
            throw new Exception("Unknown command");
        }
        /// <summary>
        /// Send I frame
        /// </summary>
        /// <param name="data"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public byte[] CreateIFrame(List<byte> data, DlmsSession session)
        {
            return new HdlcFrame(session, data).BuildFrame();
        }
        #region Parse responses
        /// <summary>
        /// Parse response from transfering level
        /// </summary>
        /// <param name="response"></param>
        /// <param name="lastData">Last data</param>
        /// <param name="notifyMoreDataResponse">Last notify more data</param>
        /// <returns></returns>
        public IDlmsResponse ParseResponse(
            DlmsSession session,
            LinkLevelRecivedData response,
            HdlcNeedMoreDataResponse? lastData = null,
            NotifyHdlcNeedMoreDataResponse? notifyMoreDataResponse = null)
        {
            // Transport failures come back as error responses. A bad start or end byte, however,
            // makes the HdlcFrame constructor throw InvalidDataException, which is not caught
            // here.
            if (response == null)
            {
                return new DlmsResponseError();
            }
            if (!response.IsOk)
            {
                return new DlmsResponseError(response);
            }
            // The branches below treat response.Data as the information, relying on this
            // constructor having taken the flags, header, frame CRC and any LLC header off that
            // same list.
            var frame = new HdlcFrame(response.Data);
            if (!frame.IsAllCrcOk)
            {
                return new DlmsResponseError(DlmsResponseErrorLevel.HdlcFrameError, "CRC Error");
            }
            bool recieveMore = frame.Header.Format.IsMoreData;
            switch (frame.Header.Control.Command)
            {
                case HdlcCommand.UI:
                    {
                        if (recieveMore)
                        {
                            // The returned object wraps this segment and any earlier ones. Passing
                            // it back as notifyMoreDataResponse on the next call lets the final
                            // segment be joined below.
                            return new NotifyHdlcNeedMoreDataResponse(response, notifyMoreDataResponse);
                        }
                        if (notifyMoreDataResponse != null)
                        {
                            // Earlier segments go first and this last segment goes after them, so
                            // the tag read by ParseUFrame comes from the first segment.
                            var temp = notifyMoreDataResponse.GetAllInfo();
                            temp.AddRange(response.Data);
                            response.Data = temp;
                            notifyMoreDataResponse = null;
                        }
                    }
                    return ParseUFrame(response.Data, session);
                case HdlcCommand.I:
                    // Counters are checked on every I-frame, including each segment, before its
                    // data is kept. A mismatch returns an error, and earlier segments are not
                    // joined.
                    if (!session.FrameCounter.CheckAndUpdateIFrameCounter(frame.Header.Control.RecieveNumber, 
                        frame.Header.Control.SendNumber))
                    {
                        return new DlmsResponseError(DlmsResponseErrorLevel.HdlcFrameError, "Incorrect frame counter");
                    }
                    if (recieveMore)
                    {
                        return new HdlcNeedMoreDataResponse(response, lastData);
                    }
                    if(lastData != null)
                    {
                        var temp = lastData.GetAllInfo();
                        temp.AddRange(response.Data);
                        response.Data = temp;
                        lastData = null;
                    }
                    return ParseIFrame(response.Data, session);
                case HdlcCommand.UA:
                    // UA carries no DLMS tag, so all of the remaining data goes to UaResponse.
                    return new UaResponse(response.Data);
            }
            // Any other command received here, such as SNRM, DISC or RR, becomes an error
            // response.
            return new DlmsResponseError(DlmsResponseErrorLevel.FrameInfoError, "Unknown command");

        }

        IDlmsResponse ParseIFrame(IList<byte> data, DlmsSession session)
        {
            // The first information byte is the DLMS command tag, and the rest goes to the
            // matching decoder. An unknown tag throws NotImplementedException instead of returning
            // an error response.
            switch (data.Pop())
            {
                case (byte)CommandTag.Aare:
                    return new AareResponse(data, session);
                case (byte)CommandTag.ActionResponse:
                    return new ActionResponse(data);
                case (byte)CommandTag.GetResponse:
                    return AbstractGetResponse.Parse(data);
                case (byte)CommandTag.SetResponse:
                    return AbstractSetResponse.Parse(data);
                // The Glo variants are decoded with the session, and the inner decoded response is
                // returned in place of the wrapper.
                case (byte)CommandTag.GloMethodResponse:
                    var gloAction = new GloActionResponse(data, session);
                    return gloAction.ActionResponse;
                case (byte)CommandTag.GloGetResponse:
                    var gloGet = new GloGetResponse(data, session);
                    return gloGet.AbstractGetResponse;
                case (byte)CommandTag.GloSetResponse:
                    var gloSet = new GloSetResponse(data, session);
                    return gloSet.Response;
                default:
                    throw new NotImplementedException();
            }
        }
        IDlmsResponse ParseUFrame(IList<byte> data, DlmsSession session)
        {
            // Only data-notification and general-block-transfer tags are handled for UI frames,
            // and any other tag throws.
            switch (data.Pop())
            {
                case (byte)CommandTag.DataNotification:
                    return new DataNotificationCommand(data, session);
                case (byte)CommandTag.GeneralBlockTransfer:
                    return new GBTCommand(data, session);
                default:
                    throw new NotImplementedException();
            }
        }

        #endregion

    }
}
