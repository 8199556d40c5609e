/*
 * Describes one firmware image by file name and file format, with the image itself held as
 * encrypted data.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter;

[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
[SuppressMessage("ReSharper", "NotAccessedPositionalProperty.Local")]
internal record FirmwareDto(
    string FileName, 
    string FileFormat, 
    UserKeyEncryptionData EncryptedImage);
