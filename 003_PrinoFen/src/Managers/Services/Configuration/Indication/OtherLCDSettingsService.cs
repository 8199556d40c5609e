/*
 * Moves an OtherLCDSettingsModel between the caller and the meter through the current driver's
 * OtherLCDSettings service, with status-panel messages around each transfer. Write and Update
 * follow one pattern: a begin message, a null check on the service chain, an awaited driver call,
 * then a finish or error message. Failures come back as false from Write and null from Update.
 */
namespace PrinoFen.Managers.Services.Configuration.Indication
{
    public class OtherLCDSettingsService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.OtherLCDSettingsModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                // Unlike the other failure paths, a missing service posts UnsupportedError, so the
                // panel shows that the current driver offers no such service rather than a generic
                // error.
                if (instance.Manager?.CurrentDriver?.Services?.OtherLCDSettings is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.OtherLCDSettings.Write(instance.Manager, model))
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
            // Only reached from the catch, after WriteError has been posted.
            return false;
        }

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.OtherLCDSettingsModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.OtherLCDSettings is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // Null from the driver and a value of any other type both fail this pattern; only
                // an OtherLCDSettingsModel reaches the caller.
                if (await instance.Manager.CurrentDriver.Services.OtherLCDSettings.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.OtherLCDSettingsModel model)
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
