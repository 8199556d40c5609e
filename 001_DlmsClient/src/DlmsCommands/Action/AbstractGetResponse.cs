/*
 * Dispatches a get response by its sub-type byte once the command tag has been removed. It
 * consumes the sub-type and invoke-id bytes, then passes the rest to GetResponseNormal or
 * GetResponseNext.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Action
{
    public abstract class AbstractGetResponse : IDlmsResponse
    {
        public CommandSubType SubType { get; protected set; }
        public InvokeIdAndPriority InvokeId { get; protected set; }
        public ErrorCode Error { get; protected set; }


        public static AbstractGetResponse Parse(IList<byte> data)
        {
            var subType = (CommandSubType)data.Pop();
            var invokeId = new InvokeIdAndPriority(data.Pop());

            switch (subType)
            {
                case CommandSubType.Normal:
                    {
                        return new GetResponseNormal(subType, invokeId, data);
                    }
                case CommandSubType.NextDataBlock:
                    {
                        return new GetResponseNext(subType, invokeId, data);
                    }
            }

            // Any other sub-type, such as WithList, throws after the two header bytes have already
            // been consumed.
            throw new NotImplementedException();
        }
    }
}
