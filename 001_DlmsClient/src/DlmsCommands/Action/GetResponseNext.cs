/*
 * Reads one block of a multi-block get response: a last-block flag, a 32-bit block number, then a
 * choice byte where non-zero means an error code follows instead of data.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Action;

public class GetResponseNext: AbstractGetResponse
{
    public byte[] Data { get; protected set; }

    public bool IsLastBlock { get;  }
    public uint BlockNumber { get; }
    public int Length { get; }

    public GetResponseNext(CommandSubType subType, InvokeIdAndPriority invokeId, IList<byte> data)
    {
        SubType = subType;
        InvokeId = invokeId;
        IsLastBlock = data.Pop() != 0x00;
        BlockNumber = data.PopUInt32();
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

        // On success, the remaining bytes must exactly match the count returned by GetObjectCount,
        // otherwise the constructor throws.
        Length = data.GetObjectCount();
        Data = data.ToArray();

        if(Data.Length != Length)
        {
            throw new Exception();
        }
    }


}
