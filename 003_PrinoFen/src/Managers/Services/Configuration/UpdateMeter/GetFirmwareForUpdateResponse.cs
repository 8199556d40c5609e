/*
 * Pairs two firmware descriptions, PU and MI, each with its own file name, format and encrypted
 * image.
 */
using System.Diagnostics.CodeAnalysis;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter;

[SuppressMessage("ReSharper", "NotAccessedPositionalProperty.Local")]
[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
internal record GetFirmwareForUpdateResponse(FirmwareDto PU, FirmwareDto MI);
