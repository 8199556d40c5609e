/*
 * Method access levels 0 to 2; NotAvailable is an alias equal to NoAccess, value 0.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Enums;

public enum MethodAccessMode
{
    NoAccess,
    Access,
    AuthenticatedAccess,
    NotAvailable = NoAccess
}
