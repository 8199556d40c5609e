using Dlms.Client.DlmsCommands;

namespace Dlms.Client.Apdu;

/// <summary>
/// Cosem-Attribute-Descriptor followed by the access selection of GET and SET requests.
/// </summary>
public class CosemAttributeDescriptor
{
    public ObjectType ObjectType { get; }
    public string Obis { get; }
    public byte AttributeIndex { get; }
    public SelectiveAccessDescriptor? SelectiveAccessDescriptor { get; }

    public CosemAttributeDescriptor(ObjectType objectType, string obis, byte attributeIndex,
        SelectiveAccessDescriptor? selectiveAccessDescriptor)
    {
        ObjectType = objectType;
        Obis = obis;
        AttributeIndex = attributeIndex;
        SelectiveAccessDescriptor = selectiveAccessDescriptor;
    }

    /// <summary>
    /// Class id (2 bytes), instance id (the six decimal OBIS fields), attribute id, then 00 or
    /// 01 + the selective access.
    /// </summary>
    public List<byte> GetData()
    {
        var data = new List<byte>();
        data.AddUint16ValueWithoutSize((ushort)ObjectType);
        data.AddRange(Obis.Split('.').Select(byte.Parse));
        data.Add(AttributeIndex);
        if (SelectiveAccessDescriptor == null)
        {
            data.Add(0);
        }
        else
        {
            data.Add(1);
            data.AddRange(SelectiveAccessDescriptor.GetData());
        }
        return data;
    }
}
