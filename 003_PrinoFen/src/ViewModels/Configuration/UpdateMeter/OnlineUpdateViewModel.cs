/*
 * Firmware update source that forwards both lookups unchanged to a single online finder, which is
 * created together with the view model.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;
using PrinoFen.Managers.Services.Configuration.UpdateMeter;

namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

public class OnlineUpdateViewModel : BaseUpdateSourceService
{
    /// <summary>
    /// This finder is never initialized or replaced here, unlike the offline source's.
    /// </summary>
    private readonly OnlineUpdateFinder _finder = new();
    public override async Task<DeviceUpdateVersions> FindFirmware(string puVersion, string miVersion, string serial)
    {
        return await _finder.FindFirmware(puVersion, miVersion, serial);
    }

    public override async Task<UpdateFirmwareImage[]> GetFirmwares(string id)
    {
        return await _finder.GetFirmwares(id);
    }
}
