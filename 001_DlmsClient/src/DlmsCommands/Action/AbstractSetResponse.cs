/*
 * Parses a set response once the command tag has been removed, consuming the sub-type and
 * invoke-id bytes first.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Action
{
    public abstract class AbstractSetResponse : IDlmsResponse
    {
        public CommandSubType SubType { get; protected set; }
        public InvokeIdAndPriority InvokeId { get; protected set; }
        public ErrorCode Error { get; protected set; }

        public static AbstractSetResponse Parse(IList<byte> data)
        {
            var subType = (CommandSubType)data.Pop();
            var invokeId = new InvokeIdAndPriority(data.Pop());

            switch (subType)
            {
                // The normal, next-data-block and list sub-types all produce SetResponseNormal,
                // which reads one result byte; the sub-type is kept on the object, so callers can
                // still tell them apart.
                case CommandSubType.Normal:
                    {
                        return new SetResponseNormal(subType, invokeId, data);
                    }
                case CommandSubType.NextDataBlock:
                    {
                        return new SetResponseNormal(subType, invokeId, data);
                    }
                case CommandSubType.WithList:
                    {
                        return new SetResponseNormal(subType, invokeId, data);
                    }
            }

            // Other sub-types throw after the header bytes are consumed.
            throw new NotImplementedException();
        }
    }
}
