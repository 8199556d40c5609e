/*
 * Carries the security mechanism in both directions. The session constructor copies it for
 * encoding, and the list constructor consumes one received element with either accepted tag. Both
 * sides use the last identifier byte as the mechanism value.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class SecurityMechanismName
    {
        public static readonly byte SecurityMechanismId = 0x8B;
        public static readonly byte AeSecurityMechanismId = 0x89;
        public SecurityMechanism SecurityMechanism { get; private set; }
        public SecurityMechanismName(DlmsSession session)
        {
            SecurityMechanism = session.SecurityMechanism;
        }

        public SecurityMechanismName(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != AeSecurityMechanismId && package.Tag != SecurityMechanismId)
            {
                throw new Exception("Invalid tag.");
            }

            // Only the last content byte counts, so any identifier prefix is accepted.
            SecurityMechanism = (SecurityMechanism)package.Data.Last();
        }

        public List<byte> GetData()
        {
            if (SecurityMechanism == SecurityMechanism.None)
            {
                return new List<byte>();
            }

            // The mechanism's numeric value becomes the seventh byte; a mechanism with value 5 is
            // sent ending in 02 05 and is read back as 5.
            return BerHelper.Create(SecurityMechanismId, new byte[] { 0x60, 0x85, 0x74, 0x05, 0x08, 0x02, (byte)SecurityMechanism });
        }
    }
}
