/*
 * Reads a 32-bit unsigned value as a TamperMode by a plain cast and writes it back the same way.
 * Any other data type reads as 0, and values that match no named member pass through unchanged.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class UIntToTamperModeConverter : CustomDlmsTypeConverter<TamperMode>
    {
        public TamperMode Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.UInt32)
                return 0;

            return (TamperMode)(uint)data.Value;
        }

        public ApduObject Convert(TamperMode value, DlmsManager manager)
        {
            return new ApduObject(DlmsDataType.UInt32, (uint)value);
        }
    }
}
