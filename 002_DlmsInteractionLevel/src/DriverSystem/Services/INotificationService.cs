/*
 * Two synchronous parsers that produce a DlmsNotification: one from a DataNotificationCommand and
 * one from a byte array.
 */
using Dlms.Client.DlmsCommands.DataNotification;
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface INotificationService
{
    DlmsNotification ParsePdu(DataNotificationCommand notification);

    DlmsNotification ParseXMLNotification(byte[] notification);
}
