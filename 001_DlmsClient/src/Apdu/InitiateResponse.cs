using Dlms.Client.Common.Enums;
using Dlms.Client.Extensions;

namespace Dlms.Client.Apdu;

/// <summary>
/// xDLMS InitiateResponse from the AARE user information, plain (08) or ciphered (28).
/// </summary>
public class InitiateResponse
{
    public Conformance Conformance { get; }
    public ushort MaxPduSize { get; }

    public InitiateResponse(List<byte> data, DlmsSession session)
    {
        var tag = data.Pop();
        if (tag == (byte)CommandTag.GloInitiateResponse)
        {
            // The meter's system title is known here: the AARE carries it (A4) before the user
            // information (BE).
            data = session.Cipher.Decrypt(session.SourceSystemTitle!, data, CommandTag.GloInitiateResponse).ToList();
            tag = data.Pop();
        }

        // A rejected association may answer with a confirmed-service-error instead; nothing
        // is negotiated then.
        if (tag == (byte)CommandTag.ConfirmedServiceError)
        {
            return;
        }

        if (tag != (byte)CommandTag.InitiateResponse)
        {
            throw new Exception("Invalid tag.");
        }

        // Optional negotiated quality of service.
        if (data.Pop() != 0)
        {
            data.Pop();
        }

        // Negotiated DLMS version.
        data.Pop();

        // Conformance block: 5F 1F, length 04, unused bits 00, then the 24 bits.
        if (data.Pop() != 0x5F || data.Pop() != 0x1F)
        {
            throw new Exception("Invalid tag.");
        }
        data.Pop(2);
        var bits = data.Pop(3);
        Conformance = (Conformance)((bits[0] << 16) | (bits[1] << 8) | bits[2]);

        MaxPduSize = data.PopUInt16();
        // The vaa-name (00 07 for LN) that ends the response is not needed.
    }
}
