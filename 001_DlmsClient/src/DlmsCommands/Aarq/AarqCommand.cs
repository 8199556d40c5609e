/*
 * Assembles the association request frame from five element builders, all created from the same
 * session. GetFrame concatenates their encodings in a fixed order, wraps them in a 0x60 tag with a
 * one-byte length, and returns the result. Elements that do not apply to the session's security
 * mechanism contribute no bytes.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Dlms.Client.DlmsCommands.Aarq
{
    public class AarqCommand : IDlmsCommand
    {
        public ApplicationContextName ContextName { get; private set; }        
        public ACSERequirements ACSERequirements { get; private set; }
        public SecurityMechanismName Mechanism { get; private set; }
        public CallingAuthenticationValue CallingAuthentication { get; private set; }
        public UserInformationRequest Information { get; private set; }
        

        public AarqCommand(DlmsSession session)
        {
            ContextName = new ApplicationContextName(session);            
            ACSERequirements = new ACSERequirements(session);
            Mechanism = new SecurityMechanismName(session);
            CallingAuthentication = new CallingAuthenticationValue(session);
            Information = new UserInformationRequest(session);
        }

        public List<byte> GetFrame()
        {
            var res = new List<byte>() { 0x60 };
            var data = new List<byte>();

            data.AddRange(ContextName.GetData());
            data.AddRange(ACSERequirements.GetData());
            data.AddRange(Mechanism.GetData());            
            data.AddRange(CallingAuthentication.GetData());
            data.AddRange(Information.GetData());

            // The length is a single byte, so the body must stay under 256 bytes; a 300-byte body
            // would be written as 44.
            res.Add((byte)data.Count);
            res.AddRange(data);            

            return res;
        }

        public string GetDescription()
        {
            return "Aarq command";
        }
    }
}
