/*
 * Finds and supplies meter firmware from a local zip archive, not from a server. Init must run
 * first: it unpacks the archive, deserializing "manifest.json" into _manifest and keeping every
 * other entry in _frmws under its entry name. FindFirmware then picks a manifest record whose
 * version limits and serial ranges match the meter and returns its Title and Id. GetFirmwares
 * takes that Id, looks up the record's PU and MI file names in _frmws and parses them into images.
 * Until Init has loaded a manifest, both lookups return null.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;
using Dlms.Client.DlmsObjectModels;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter
{
    public class OfflineUpdateFinder
    {
        /// <summary>
        /// Stays null until Init reads a "manifest.json" entry, so an archive without one makes
        /// every lookup return null.
        /// </summary>
        UpdateManifest _manifest;

        public async Task<DeviceUpdateVersions> FindFirmware(string puVersion, string miVersion, string serial)
        {
            if (_manifest == null)
                return null;

            // A version or serial that fails to parse means no match rather than an exception.
            if (!Version.TryParse(puVersion, out var pu) ||
                !Version.TryParse(miVersion, out var mi) ||
                !int.TryParse(serial, out var intSerial))
                return null;

            // A null bound is not checked, so a record with no limits matches every version.
            // Sorting by Priority and taking the last entry picks the highest priority; among
            // equal priorities the stable OrderBy keeps manifest order, so the record listed later
            // wins. For example, priorities 1, 5, 5 select the second record with 5.
            var record = _manifest.Records
                .Where(x => (x.MaxPuVersion == null || pu <= x.MaxPuVersion) &&
                    (x.MinPuVersion == null || pu >= x.MinPuVersion) &&
                    (x.MaxMiVersion == null || mi <= x.MaxMiVersion) &&
                    (x.MinMiVersion == null || mi >= x.MinMiVersion) &&
                    (x.IsInSerialRange(intSerial)))
                .OrderBy(x => x.Priority)
                .LastOrDefault();

            if (record == null)
                return null;

            return new DeviceUpdateVersions(record.Title, record.Id);
        }

        public async Task<UpdateFirmwareImage[]> GetFirmwares(string id)
        {
            // The id is compared exactly against the manifest Id, which is the value FindFirmware
            // returned.
            var record = _manifest?.Records.FirstOrDefault(x => x.Id == id);
            if (record == null)
                return null;

            var list = new List<UpdateFirmwareImage>();
            if (record.PuFirmware != null)
                list.Add(new UpdateFirmwareImage(SpodesObject.PuImageTransfer, FirmwareHelper.ParseFirmware(record.PuFirmware, _frmws[record.PuFirmware])));
            if (record.MiFirmware != null)
                list.Add(new UpdateFirmwareImage(SpodesObject.MiImageTransfer, FirmwareHelper.ParseFirmware(record.MiFirmware, _frmws[record.MiFirmware])));

            return list.ToArray();
        }

        public async Task<bool> Init(string filePath)
        {
            if (!File.Exists(filePath))
                return false;

            // Both fields are reset before reading, so a failed or partial read never leaves data
            // from an earlier archive behind.
            _frmws = new();
            _manifest = null;

            using var zipStream = new ZipInputStream(File.OpenRead(filePath)) { Password = "<zip-password>" };
            ZipEntry theEntry;
            while ((theEntry = zipStream.GetNextEntry()) != null)
            {
                // Only an entry whose full name is exactly "manifest.json" counts as the manifest;
                // the same name inside a folder is stored as a firmware file.
                if (theEntry.Name == "manifest.json")
                {
                    using (var streamWriter = new MemoryStream())
                    {
                        int size = 2048;
                        byte[] data = new byte[2048];
                        // ReadAsync on the zip stream returns 0 at the end of the current entry,
                        // not at the end of the archive, so this loop copies exactly one entry.
                        while (true)
                        {
                            size = await zipStream.ReadAsync(data, 0, data.Length);
                            if (size > 0)
                                await streamWriter.WriteAsync(data, 0, size);
                            else
                                break;
                        }

                        _manifest = JsonSerializer.Deserialize<UpdateManifest>(System.Text.Encoding.UTF8.GetString(streamWriter.ToArray()));
                    }
                    // Skips the firmware branch below so the manifest is not also stored in
                    // _frmws.
                    continue;
                }

                using (var streamWriter = new MemoryStream())
                {
                    int size = 2048;
                    byte[] data = new byte[2048];
                    while (true)
                    {
                        size = await zipStream.ReadAsync(data, 0, data.Length);
                        if (size > 0)
                            await streamWriter.WriteAsync(data, 0, size);
                        else
                            break;
                    }

                    // Dictionary.Add throws on a duplicate key, so two entries with the same name
                    // make Init fail with an exception.
                    _frmws.Add(theEntry.Name, streamWriter.ToArray());
                }
            }

            return true;
        }

        /// <summary>
        /// Keyed by zip entry name and holding the unpacked bytes; filled only by Init.
        /// </summary>
        Dictionary<string, byte[]> _frmws = new Dictionary<string, byte[]>();

        class UpdateManifest
        {
            public List<UpdateManifestRecord> Records { get; set; } = new List<UpdateManifestRecord>();
        }

        class UpdateManifestRecord
        {
            /// <summary>
            /// Reads SerialRange as a ';'-separated union of intervals, where '[' and ']' include a
            /// bound and '(' and ')' exclude it. Returns true as soon as one interval holds the
            /// serial.
            /// </summary>
            public bool IsInSerialRange(int serial)
            {
                // An empty range matches no serial, so such a record is never chosen by
                // FindFirmware.
                if (string.IsNullOrEmpty(SerialRange))
                    return false;

                var ranges = SerialRange.Split(';');
                foreach (var r in ranges)
                {
                    // "(,)" is the unbounded interval and matches every serial.
                    if (r == "(,)")
                        return true;

                    var isMinInclusive = r.First() == '[';
                    var isMaxInclusive = r.Last() == ']';

                    var values = r.Replace("[", "")
                        .Replace("]", "")
                        .Replace("(", "")
                        .Replace(")", "")
                        .Split(',', StringSplitOptions.RemoveEmptyEntries);

                    // Both bounds are empty, as in "[,]", so the interval is unbounded.
                    if (values.Length == 0)
                        return true;

                    if (values.Length == 1)
                    {
                        var serialValue = int.Parse(values[0]);
                        // A comma right after the opening bracket means the lower bound is
                        // missing. For "(,100]", serial 100 matches and 101 does not. Otherwise
                        // only the lower bound is given, as in "(50,)", where 50 fails and 51
                        // matches.
                        if (r[1] == ',')
                        {
                            if (isMaxInclusive)
                            {
                                if (serial <= serialValue)
                                    return true;
                            }
                            else
                            {
                                if (serial < serialValue)
                                    return true;
                            }
                        }
                        else
                        {
                            if (isMinInclusive)
                            {
                                if (serial >= serialValue)
                                    return true;
                            }
                            else
                            {
                                if (serial > serialValue)
                                    return true;
                            }
                        }
                    }

                    if (values.Length == 2)
                    {
                        var serialValue1 = int.Parse(values[0]);
                        var serialValue2 = int.Parse(values[1]);

                        // For "[10,20)", serial 10 gives true for both checks and 20 fails the max
                        // check. A non-numeric bound makes int.Parse throw.
                        var minValue = isMinInclusive ? serial >= serialValue1 : serial > serialValue1;
                        var maxValue = isMaxInclusive ? serial <= serialValue2 : serial < serialValue2;

                        if (minValue && maxValue)
                            return true;
                    }
                }

                return false;
            }

            public string Id { get; set; }
            public string Title { get; set; } = string.Empty;
            public string PuFirmware { get; set; }
            public string MiFirmware { get; set; }
            /// <summary>
            /// Higher values win when more than one record matches the meter.
            /// </summary>
            public int Priority { get; set; }
            public string SerialRange { get; set; } = string.Empty;
            public Version MinMiVersion { get; set; }
            public Version MaxMiVersion { get; set; }
            public Version MinPuVersion { get; set; }
            public Version MaxPuVersion { get; set; }
        }
    }
}
