/*
 * Result of a meter operation, holding an optional APDU value and an optional error. IsOk depends
 * only on Error being null, so Value may be null on success.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class Response
{
    public ApduObject? Value { get; set; }
    public ResponseError? Error { get; set; }
    public bool IsOk => Error == null;

    public Response(ErrorCode code)
    {
        Value = null;
        Error = new ResponseWithErrorCode(code);
    }

    public Response(ResponseError error)
    {
        Error = error;
    }

    public Response(ApduObject apdu)
    {
        Value = apdu;
    }

    public Response()
    {
    }
}
