/*
 * Parses an action response once its command tag has been removed. The sub-type, invoke id and
 * result byte come first. Only on success does a flag follow that says whether return data is
 * present.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Action
{
    public class ActionResponse : IDlmsResponse
    {
        public CommandSubType SubType { get; }
        public InvokeIdAndPriority InvokeId { get; }
        public ErrorCode Error { get; }
        public ApduObject ResponseObject { get; }
        public bool HasData { get; }

        public ActionResponse(IList<byte> data)
        {
            SubType = (CommandSubType)data.Pop();
            InvokeId = new InvokeIdAndPriority(data.Pop());
            Error = (ErrorCode)data.Pop();
            if (Error != ErrorCode.Ok)
            {
                return;
            }
            HasData = data.Pop() == 1;
            if (!HasData)
            {
                return;
            }
            // Skips one byte between the flag and the data object before ApduObject reads the
            // rest.
            data.Pop();
            if (SubType == CommandSubType.Normal)
            {
                ResponseObject = new ApduObject(data);
            }
            else
            {
                // Only normal responses have their data parsed; other sub-types that carry data
                // throw.
                throw new NotImplementedException();
            }

        }
    }
}
