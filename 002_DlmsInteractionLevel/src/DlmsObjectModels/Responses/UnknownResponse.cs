/*
 * Response error with no fields; callers tell it apart only by its type.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class UnknownResponse : ResponseError
{
}
