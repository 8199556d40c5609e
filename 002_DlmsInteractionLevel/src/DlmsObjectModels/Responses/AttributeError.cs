/*
 * Response error subtype with no data of its own, told apart only by type.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class AttributeError : ResponseError
{
}
