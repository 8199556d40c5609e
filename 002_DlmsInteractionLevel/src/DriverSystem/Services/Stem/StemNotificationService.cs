/*
 * Turns tamper push notifications into a DlmsNotification holding a source string, a timestamp and
 * a text of event descriptions; they arrive either as a DLMS data notification or as XML. Both
 * parsers expect the same layout: element 0 is the source number and element 1 a TamperMode bit
 * mask.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsCommands.DataNotification;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Notification;
using Dlms.InteractionLevel.Extensions;
using System;
using System.Text;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemNotificationService : INotificationService
    {
        /// <summary>
        /// Appends one description line for each TamperMode member whose flag is set in the mask,
        /// so two matching set bits give two lines. A member valued 0 would match every mask.
        /// </summary>
        private string ParseEvents(TamperMode pushMode)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TamperMode mode in Enum.GetValues<TamperMode>())
            {
                if (pushMode.HasFlag(mode))
                {
                    sb.AppendLine(mode.GetDescription());
                }
            }

            return sb.ToString();
        }
        public DlmsNotification? ParsePdu(DataNotificationCommand notification)
        {
            ApduStructure? apduStructure = notification.Data.Value as ApduStructure;
            if (apduStructure is null)
            {
                return null;
            }

            // These are direct unboxing casts: an element that is not a uint, or a structure with
            // fewer than two elements, throws instead of returning null.
            uint logic = (uint)apduStructure.Objects[0].Value;
            string source = logic.ToString();

            TamperMode pushMode = (TamperMode)(uint)apduStructure.Objects[1].Value;

            return new(source, notification.Timestamp.ToSystemDateTime(), ParseEvents(pushMode));
        }

        public DlmsNotification? ParseXMLNotification(byte[] notification)
        {
            ApduXml? apduXml = ApduXml.ParseApduXml(notification);
            if (apduXml?.Notification?.Body?.Value is null)
                return null;
            return new DlmsNotification(apduXml.Notification.Body.Value.Array[0].ToString(), apduXml.Notification.Date, ParseEvents((TamperMode)apduXml.Notification.Body.Value.Array[1]));
        }
    }
}
