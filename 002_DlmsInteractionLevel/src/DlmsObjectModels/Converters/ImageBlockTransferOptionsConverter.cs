/*
 * Builds the DLMS argument for one image block: a structure of a UInt32 block number and an
 * octet-string payload.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class ImageBlockTransferOptionsConverter : CustomDlmsTypeConverter<ImageBlockTransferOptions>
    {
        public ImageBlockTransferOptions Convert(ApduObject data, DlmsManager manager)
        {
            // Reading is not supported, so every APDU converts to null.
            return null;
        }

        public ApduObject Convert(ImageBlockTransferOptions values, DlmsManager manager)
        {
            // The block number is sent first and the data second; the device reads the two fields
            // by position. A null options object throws here.
            var blockNumber = new ApduObject(DlmsDataType.UInt32, values.BlockNumber);
            var data = new ApduObject(DlmsDataType.OctetString, values.Data);
          

            var list = new System.Collections.Generic.List<ApduObject>() { blockNumber, data };
            var lstStructure = new ApduStructure(list);
            return new ApduObject(DlmsDataType.Structure, lstStructure);
        }
    }
}
