/*
 * Passes impulse-output settings between a caller and the meter's current driver, posting progress
 * to the status panel. Write sends an ImpulseOutputModel and Update reads one back. Both methods
 * find the driver service through instance.Manager.CurrentDriver.Services and pass that same
 * Manager on to it. Each posts a begin message before its try block, then an outcome message, and
 * turns failures into false or null rather than an exception.
 */
namespace PrinoFen.Managers.Services.Configuration.ImpulseSettings
{
    public class ImpulseSettingsService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput.ImpulseOutputModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                // A null anywhere in this chain, such as a driver without this service, is
                // reported as unsupported and returns false without calling the driver.
                if (instance.Manager?.CurrentDriver?.Services?.ImpulseOutputService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.ImpulseOutputService.Write(instance.Manager, model))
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

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput.ImpulseOutputModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.ImpulseOutputService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // The type pattern also fails when Read returns null, so a missing result and a
                // result of another type both report ReadError and give null.
                if (await instance.Manager.CurrentDriver.Services.ImpulseOutputService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput.ImpulseOutputModel model)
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
