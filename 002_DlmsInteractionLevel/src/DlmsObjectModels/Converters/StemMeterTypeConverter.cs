/*
 * Translates a UInt32 meter type code into a display name from a JSON table in the embedded
 * resources. The code's decimal text is shown when the table has no entry for it. Only reading is
 * supported.
 */
using Dlms.Client.Apdu;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class StemMeterTypeConverter : CustomDlmsTypeConverter<string>
    {
        public string Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.UInt32)
            {
                return null;
            }

            uint stemType = (uint)data.Value;

            Dictionary<string, string> types = GetMeterTypes();

            if (types == null)
            {
                // A resource holding the JSON literal null makes the whole conversion null.
                return null;
            }

            string res;

            // Keys are decimal strings, so the code is looked up by its ToString form. A code of 5
            // with no entry returns "5".
            if (types.ContainsKey(stemType.ToString()))
            {
                res = types[stemType.ToString()];
            }
            else
            {
                res = stemType.ToString();
            }

            return res;

        }
        private Dictionary<string, string> GetMeterTypes()
        {
            // The resource is decoded and deserialised again on every call, with no caching.
            var res = JsonSerializer.Deserialize<Dictionary<string, string>>(Encoding.UTF8.GetString(Resources.StemTypes));
            return res;
        }

        public ApduObject Convert(string value, DlmsManager manager)
        {
            // Read only: the value is never written back.
            return null;
        }
    }
}
