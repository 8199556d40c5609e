/*
 * Response error with no fields; callers recognise it only by its type.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class InvalidValue : ResponseError
{
}
