/*
 * Builds the DLMS argument that starts an image transfer: a structure holding the image id as an
 * octet string and the image size as a UInt32.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters
{
    public class InitiateImageTransferOptionsConverter : CustomDlmsTypeConverter<InitiateImageTransferOptions>
    {
        public InitiateImageTransferOptions Convert(ApduObject data, DlmsManager manager)
        {
            // Reading is not supported, so every APDU converts to null.
            return null;
        }

        public ApduObject Convert(InitiateImageTransferOptions values, DlmsManager manager)
        {
            // ASCII encoding turns each non-ASCII character into '?', and a null Id throws
            // ArgumentNullException.
            var id = new ApduObject(DlmsDataType.OctetString, System.Text.Encoding.ASCII.GetBytes(values.Id));
            var size = new ApduObject(DlmsDataType.UInt32, values.Size); 
            var list = new System.Collections.Generic.List<ApduObject>() { id, size };
            var lstStructure = new ApduStructure(list);
            return new ApduObject(DlmsDataType.Structure, lstStructure);
        }
    }
}
