/*
 * Response error subtype without data; only its type carries meaning.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class ParseErrorResponse : ResponseError
{
}
