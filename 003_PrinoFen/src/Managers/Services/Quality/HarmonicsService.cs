/*
 * Reads the current harmonic profile through the active driver's quality service and reports
 * progress on the status panel. Each call sends a begin message and then an outcome message. It
 * returns null for an unsupported driver, for an empty result and for any exception raised during
 * the read.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Quality;
using PrinoFen.Helpers;
using PrinoFen.Assets;

namespace PrinoFen.Managers.Services.Quality
{
    public class HarmonicsService
    {
        public async Task<CurrentHarmonicProfile> Update(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);

            try
            {
                // A null anywhere in the chain from Manager to the service is treated as an
                // unsupported driver rather than as a failure.
                var qualityValuesService = instance.Manager?.CurrentDriver?.Services?.QualityValuesService;

                if (qualityValuesService is null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);

                    return null;
                }
                else
                {
                    var harmonicProfile = await qualityValuesService.ReadHarmonicProfile(instance.Manager);

                    if (harmonicProfile == null)
                    {
                        StatusPanelHelper.Send(StringResources.ReadError);

                        return null;
                    }

                    StatusPanelHelper.Send(StringResources.ReadFinish);

                    return harmonicProfile;
                }
            }
            catch
            {
                // Exceptions from the read are swallowed here, so callers see only null and the
                // status message.
                StatusPanelHelper.Send(StringResources.ReadError);

                return null;
            }
        }
    }
}
