/*
 * Models an image-transfer object with a block size at attribute 2, an enable flag at 5 and a
 * status at 6. It has four methods, numbered 1 to 4, to initiate a transfer, send a block, verify
 * and activate. Methods 1 and 2 take structures that their converters build from option objects,
 * and methods 3 and 4 take an unsigned 32-bit value. All three attributes are
 * AuthenticatedReadWrite.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsImageTransfer : DlmsObject
    {
        //0-0:44.0.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.ImageTransfer;
        public DlmsAttribute<uint> ImageBlockSize { get; internal set; } = new DlmsAttribute<uint>(DlmsDataType.DoubleLongUnsigned, 2, null, AccessMode.AuthenticatedReadWrite);
        public DlmsAttribute<bool> ImageTransferEnabled { get; internal set; } = new DlmsAttribute<bool>(DlmsDataType.Boolean, 5, null, AccessMode.AuthenticatedReadWrite);
        /// <summary>
        /// Status is the only attribute with a converter, which maps the enum value to
        /// ImageTransferStatus.
        /// </summary>
        public DlmsAttribute<ImageTransferStatus> ImageTransferStatus { get; internal set; } = new DlmsAttribute<ImageTransferStatus>(DlmsDataType.Enum, 6, new ImageTransferStatusConverter(), AccessMode.AuthenticatedReadWrite);
        /// <summary>
        /// Unlike the attributes, the method properties have public setters, so callers can replace
        /// a method definition.
        /// </summary>
        public DlmsMethod<InitiateImageTransferOptions> InitiateImageTransfer { get; set; } = new DlmsMethod<InitiateImageTransferOptions>(DlmsDataType.Structure, 1, new InitiateImageTransferOptionsConverter(), MethodAccessMode.Access);
        public DlmsMethod<ImageBlockTransferOptions> ImageTransfer { get; set; } = new DlmsMethod<ImageBlockTransferOptions>(DlmsDataType.Structure, 2, new ImageBlockTransferOptionsConverter(), MethodAccessMode.Access);
        public DlmsMethod<uint> ImageVerify { get; set; } = new DlmsMethod<uint>(DlmsDataType.DoubleLongUnsigned, 3, null, MethodAccessMode.Access);
        public DlmsMethod<uint> ImageActivate { get; set; } = new DlmsMethod<uint>(DlmsDataType.DoubleLongUnsigned, 4, null, MethodAccessMode.Access);
        public DlmsImageTransfer(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
