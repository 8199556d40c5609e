/*
 * Builds the set request that carries the first data block of a value. The frame is, in order, the
 * SetRequest tag, sub-tag 2, the invoke-id byte, the attribute descriptor for the given object
 * type, OBIS code and attribute index, and finally the data block's own encoding.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Get
{
    public class SetRequestWithFirstDataBlock : BaseAPDU, ISetRequest
    {
        public SetRequestWithFirstDataBlock(DlmsSession session, ObjectType objectType, string obis, byte attributeIndex, DataBlockSA value) 
        {
            Tag = CommandTag.SetRequest;
            SubTag = 2;
            CosemAttributeDescriptor = new CosemAttributeDescriptor(objectType, obis, attributeIndex, null);
            Value = value;
        }
        public CosemAttributeDescriptor CosemAttributeDescriptor { get; }
        public byte SubTag { get; }
        public DataBlockSA Value { get;}        
        /// <summary>
        /// A default invoke id is created for each instance and serialised as a single byte in the
        /// frame header.
        /// </summary>
        public InvokeIdAndPriority InvokeIdAndPriority { get; } = new InvokeIdAndPriority();

        public List<byte> GetData()
        {
            return new List<byte>() { (byte)Tag, SubTag, InvokeIdAndPriority.GetData(), 
                 }.Concat(CosemAttributeDescriptor.GetData())
            .Concat(Value.GetData()).ToList();
        }

        public string GetDescription()
        {
            return string.Format("SetRequest FirstDataBlock {0}/{1}", CosemAttributeDescriptor.Obis, CosemAttributeDescriptor.AttributeIndex);
        }
    }
}
