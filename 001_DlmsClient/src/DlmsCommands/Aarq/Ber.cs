/*
 * Provides the tag-length-value encoding with a single-byte length used by the association
 * elements. Create writes the tag, the length and the content. BerPackage consumes one such
 * element from the front of a byte list.
 */
using Dlms.Client.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public static class BerHelper
    {
        public static List<byte> Create(byte id, IList<byte> data)
        {
            var res = new List<byte>(data.Count + 2)
            {
                id,
                (byte)data.Count
            };
            res.AddRange(data);
            return res;
        }
    }

    public class BerPackage
    {
        public byte Tag { get; set; }
        public List<byte> Data { get; set; }
        public BerPackage(IList<byte> data)
        {
            // The list passed in is consumed, so after construction it starts at the next element.
            Tag = data.Pop();
            Data = data.Pop(data.Pop()).ToList();
        }
    }
}
