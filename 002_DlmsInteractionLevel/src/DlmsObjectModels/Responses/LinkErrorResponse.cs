/*
 * Response error subtype that adds no data and is identified by type alone.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public class LinkErrorResponse : ResponseError
{
}
