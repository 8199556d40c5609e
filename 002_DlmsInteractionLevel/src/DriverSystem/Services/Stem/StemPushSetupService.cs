/*
 * Reads and writes push delivery settings from the push setup object: the repetition delay, the
 * number of retries, and the destination with its method. Read also fetches the push state from a
 * separate data object. Write takes a PushSetupModel without the state, so the state is never sent
 * back.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Push;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemPushSetupService : IPushSetupService
    {
        public async Task<PushSetupModelWithState> Read(DlmsManager dlmsManager)
        {
            PushSetupModelWithState result = new PushSetupModelWithState();
            DlmsPushSetup? pushSetup = dlmsManager.Objects.GetObject<DlmsPushSetup>(SpodesObject.PushSetup);
            // Either object may be missing; its fields then keep the model's defaults while the
            // rest is still read.
            if (pushSetup != null)
            {
                if (!await pushSetup.RepetitionDelay.Read(pushSetup, dlmsManager, result.RepetitionDelay))
                {
                    return null;
                }

                if (!await pushSetup.NumberOfRetries.Read(pushSetup, dlmsManager, result.NumberOfRetries))
                {
                    return null;
                }

                if (!await pushSetup.SendDestinationAndMethod.Read(pushSetup, dlmsManager, result.SendDestinationAndMethod))
                {
                    return null;
                }
            }

            // The state is read after the setup attributes, so a failed setup read leaves it
            // unrequested.
            DlmsData<PushState>? pushState = dlmsManager.Objects.GetObject<DlmsData<PushState>>(SpodesObject.PushState);
            if (pushState != null)
            {
                if (!await pushState.Value.Read(pushState, dlmsManager, result.State))
                {
                    return null;
                }
            }

            return result;
        }

        public async Task<bool> Write(DlmsManager dlmsManager, PushSetupModel model)
        {
            DlmsPushSetup? pushSetup = dlmsManager.Objects.GetObject<DlmsPushSetup>(SpodesObject.PushSetup);
            if (pushSetup != null)
            {
                // Writes run in the same order as the reads and stop at the first failure, keeping
                // earlier writes on the meter; a missing push setup object counts as success.
                if (!await pushSetup.RepetitionDelay.WriteIfAvailable(pushSetup, dlmsManager, model.RepetitionDelay))
                {
                    return false;
                }

                if (!await pushSetup.NumberOfRetries.WriteIfAvailable(pushSetup, dlmsManager, model.NumberOfRetries))
                {
                    return false;
                }

                if (!await pushSetup.SendDestinationAndMethod.WriteIfAvailable(pushSetup, dlmsManager, model.SendDestinationAndMethod))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
