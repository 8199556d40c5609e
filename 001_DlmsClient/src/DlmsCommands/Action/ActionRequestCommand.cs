/*
 * Adapts an ActionRequestNormal to the frame command interface. The frame is the request's own
 * encoding and the description is passed through, which lets GloActionRequest encrypt it like any
 * other frame.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.Types.Date;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Action
{
    public class ActionRequestCommand : IFrameCommand
    {
        private ActionRequestNormal _request;
        public ActionRequestCommand(ActionRequestNormal actionRequest) 
        {
            _request = actionRequest;
        }

        public List<byte> GetFrame()
        {
            return _request.GetData();
        }

        public string GetDescription()
        {
            return _request.GetDescription();
        }
    }
}
