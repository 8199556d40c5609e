/*
 * Response error that carries an ErrorCode, set once at construction.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class ResponseWithErrorCode : ResponseError
{
    public ResponseWithErrorCode(ErrorCode errorCode)
    {
        Error = errorCode;
    }

    public ErrorCode Error { get; }
}
