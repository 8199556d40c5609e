/*
 * Holds a single get response result, either an error code or a decoded ApduObject. The first
 * constructor reads the result choice itself. The second takes an error code already decoded by
 * the caller and parses data only when that code is Ok.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Action
{
    public class GetResponseNormal: AbstractGetResponse
    {
        public ApduObject ResponseObject { get; protected set; }

        public GetResponseNormal(CommandSubType subType, InvokeIdAndPriority invokeId, IList<byte> data)
        {
            SubType = subType;
            InvokeId = invokeId;            
            // A non-zero choice byte means the next byte is the error code; zero means the data
            // follows directly.
            if(data.Pop() != 0)
            {
                Error = (ErrorCode)data.Pop();
            } else
            {
                Error = ErrorCode.Ok;
            }
            if(Error != ErrorCode.Ok)
            {
                return;
            }

            ResponseObject = new ApduObject(data);
        }

        public GetResponseNormal(CommandSubType subType, InvokeIdAndPriority invokeId, ErrorCode code, IList<byte> data)
        {
            SubType = subType;
            InvokeId = invokeId;
            Error = code;
            if(Error != ErrorCode.Ok)
            {
                return;
            }
            ResponseObject = new ApduObject(data);            
        }
    }
}
