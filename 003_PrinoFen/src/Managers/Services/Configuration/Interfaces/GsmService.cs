/*
 * Wraps the current driver's GSMService for the meter's GSM settings and adds status-panel
 * reporting to three operations: Write sends a GsmModel, Reset asks the driver to reset, and
 * Update reads a GsmModel back. Each method looks up the service on
 * instance.Manager.CurrentDriver.Services and treats a missing link as unsupported. It then awaits
 * the driver with the same Manager and posts a finish or error message. Write and Reset return
 * false on failure and Update returns null, so no exception from these calls reaches the caller.
 */
namespace PrinoFen.Managers.Services.Configuration.Interfaces
{
    public class GsmService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.GSM.GsmModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.GSMService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.GSMService.Write(instance.Manager, model))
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

        /// <summary>
        /// Reset uses its own ResetBegin, ResetError and ResetFinish messages but otherwise follows
        /// Write: an unsupported driver, a false from the driver and an exception all return false.
        /// </summary>
        public async Task<bool> Reset(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ResetBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.GSMService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                // Reset takes no model; the driver receives only the Manager, and its boolean
                // result decides between ResetError and ResetFinish.
                if (!await instance.Manager.CurrentDriver.Services.GSMService.Reset(instance.Manager))
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.ResetError);
                    return false;
                }

                Helpers.StatusPanelHelper.Send(Assets.StringResources.ResetFinish);
                return true;

            }
            catch (Exception)
            {

                Helpers.StatusPanelHelper.Send(Assets.StringResources.ResetError);

            }
            return false;
        }

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.GSM.GsmModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.GSMService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // A null result or one of another type posts ReadError and returns null, which the
                // caller cannot tell apart by return value from an unsupported driver or an
                // exception.
                if (await instance.Manager.CurrentDriver.Services.GSMService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.GSM.GsmModel model)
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
