/*
 * Abstract base for response errors; only subclasses can be created.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Responses;

public abstract class ResponseError
{
    protected ResponseError()
    {
    }
}
