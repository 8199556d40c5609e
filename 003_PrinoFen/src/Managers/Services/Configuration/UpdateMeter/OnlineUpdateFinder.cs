/*
 * Asks an HTTP firmware service whether an update exists for a meter, then downloads and unpacks
 * the chosen images. FindFirmware sends the serial and both versions and returns the offered Title
 * and Id. GetFirmwares sends that Id together with a fresh RSA public key. Each returned image is
 * recovered with the matching private key and AES, then handed to ParseFirmware using the format
 * name the server reports.
 */
using System.Net.Http.Json;
using System.Net.Http;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;
using System;
using System.Net;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;
using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter
{
    public class OnlineUpdateFinder
    {
        string _baseUrl = "http://firmware.example:30990";

        public async Task<DeviceUpdateVersions> FindFirmware(string puVersion, string miVersion, string serial)
        {
            var client = new HttpClient();
            var url = $"{_baseUrl}/update?Serial={serial}&PuVersion={puVersion}&MiVersion={miVersion}";
            GetAvailableUpdateQueryResponse response;
            try
            {
                response = await client.GetFromJsonAsync<GetAvailableUpdateQueryResponse>(url);
            }
            catch (HttpRequestException ex)
            {
                // A 404 is read as "no update available" and returns null silently. Other HTTP
                // failures also show an error on the status panel.
                if (ex.StatusCode != HttpStatusCode.NotFound)
                    PrinoFen.Helpers.StatusPanelHelper.Send(Assets.StringResources.UpdateFindError);
                return null;
            }
            catch (Exception)
            {
                return null;
            }

            if (response == null)
                return null;

            return new DeviceUpdateVersions(response.Title, response.Id);
        }

        /// <summary>
        /// Recovers the plain image. The RSA key is used with OAEP to decrypt EncryptedKey; its MD5
        /// hash becomes the 16-byte AES key, used with the sent IV. The result keeps the original
        /// key and IV but has Data replaced by the decrypted bytes. Null input passes through, so a
        /// missing PU or MI part simply produces no image.
        /// </summary>
        UserKeyEncryptionData Encrypt(RSACryptoServiceProvider rsa, UserKeyEncryptionData encryptionData)
        {
            if (encryptionData == null)
                return encryptionData;

            var md5Key = rsa.Decrypt(encryptionData.EncryptedKey, true);

            using (HashAlgorithm md5Hash = MD5.Create())
            using (Aes RMIJKey = Aes.Create())
            {
                RMIJKey.Key = md5Hash.ComputeHash(md5Key);
                RMIJKey.IV = encryptionData.IV;
                ICryptoTransform encryptor = RMIJKey.CreateDecryptor(RMIJKey.Key, RMIJKey.IV);
                using var ms = new MemoryStream(encryptionData.Data);
                using var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Read);
                using var output = new MemoryStream();

                cs.CopyTo(output);
                return new UserKeyEncryptionData(output.ToArray(), encryptionData.EncryptedKey, encryptionData.IV);
            }
        }

        public async Task<UpdateFirmwareImage[]> GetFirmwares(string id)
        {
            var client = new HttpClient();
            // A new 2048-bit key pair is made for each call, and only this instance holds the
            // private key needed later by Encrypt.
            using var rsa = new RSACryptoServiceProvider(2048);

            var rsaPublicKey = Convert.ToBase64String(rsa.ExportCspBlob(false));
            // The CSP blob is base64-encoded and then URL-safe encoded without padding so that it
            // can go into the query string.
            var url = $"{_baseUrl}/update/Firmware?Id={UrlBase64.Encode(id, PaddingPolicy.Discard)}&PublicKey={UrlBase64.Encode(rsaPublicKey, PaddingPolicy.Discard)}";
            // Unlike FindFirmware, request and deserialization errors are not caught here and
            // reach the caller.
            var response = await client.GetFromJsonAsync<GetFirmwareForUpdateResponse>(url);

            if (response == null)
                return null;

            var mi = Encrypt(rsa, response.MI?.EncryptedImage);
            var pu = Encrypt(rsa, response.PU?.EncryptedImage);

            var list = new List<UpdateFirmwareImage>();
            // The PU image is always listed before the MI image.
            if (pu != null)
                list.Add(new UpdateFirmwareImage(SpodesObject.PuImageTransfer, pu.ParseFirmware(response.PU.FileFormat)));
            if (mi != null)
                list.Add(new UpdateFirmwareImage(SpodesObject.MiImageTransfer, mi.ParseFirmware(response.MI.FileFormat)));

            return list.ToArray();
        }
    }
}
