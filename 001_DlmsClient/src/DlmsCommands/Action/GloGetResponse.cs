/*
 * Decrypts a ciphered get response using the peer system title that AareResponse stored on the
 * session, drops the first plaintext byte, then lets AbstractGetResponse.Parse choose the concrete
 * type.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Action
{
    public class GloGetResponse : IDlmsResponse
    {
        public AbstractGetResponse AbstractGetResponse { get; }

        public GloGetResponse(IList<byte> data, DlmsSession session)
        {
            data = session.Cipher.Decrypt(session.SourceSystemTitle, data.ToList(), CommandTag.GloGetResponse).ToList();
            data.Pop();
            AbstractGetResponse = AbstractGetResponse.Parse(data);
        }
    }
}
