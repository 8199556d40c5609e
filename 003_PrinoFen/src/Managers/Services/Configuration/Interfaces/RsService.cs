/*
 * Exposes the meter's RS settings, held in an RsModels value, for writing and reading through the
 * current driver's RSService, with status-panel messages marking each stage. Both methods follow
 * the same order: begin message, service check, awaited driver call, closing message. A failed
 * step never propagates: Write yields false and Update yields null.
 */
namespace PrinoFen.Managers.Services.Configuration.Interfaces
{
    public class RsService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.Rs.RsModels model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.RSService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                // The model goes to the driver without any check here; a false answer and an
                // exception from the driver both post WriteError.
                if (!await instance.Manager.CurrentDriver.Services.RSService.Write(instance.Manager, model))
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
            // Reached only from the catch block.
            return false;
        }

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.Rs.RsModels?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.RSService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // The pattern variable model is assigned only when the driver returns a non-null
                // RsModels; otherwise ReadError is posted and null returned.
                if (await instance.Manager.CurrentDriver.Services.RSService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.Rs.RsModels model)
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
