/*
 * Builds the calling authentication element of the association request from the session's
 * mechanism, password and client challenge.
 */
using Dlms.Client.Common.Enums;
using System.Collections.Generic;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class CallingAuthenticationValue
    {
        private static byte CallingAuthenticationValueId = 0xAC;

        public SecurityMechanism SecurityMechanism { get; private set; }
        public byte[] Password { get;  private set; }
        public byte[] Challenge { get; private set; }

        public CallingAuthenticationValue(DlmsSession session)
        {
            SecurityMechanism = session.SecurityMechanism;
            Password = session.Password;
            Challenge = session.CtoSChallenge;
        }

        public List<byte> GetData()
        {
            if(SecurityMechanism == SecurityMechanism.None)
            {
                return new List<byte>();
            }

            // Low sends the password, and every mechanism other than None sends the challenge; for
            // example, Low with an 8-byte password gives AC 0A 80 08 followed by the password.
            return BerHelper.Create(CallingAuthenticationValueId, 
                BerHelper.Create(0x80, SecurityMechanism == SecurityMechanism.Low ? Password : Challenge));
        }
    }
}
