/*
 * Runs firmware updates for two image-transfer targets through two BaseStemUpdateService
 * instances, and relays their progress events through its own event. Update takes the first image
 * for each target and finishes the first target before starting the second. It stops at the first
 * failure.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemUpdateService : IUpdateService
{
    public event Action<UpdateProgress>? UpdateProgress;
    /// <summary>
    /// The first target also receives a verifying-status object and a five-minute span. The second
    /// gets a three-minute span and no status object.
    /// </summary>
    private BaseStemUpdateService _updatePuService = new(SpodesObject.PuImageTransfer, TimeSpan.FromMinutes(5), SpodesObject.FirmwareVerifyingStatus);
    private BaseStemUpdateService _updateMiService = new(SpodesObject.MiImageTransfer, TimeSpan.FromMinutes(3));

    public StemUpdateService()
    {
        // Subscribing in the constructor means listeners of this class's event get progress from
        // either inner service for as long as this instance lives.
        _updatePuService.UpdateProgress += this.InternalUpdateProgress;
        _updateMiService.UpdateProgress += this.InternalUpdateProgress;
    }

    private void InternalUpdateProgress(UpdateProgress obj)
    {
        this.UpdateProgress?.Invoke(obj);
    }

    public async Task<bool> Update(DlmsManager dlmsManager, UpdateFirmwareImage[] images)
    {
        // Images for other targets, and any later image for the same target, are ignored. If
        // neither target has an image, Update returns true without contacting the meter.
        var puFirmware = images.FirstOrDefault(x => x.UpdateObject == SpodesObject.PuImageTransfer);
        var miFirmware = images.FirstOrDefault(x => x.UpdateObject == SpodesObject.MiImageTransfer);

        if (puFirmware != null)
        {
            if (!await _updatePuService.Update(dlmsManager, puFirmware.Data))
            {
                return false;
            }
        }

        if (miFirmware != null)
        {
            if (!await _updateMiService.Update(dlmsManager, miFirmware.Data))
            {
                return false;
            }
        }

        return true;
    }
}
