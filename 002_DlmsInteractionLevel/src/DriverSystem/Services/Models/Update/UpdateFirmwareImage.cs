/*
 * Pairs the SpodesObject to update with the raw firmware bytes.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Update
{
    public record UpdateFirmwareImage(SpodesObject UpdateObject, byte[] Data); 
}
