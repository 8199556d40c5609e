/*
 * Maps an XML document whose root element is xDLMS-APDU onto an object holding its
 * data-notification child; ParseApduXml reads raw bytes through XmlSerializer.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Notification
{
    [XmlType("xDLMS-APDU")]
    public class ApduXml
    {
        [XmlElement("data-notification")]
        public Notification? Notification { get; set; }


        public static ApduXml? ParseApduXml(byte[] value)
        {
            XmlSerializer serialier = new XmlSerializer(typeof(ApduXml));
            ApduXml? notification = null;

            // Any exception while deserializing is swallowed, so malformed or empty input returns
            // null instead of throwing.
            try
            {
                using (MemoryStream stream = new MemoryStream(value))
                {
                    notification = serialier.Deserialize(stream) as ApduXml;
                }
            }
            catch
            {

            }
            return notification;
        }
    }
}
