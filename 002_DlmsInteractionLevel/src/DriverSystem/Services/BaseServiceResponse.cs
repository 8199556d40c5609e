/*
 * Base for service responses; IsOk starts as true and ErrorCode holds the accompanying error code.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DriverSystem.Services
{
    public abstract class BaseServiceResponse
    {
        public bool IsOk { get; set; } = true;
        public ErrorCode ErrorCode { get; set; }
    }
}
