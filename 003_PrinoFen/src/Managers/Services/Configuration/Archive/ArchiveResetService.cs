/*
 * Resets one or more profile objects on the meter in order by executing a method on each.
 * Progress, failure and success are reported on the status panel.
 */
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.Archive;

public class ArchiveResetService
{
    public async Task<bool> Reset(SpodesObject[] profiles, MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ResetBegin);
        
        try
        {
            // Stops at the first profile that is missing or fails, and profiles earlier in the
            // array have already been reset by then. An empty array resets nothing and still
            // reports success.
            foreach (var profileObject in profiles)
            {
                var profile = instance.Manager.Objects.GetObject<DlmsProfileGeneric>(profileObject);
                if (profile is null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                var result = await profile.Execute(instance.Manager, 1);
                
                if (!result.IsOk)
                {
                    StatusPanelHelper.Send(StringResources.ResetError);
                    return false;
                }
            }
            
            StatusPanelHelper.Send(StringResources.ResetFinish);
            return true;
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ResetError);
            return false;
        }
    }
}
