/*
 * Builds the Get-Request-Normal APDU that reads one attribute: the constructor fixes tag and
 * subtype and packs object type, logical name, attribute index and optional selective access into
 * one descriptor, and GetData writes the header bytes before that descriptor.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;

namespace Dlms.Client.DlmsCommands.Get;

/// <summary>
/// Get-Request-Normal: one attribute, optionally with selective access.
/// </summary>
public class GetRequestNormal : BaseAPDU
{
    public InvokeIdAndPriority InvokeIdAndPriority { get; } = new();
    public CosemAttributeDescriptor CosemAttributeDescriptor { get; }
    public CommandSubType SubTag { get; }

    public GetRequestNormal(DlmsSession session, ObjectType objectType, string obis, byte attributeIndex,
        SelectiveAccessDescriptor? selectiveAccessDescriptor)
    {
        Tag = CommandTag.GetRequest;
        SubTag = CommandSubType.Normal;
        CosemAttributeDescriptor = new CosemAttributeDescriptor(objectType, obis, attributeIndex, selectiveAccessDescriptor);
    }

    public string GetDescription()
    {
        // For example, logical name 1.0.1.8.0.255 with attribute 2 gives "GetRequest Normal
        // 1.0.1.8.0.255/2".
        return $"GetRequest Normal {CosemAttributeDescriptor.Obis}/{CosemAttributeDescriptor.AttributeIndex}";
    }

    public List<byte> GetData()
    {
        // Tag, subtype, invoke-id and priority, then the descriptor with its access selection.
        var data = new List<byte> { (byte)Tag, (byte)SubTag, InvokeIdAndPriority.GetData() };
        data.AddRange(CosemAttributeDescriptor.GetData());
        return data;
    }
}
