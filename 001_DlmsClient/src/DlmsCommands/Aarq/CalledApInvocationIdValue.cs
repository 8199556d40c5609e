/*
 * Reads the 0xA4 element of a received association response and keeps the content of its nested
 * element as the peer's system title. A wrong outer tag throws, while the nested element's tag is
 * not checked.
 */
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class CalledApInvocationIdValue
    {
        public static readonly byte CalledApInvocationId = 0xA4;

        public byte[] SourceSystemTitle { get; private set; }

        public CalledApInvocationIdValue(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != CalledApInvocationId)
            {
                throw new Exception("Invalid tag.");
            }

            var innerPackage = new BerPackage(package.Data);
            SourceSystemTitle = innerPackage.Data.ToArray();
        }
    }
}
