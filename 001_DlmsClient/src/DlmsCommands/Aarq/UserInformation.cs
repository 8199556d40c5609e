/*
 * Wraps the initiate request and the initiate response in the 0xBE user information element. The
 * request side serialises the InitiateRequest built from the session and, when ciphering is on,
 * encrypts it with the session cipher before wrapping. The response side unwraps 0xBE and then
 * 0x04, and passes the content and the session to InitiateResponse.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class UserInformationRequest
    {
        /// <summary>
        /// Kept so that GetData can reach the cipher and its system title at encoding time.
        /// </summary>
        DlmsSession _session;
        public static byte UserInformationTag = 0xBE;
        public bool IsCiphering { get; set; }

        public InitiateRequest Request { get; private set; }

        public UserInformationRequest(DlmsSession session)
        {
            Request = new InitiateRequest(session);
            IsCiphering = session.IsCiphering;
            _session = session;
        }

        public List<byte> GetData()
        {
            if (IsCiphering)
            {
                // The ciphered payload is the cipher's output for tag 0x21 and the client system
                // title, placed in the same 0x04 wrapper as the plain payload.
                var encryptedData = _session.Cipher.Encrypt((byte)0x21,
                    _session.Cipher.SystemTitle,
                    Request.GetData().ToArray());
                return BerHelper.Create(UserInformationTag, BerHelper.Create(0x04, encryptedData));
            }

            return BerHelper.Create(UserInformationTag, BerHelper.Create(0x04, Request.GetData()));
        }
    }

    public class UserInformationResponse
    {
        public static byte UserInforamtionTag = 0xBE;

        public InitiateResponse Response { get; private set; }

        public UserInformationResponse(IList<byte> data, DlmsSession session)
        {
            var package = new BerPackage(data);
            if (package.Tag != UserInforamtionTag)
            {
                throw new Exception("Invalid tag.");
            }

            var innerPackage = new BerPackage(package.Data);            
            if (innerPackage.Tag != 0x04)
            {
                throw new Exception("Invalid tag.");
            }

            Response = new InitiateResponse(innerPackage.Data, session);            
        }
    }

}
