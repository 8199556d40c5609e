/*
 * Reads the association result element from a received response: an outer 0xA2 element wrapping an
 * inner 0x02 element, whose first content byte is cast to AareResult. A mismatch in either tag
 * throws, and the consumed bytes come off the caller's list.
 */
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{ 
    public class AssociationResult
    {
        public static readonly byte Tag = 0xA2;
        public AareResult Result { get; private set; }
        public AssociationResult(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != Tag)
            {
                throw new Exception("Invalid tag.");
            }

            var innerPackage = new BerPackage(package.Data.ToList());
            if (innerPackage.Tag != 0x02)
            {
                throw new Exception("Invalid tag.");
            }
            Result = (AareResult)innerPackage.Data.First();
        }
    }
}
