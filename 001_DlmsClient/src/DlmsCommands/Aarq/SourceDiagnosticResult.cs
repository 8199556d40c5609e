/*
 * Reads the 0xA3 source diagnostic element of an association response, which nests two further
 * elements. Only the outer and innermost tags are checked. The first byte of the innermost content
 * is cast to SourceDiagnostic.
 */
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class SourceDiagnosticResult
    {
        public static readonly byte Tag = 0xA3;
        public SourceDiagnostic Value { get; private set; }
        public SourceDiagnosticResult(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != Tag)
            {
                throw new Exception("Invalid tag.");
            }

            var innerPackage = new BerPackage(package.Data);
            var subInnerPackage = new BerPackage(innerPackage.Data);

            if (subInnerPackage.Tag != 0x02)
            {
                throw new Exception("Invalid tag.");
            }
            Value = (SourceDiagnostic)subInnerPackage.Data.First();
        }
    }
}
