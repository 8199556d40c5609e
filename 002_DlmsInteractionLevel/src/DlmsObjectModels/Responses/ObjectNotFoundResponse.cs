/*
 * Response error with no fields of its own, recognised only by its type.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class ObjectNotFoundResponse : ResponseError
{
}
