/*
 * Completes a set response whose sub-type and invoke id were already read by
 * AbstractSetResponse.Parse, consuming one byte as the result code.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Action
{
    public class SetResponseNormal: AbstractSetResponse
    {
        public SetResponseNormal(CommandSubType subType, InvokeIdAndPriority invokeId, IList<byte> data)
        {
            SubType = subType;
            InvokeId = invokeId;
            Error = (ErrorCode)data.Pop();            
        }
    }
}
