/*
 * Carries optoport settings between the caller and the meter through the current driver's
 * OptoportService, posting progress to the status panel. Write reports success as a boolean, and
 * Update returns an OptoportModel or null. Each failure is checked or caught here and shown on the
 * panel instead of being thrown: a missing service, a refused write, an unusable read result or an
 * exception.
 */
namespace PrinoFen.Managers.Services.Configuration.Interfaces
{
    public class OptoportService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport.OptoportModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.OptoportService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                // Only a true result from the driver counts as success, and WriteFinish is posted
                // only after the await has completed.
                if (!await instance.Manager.CurrentDriver.Services.OptoportService.Write(instance.Manager, model))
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

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport.OptoportModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.OptoportService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // Update returns null in three cases: unsupported, a null or other-typed result
                // here, and an exception. Only the status message tells them apart.
                if (await instance.Manager.CurrentDriver.Services.OptoportService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport.OptoportModel model)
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
