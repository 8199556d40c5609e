/*
 * Converts between an IEC time-zone settings model and a two-item DLMS structure: a Boolean
 * correction flag followed by an Int16 local time zone. The time-zone number is negated in both
 * directions, so the model and the device store opposite signs.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class IECTimezoneSettingsConverter : CustomDlmsTypeConverter<IecTimezoneSettings>
    {
        public IecTimezoneSettings Convert(ApduObject data, DlmsManager manager)
        {
            // Any tag other than Structure yields null. A Structure with fewer than two items, or
            // items not boxed as bool and short, throws from the index or the unboxing cast.
            if (data.DataType != DlmsDataType.Structure)
            {
                return null;
            }

            var structure = (ApduStructure)data.Value;     
            
            var result = new IecTimezoneSettings
            {
                IsCorrectionEnabled = (bool)structure.Objects[0].Value,
                LocalTimeZone = (short)structure.Objects[1].Value
            };
            // Negates the device value, so a device value of 180 reads back as -180. The write
            // path negates again, so a model value of -180 is sent as 180.
            result.LocalTimeZone = (short)-(result.LocalTimeZone);
            return result;  
        }

        public ApduObject Convert(IecTimezoneSettings value, DlmsManager manager)
        {
            if (value == null)
            {
                return null;
            }
            var lstStructure = new ApduStructure(
                new System.Collections.Generic.List<ApduObject>()
                {
                    new ApduObject(DlmsDataType.Boolean, value.IsCorrectionEnabled),
                    new ApduObject(DlmsDataType.Int16, (short)(-value.LocalTimeZone)), 
                });
            return new ApduObject(DlmsDataType.Structure, lstStructure);
        }
    }
}
