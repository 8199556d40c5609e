/*
 * Two response errors: one carries no data, and one records the request's data type next to the
 * response's.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class ConvertationError : ResponseError
{
}

public class InvalidDataTypeError : ResponseError
{
    public InvalidDataTypeError(DlmsDataType requestDataType, DlmsDataType responseDataType)
    {
        RequestDataType = requestDataType;
        ResponseDataType = responseDataType;
    }

    public DlmsDataType RequestDataType { get; }
    public DlmsDataType ResponseDataType { get; }
}
