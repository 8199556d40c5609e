/*
 * Decrypts a ciphered action response using the peer system title stored on the session during
 * association, drops the first plaintext byte, and parses the rest as an ActionResponse.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Action
{
    public class GloActionResponse : IDlmsResponse
    {
        public ActionResponse ActionResponse { get; }

        public GloActionResponse(IList<byte> data, DlmsSession session)
        {            
            var res = session.Cipher.Decrypt(session.SourceSystemTitle, data.ToList(), CommandTag.GloMethodRequest).ToList();
            res.Pop();
            ActionResponse = new ActionResponse(res);
        }
    }
}
