/*
 * Models a MAC address setup object exposing only the address, attribute 2, read as an octet
 * string and turned into a string by the converter; writing it requires authenticated access.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class DlmsMacAddressSetup : DlmsObject
{
    public override string Obis { get; set; }

    public override Client.DlmsObjectModels.SpodesObject SpodesObject { get; set; }

    public override ObjectType ObjectType { get => ObjectType.MacAdressSetup; }

    public DlmsAttribute<string> MacAddress { get; internal set; } = new DlmsAttribute<string>(Client.Apdu.DlmsDataType.OctetString, 2, new OctetStringToMacTypeConverter(), AccessMode.AuthenticatedReadWrite);

    public DlmsMacAddressSetup(string obis, Client.DlmsObjectModels.SpodesObject spodesObject)
    {
        this.Obis = obis;
        this.SpodesObject = spodesObject;
    }
}
