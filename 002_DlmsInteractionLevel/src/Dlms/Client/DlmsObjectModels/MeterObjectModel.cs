/*
 * Keeps a meter's known DLMS objects in a list and looks them up by SpodesObject or by OBIS code.
 * The constructor fills the list with three default objects: serial number, producer, and logical
 * device name. Each lookup returns the first match in list order, or null.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsObjectModels
{
    public class MeterObjectModel
    {
        /// <summary>
        /// This initial empty list is replaced by LoadDefaults in the constructor.
        /// </summary>
        public List<DlmsObject> Objects { get; set; } = new List<DlmsObject>();

        public MeterObjectModel()
        {
            this.LoadDefaults();
        }

        private void LoadDefaults()
        {
            this.Objects = new List<DlmsObject>()
            {
                new DlmsData<string>("0.0.96.1.0.255", SpodesObject.MeterSerial),
                new DlmsData<string>( "0.0.128.3.0.255", SpodesObject.Producer),
                new InteractionLevel.DlmsObjectModels.Objects.LDN("0.0.42.0.0.255", SpodesObject.LogicalDeviceName)
                {
                    Value = new InteractionLevel.DlmsObjectModels.DlmsAttribute<string>(DlmsDataType.OctetString, 
                            2, new OctetStringToASCIITypeConverter(), AccessMode.Read),
                }
            };
        }

        /// <summary>
        /// The "as" cast makes a match of another type return null rather than throw.
        /// </summary>
        public T GetObject<T>(SpodesObject spodesObject) where T : DlmsObject
        {
            return this.Objects.FirstOrDefault(obj => obj.SpodesObject == spodesObject) as T;
        }

        public DlmsObject GetObject(SpodesObject spodesObject)
        {
            return this.Objects.FirstOrDefault(obj => obj.SpodesObject == spodesObject);
        }

        public DlmsObject GetObject(string obis)
        {
            // OBIS codes are compared as exact strings, so the dotted form must match character
            // for character.
            return this.Objects.FirstOrDefault(obj => obj.Obis == obis);
        }

        public T GetObject<T>(string obis) where T : DlmsObject
        {
            return this.Objects.FirstOrDefault(obj => obj.Obis == obis) as T;
        }
    }
}
