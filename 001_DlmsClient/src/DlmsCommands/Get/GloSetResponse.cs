/*
 * Decrypts a glo-set-response and parses the plaintext into a set response; the session supplies
 * both the cipher and the peer's system title.
 */
using Dlms.Client.Extensions;

namespace Dlms.Client.DlmsCommands.Get;

public class GloSetResponse : IDlmsResponse
{
    public Action.AbstractSetResponse Response { get; }

    public GloSetResponse(IList<byte> data, DlmsSession session)
    {
        var list = session.Cipher.Decrypt(session.SourceSystemTitle, data.ToList(), Common.Enums.CommandTag.GloSetResponse).ToList();
        // Pop removes one element from the decrypted bytes before they are parsed.
        list.Pop();
        Response = Action.AbstractSetResponse.Parse(list);
    }
}
