/*
 * Adds a zip stream extension that stores one FileRecord as a single entry, named after the record
 * (or empty when the name is null) and stamped with the current local time.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace PrinoFen.ViewModels.GroupOperations;

public static class ZipExt
{
    public static async Task Add(this ZipOutputStream stream, FileRecord record)
    {
        ZipEntry entry = new (record.Name ?? "")
        {
            DateTime = DateTime.Now 
        };

        stream.PutNextEntry(entry);
        using MemoryStream fms = new (record.Data);
        await fms.CopyToAsync(stream);
        stream.CloseEntry();
    }
}
