/*
 * Reads the 0xAA element of a received association response and stores the content of its nested
 * element as the peer's challenge. A wrong outer tag throws, while the nested tag is not checked.
 */
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class RespondingAuthenticationValue
    {
        public static byte RespondingAuthenticationValueId = 0xAA;

        public byte[] Challenge { get; private set; }
        public RespondingAuthenticationValue(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != RespondingAuthenticationValueId)
            {
                throw new Exception("Invalid tag.");
            }

            var innerPackage = new BerPackage(package.Data);
            Challenge = innerPackage.Data.ToArray();
        }
    }
}
