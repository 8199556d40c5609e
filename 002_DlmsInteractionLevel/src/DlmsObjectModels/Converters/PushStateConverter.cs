/*
 * Maps the push state enum to and from a DLMS Unsigned byte.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class PushStateConverter : CustomDlmsTypeConverter<PushState>
    {
        public PushState Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.Unsigned)
            {
                // Other tags fall back to Disable.
                return PushState.Disable;
            }

            return (PushState)(byte)data.Value;
        }

        public ApduObject Convert(PushState value, DlmsManager manager)
        {
            return new ApduObject(DlmsDataType.Unsigned, (byte)value);
        }
    }
}
