/*
 * Response error subtype that adds no data and is recognised by type alone.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class ValueErrorResponse : ResponseError
{
}
