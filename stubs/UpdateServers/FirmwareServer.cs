// Stand-in for the meter firmware server (OnlineUpdateFinder's base URL http://firmware.example:30990), a server that can't be had here.
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UpdateServers;

/// <summary>
/// Offers one update for NME meters: a main-unit (PU) image of <see cref="PuVersion"/>, sent as
/// Intel HEX, and a measuring-module (MI) image of <see cref="MiVersion"/>, sent as plain bytes.
/// The host name firmware.example must resolve to 127.0.0.1 (see .ci/run).
/// </summary>
public class FirmwareServer : HttpStandIn
{
    public const int DefaultPort = 30990;

    private const int ImageLength = 1000;

    public FirmwareServer(Version puVersion, Version miVersion, int port = DefaultPort) : base(port, null)
    {
        PuVersion = puVersion;
        MiVersion = miVersion;
    }

    public Version PuVersion { get; }

    public Version MiVersion { get; }

    private string Id => $"NME-{PuVersion}-{MiVersion}";

    protected override Response Answer(Request request) => request.Path switch
    {
        "/update" => Find(request.Query),
        "/update/Firmware" => Firmware(request.Query),
        _ => Response.NotFound,
    };

    /// <summary>
    /// GET /update?Serial=…&amp;PuVersion=…&amp;MiVersion=…: the update's Id and Title when either
    /// version of the meter is older than the one on offer; 404 (no update) otherwise.
    /// </summary>
    private Response Find(NameValueCollection query)
    {
        if (string.IsNullOrEmpty(query["Serial"]) ||
            !Version.TryParse(query["PuVersion"], out var pu) ||
            !Version.TryParse(query["MiVersion"], out var mi))
            return Response.BadRequest;

        if (pu >= PuVersion && mi >= MiVersion)
            return Response.NotFound;

        return Json(new { Id, Title = $"PU {PuVersion}, MI {MiVersion}" });
    }

    /// <summary>
    /// GET /update/Firmware?Id=…&amp;PublicKey=… (both URL-safe base64 of UTF-8 text without
    /// padding; the key is the base64 of an RSA public key blob): both images, each encrypted with
    /// AES-CBC under the MD5 of a random secret, which travels RSA-OAEP encrypted with that key.
    /// </summary>
    private Response Firmware(NameValueCollection query)
    {
        string id;
        byte[] key;
        try
        {
            id = DecodeUrlBase64(query["Id"] ?? "");
            key = Convert.FromBase64String(DecodeUrlBase64(query["PublicKey"] ?? ""));
        }
        catch (FormatException)
        {
            return Response.BadRequest;
        }

        if (id != Id)
            return Response.NotFound;

        using var rsa = new RSACryptoServiceProvider();
        try
        {
            rsa.ImportCspBlob(key);
        }
        catch (CryptographicException)
        {
            return Response.BadRequest;
        }

        var pu = Encoding.ASCII.GetBytes(FirmwareImage.ToIntelHex(FirmwareImage.Make(PuVersion, ImageLength)));
        var mi = FirmwareImage.Make(MiVersion, ImageLength);
        return Json(new
        {
            PU = new { FileName = "pu.hex", FileFormat = "hex", EncryptedImage = Encrypt(rsa, pu) },
            MI = new { FileName = "mi.bin", FileFormat = "bin", EncryptedImage = Encrypt(rsa, mi) },
        });
    }

    private static object Encrypt(RSACryptoServiceProvider rsa, byte[] data)
    {
        var secret = RandomNumberGenerator.GetBytes(32);
        using var aes = Aes.Create();
        aes.Key = MD5.HashData(secret);
        aes.GenerateIV();
        return new
        {
            Data = aes.EncryptCbc(data, aes.IV),
            EncryptedKey = rsa.Encrypt(secret, true),
            IV = aes.IV,
        };
    }

    private static string DecodeUrlBase64(string text)
    {
        var base64 = text.Replace('-', '+').Replace('_', '/');
        return Encoding.UTF8.GetString(Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=')));
    }

    private static Response Json(object value) =>
        new(200, "application/json; charset=utf-8", JsonSerializer.SerializeToUtf8Bytes(value));
}
