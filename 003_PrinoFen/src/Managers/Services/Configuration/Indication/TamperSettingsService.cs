/*
 * Sends and fetches tamper settings for the meter through the current driver's
 * TamperSettingsService, posting begin, finish and error messages to the status panel. Both
 * methods look the service up on instance.Manager.CurrentDriver.Services each time they run, so
 * the driver that is current at the moment of the call is the one used. Results come back as true
 * or false from Write and as a model or null from Update.
 */
namespace PrinoFen.Managers.Services.Configuration.Indication
{
    public class TamperSettingsService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.TamperSettingsModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                // If instance itself is null, this access throws inside the try, and the catch
                // reports it as a write error instead of unsupported.
                if (instance.Manager?.CurrentDriver?.Services?.TamperSettingsService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.TamperSettingsService.Write(instance.Manager, model))
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteError);
                    return false;
                }

                Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteFinish);
                return true;

            }
            catch (Exception)
            {

                Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteError);

            }
            return false;
        }

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.TamperSettingsModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.TamperSettingsService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // A null or non-TamperSettingsModel result gives ReadError and null, the same
                // outcome the caller sees after an exception.
                if (await instance.Manager.CurrentDriver.Services.TamperSettingsService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.TamperSettingsModel model)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadError);
                    return null;
                }

                Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadFinish);
                return model;

            }
            catch (Exception)
            {

                Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadError);

            }
            return null;

        }
    }
}
