/*
 * Contract for a firmware update from an array of images through a DlmsManager, with progress
 * raised as an event.
 */
using System;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;

namespace Dlms.InteractionLevel.DriverSystem.Services
{
    public interface IUpdateService
    {
        Task<bool> Update(DlmsManager dlmsManager, UpdateFirmwareImage[] images);
        event Action<UpdateProgress> UpdateProgress;
    }
}
