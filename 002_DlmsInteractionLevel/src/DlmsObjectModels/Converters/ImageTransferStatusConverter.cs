/*
 * Maps a DLMS Enum to the image transfer status enum on read only.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class ImageTransferStatusConverter : CustomDlmsTypeConverter<ImageTransferStatus>
    {
        public ImageTransferStatus Convert(ApduObject data, DlmsManager manager)
        {
            if (data.DataType != DlmsDataType.Enum)
            {
                return ImageTransferStatus.NotInitiated;
            }
            // Other tags fall back to NotInitiated. The boxed value must be a byte for the
            // unboxing cast to succeed.
            return (ImageTransferStatus)(byte)data.Value;
        }

        public ApduObject Convert(ImageTransferStatus value, DlmsManager manager)
        {
            // Read only: the value is never written back.
            return null;
        }
    }
}
