/*
 * Builds, for writing only, a DLMS array of (key id enum, wrapped key octet string) structures
 * from GlobalKeyTransferOptions, and decoding always returns null. Suite 0 wraps each key with AES
 * key wrapping under the KEK. Suite 3 wraps it with Kuznechik key export, using an IV built from
 * the session's system title and KEK invocation counter. Keys for any other suite are skipped,
 * which leaves an empty array.
 */
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.KuznCtr;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class GlobalKeyTransferOptionsConverter : CustomDlmsTypeConverter<GlobalKeyTransferOptions>
{
    public GlobalKeyTransferOptions Convert(ApduObject data, DlmsManager manager)
    {
        return null;
    }

    public ApduObject Convert(GlobalKeyTransferOptions value, DlmsManager manager)
    {
        // An empty key set gives null, not an empty array.
        if (value.Keys.Count == 0)
            return null;
        List<ApduObject> objs = new List<ApduObject>(value.Keys.Count);
       
        foreach (var key in value.Keys)
        {
            if(value.Suite == SecuritySuite.Suite0)
            {
                byte[] encKey = AesKeyWrapping.Encrypt(value.KEK, key.Value);
                var encObj = new ApduObject(DlmsDataType.OctetString, encKey);
                objs.Add(new ApduObject(DlmsDataType.Structure,new ApduStructure(new List<ApduObject>() { new ApduObject(DlmsDataType.Enum, key.Key), encObj })));      
            }
            else if(value.Suite == SecuritySuite.Suite3)
            {
                // The IV is the system title, then the counter bytes reversed from BitConverter
                // order, then four zero bytes.
                List<byte> iv = new List<byte>(manager.Client.Session.Cipher.SystemTitle);
                var counter = BitConverter.GetBytes(manager.Client.Session.Cipher.KekInvocationCounter).Reverse();
                iv.AddRange(counter);
                iv.AddRange(new byte[4]);
                // The KEK is split at byte 32: the bytes after 32 are passed first and the first
                // 32 bytes second.
                byte[] encKey = KuznechikKeyWrapping.Export(iv.ToArray(), key.Value, value.KEK.Skip(32).ToArray(), value.KEK.Take(32).ToArray());
                // The same counter bytes used in the IV are prefixed to the wrapped key.
                var encObj = new ApduObject(DlmsDataType.OctetString, counter.Concat(encKey).ToArray());
                objs.Add(new ApduObject(DlmsDataType.Structure, new ApduStructure(new List<ApduObject>() { new ApduObject(DlmsDataType.Enum, key.Key), encObj })));
                // The counter is incremented only after both uses, once per key, so each key in
                // the array is wrapped with a different IV.
                manager.Client.Session.Cipher.KekInvocationCounter++;
            }
        }

     
        
        return new ApduObject(DlmsDataType.Array, new ApduStructure(objs));
    }
}
