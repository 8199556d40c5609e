/*
 * Builds a normal set request that writes one value to one attribute of a COSEM object, identified
 * by object type, OBIS code and attribute index. GetData concatenates the fixed header, the
 * attribute descriptor and the encoded value into one APDU body.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;

namespace Dlms.Client.DlmsCommands.Get;

public class SetRequestNormal : BaseAPDU, ISetRequest
{
    public InvokeIdAndPriority InvokeIdAndPriority { get; } = new();
    public CosemAttributeDescriptor CosemAttributeDescriptor { get; }
    public ApduObject Value { get; }

    public SetRequestNormal(DlmsSession session, ObjectType objectType, string obis, byte attributeIndex, ApduObject value)
    {
        Tag = CommandTag.SetRequest;
        SubTag = CommandSubType.Normal;
        CosemAttributeDescriptor = new CosemAttributeDescriptor(objectType, obis, attributeIndex, null);
        Value = value;
    }

    public string GetDescription()
    {
        // The description names only the OBIS code and attribute index, not the value being
        // written.
        return $"SetRequest Normal {CosemAttributeDescriptor.Obis}/{CosemAttributeDescriptor.AttributeIndex} ";
    }


    public CommandSubType SubTag { get; }

    /// <summary>
    /// Byte order: tag, sub-tag, one invoke-id/priority byte, then the descriptor bytes, then the
    /// value's own encoding.
    /// </summary>
    public System.Collections.Generic.List<byte> GetData()
    {
        var data = new System.Collections.Generic.List<byte> { (byte)Tag, (byte)SubTag, InvokeIdAndPriority.GetData() };
        data.AddRange(CosemAttributeDescriptor.GetData());
        data.AddRange(Value.GetData());
        return data;
    }
}
