/*
 * Reads and writes the meter's protocol-manager settings through the current driver's
 * ProtocolManagerService, framing each call with status-panel messages. The two methods mirror
 * each other. Write posts WriteBegin, checks the service chain, awaits the driver's Write and maps
 * its result to WriteFinish or WriteError. Update does the same with the Read messages and returns
 * the model. Exceptions are swallowed and reported as the matching error message.
 */
namespace PrinoFen.Managers.Services.Configuration.Interfaces
{
    public class ProtocolManagerService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager.ProtocolManagerModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                // The null-conditional chain stops at the first null link, so a missing Manager,
                // driver, service set or service all take this unsupported branch.
                if (instance.Manager?.CurrentDriver?.Services?.ProtocolManagerService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.ProtocolManagerService.Write(instance.Manager, model))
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

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager.ProtocolManagerModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.ProtocolManagerService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // Only a ProtocolManagerModel passes this pattern; null from the driver is handled
                // like any failed read.
                if (await instance.Manager.CurrentDriver.Services.ProtocolManagerService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager.ProtocolManagerModel model)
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
