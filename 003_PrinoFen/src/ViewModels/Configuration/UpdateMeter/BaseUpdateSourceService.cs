/*
 * Abstract view model base for firmware update sources: subclasses look up the update versions for
 * a device from two version strings and a serial, and list firmware images by id.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;
using PrinoFen.Managers.Services.Configuration.UpdateMeter;

namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

public abstract class BaseUpdateSourceService : ViewModelBase
{
    public abstract Task<DeviceUpdateVersions> FindFirmware(string puVersion, string miVersion, string serial);
    public abstract Task<UpdateFirmwareImage[]> GetFirmwares(string id);
}
