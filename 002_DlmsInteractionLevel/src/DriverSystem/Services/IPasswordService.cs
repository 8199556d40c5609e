/*
 * Sets the reader and configurator passwords from plain strings, each call returning a bool.
 */
namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IPasswordService
{
    Task<bool> SetReaderPassword(DlmsManager dlmsManager, string password);

    Task<bool> SetConfiguratorPassword(DlmsManager dlmsManager, string password);
}
