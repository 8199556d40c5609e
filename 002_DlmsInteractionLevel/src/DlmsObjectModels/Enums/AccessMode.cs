/*
 * Seven attribute access levels, numbered 0 to 6 by declaration order, so reordering renumbers
 * them.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums;

public enum AccessMode
{
    NoAccess,
    Read,
    Write,
    ReadWrite,
    AuthenticatedRead,
    AuthenticatedWrite,
    AuthenticatedReadWrite
}
