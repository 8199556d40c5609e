namespace Dlms.Client.KuznCtr;

// делает key wrapping операцию для назначения клиентам уникального ключа аутентификации и шифрования

/*
    Key wrapping
    1. Поучение 128-битной маски IV (+96 бит - рандом) + 32 бит (0000 0001) 
    2. Шифрование ключей MasterKEK = (MasterKEK||KMAC_Master_Key)(string) CTR-ACPKM_section_6.3 
    3. Итоговое сообщение  
 */
public static class KuznechikKeyWrapping
{
    // Key wrapping
    public static byte[] Export(byte[] iv, byte[] keyForExport, byte[] KExpMac, byte[] KExpEnc)
    {
        // The tag covers the first 12 IV bytes together with the key, and a full 16-byte tag is
        // kept.
        var temp1 = KuznechikCMAC.ComputeCmac(KExpMac, iv.Take(12).Concat(keyForExport).ToArray(), 16);
        var ctr = new KuznechikCTR(iv, KExpEnc);

        // The output is the encrypted key followed by the encrypted tag.
        var result = ctr.Encrypt(keyForExport.Concat(temp1).ToArray());

        return result;
    }

    public static byte[] Import(byte[] iv, byte[] KExpMac, byte[] KExpEnc, byte[] keyForDecrypt)
    {
        var ctr = new KuznechikCTR(iv, KExpEnc);
        var layer1 = ctr.Decrypt(keyForDecrypt);

        var temp2 = KuznechikCMAC.ComputeCmac(KExpMac, iv.Take(12).Concat(layer1.Take(64)).ToArray(), 16);
        // Treats the first 64 decrypted bytes as the key and the rest as the tag, and returns null
        // if the tag does not match.
        if (!layer1.Skip(64).ToArray().SequenceEqual(temp2)) return null;

        var temp1 = layer1.Take(64).ToArray();
        return temp1;
    }
}
