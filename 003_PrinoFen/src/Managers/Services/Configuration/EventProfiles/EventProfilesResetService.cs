/*
 * Resets the event profile objects passed in, one by one, by executing a method on each profile
 * taken from the meter's object list. Start, failure and success are reported on the status panel.
 */
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;

namespace PrinoFen.Managers.Services.Configuration.EventProfiles;

public class EventProfilesResetService
{
    public async Task<bool> Reset(SpodesObject[] profiles, MeterManager instance)
    {
        StatusPanelHelper.Send(StringResources.ResetBegin);
        
        try
        {
            // The first missing or failing profile ends the loop with false, and the profiles
            // before it stay reset. A null array throws inside the try and is reported as a reset
            // error.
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
