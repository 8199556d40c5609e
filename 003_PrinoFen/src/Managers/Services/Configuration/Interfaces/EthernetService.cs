/*
 * Carries Ethernet settings between the caller and the meter's current driver by wrapping the
 * driver's EthernetService with status-panel reporting. Write pushes an EthernetModel and answers
 * whether the driver accepted it, and Update asks the driver for the current EthernetModel. The
 * begin message goes out before any check, so an unsupported driver still shows a begin message
 * followed by UnsupportedError.
 */
namespace PrinoFen.Managers.Services.Configuration.Interfaces
{
    public class EthernetService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.EthernetModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.EthernetService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                // The chain was checked just above, so it is used here without null-conditional
                // access; the same Manager is also passed as the driver call's first argument.
                if (!await instance.Manager.CurrentDriver.Services.EthernetService.Write(instance.Manager, model))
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

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.EthernetModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.EthernetService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                if (await instance.Manager.CurrentDriver.Services.EthernetService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.EthernetModel model)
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
            // Any exception in Update ends here with null, after ReadError has been posted.
            return null;

        }
    }
}
