/*
 * Builds and reads the ACSE requirements element of an association exchange. The session
 * constructor keeps only the security mechanism. GetData uses it to emit either nothing or a fixed
 * four-byte element. The list constructor consumes one element from the front of the received
 * bytes and checks its tag and its last content byte.
 */
using Dlms.Client.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class ACSERequirements
    {
        public static readonly byte SenderAcseRequirementsId = 0x8A;
        public static readonly byte CallingAcseRequirementsId = 0x88;
        public static readonly byte AuthenticationFunctionalUnit = 0x80;

        public SecurityMechanism SecurityMechanism { get; private set; }
        public byte[] SourceSystemTitle { get; }

        public ACSERequirements(DlmsSession session)
        {
            SecurityMechanism = session.SecurityMechanism;
        }

        public ACSERequirements(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != CallingAcseRequirementsId)
            {
                throw new Exception("Invalid tag.");
            }
            if (package.Data.Last() != AuthenticationFunctionalUnit)
            {
                throw new Exception("Invalid tag.");
            }

            // Keeps every content byte after the first; for content 07 80 this leaves the single
            // byte 80.
            SourceSystemTitle = package.Data.Skip(1).ToArray();
        }

        public List<byte> GetData()
        {
            if (SecurityMechanism == SecurityMechanism.None)
            {
                return new List<byte>();
            }

            return BerHelper.Create(SenderAcseRequirementsId, new byte[] { 0x07, AuthenticationFunctionalUnit });
        }
    }
}
