/*
 * Models a push setup object. The OBIS code and SpodesObject come from the constructor. It exposes
 * attribute 3 as a structure converted to PushSendDestinationAndMethod, attribute 6 as the retry
 * count in UInt8 and attribute 7 as the repetition delay in UInt16, all read-write.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsPushSetup : DlmsObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.PushSetup;

        public DlmsAttribute<PushSendDestinationAndMethod> SendDestinationAndMethod { get; set; } = new(DlmsDataType.Structure, 3, new PushSendDestinationAndMethodConverter(), AccessMode.ReadWrite);
        public DlmsAttribute<byte> NumberOfRetries { get; set; } = new(DlmsDataType.
            UInt8, 6, null, AccessMode.ReadWrite);
        public DlmsAttribute<ushort> RepetitionDelay { get; set; } = new(DlmsDataType.
            UInt16, 7, null, AccessMode.ReadWrite);

        public DlmsPushSetup(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
