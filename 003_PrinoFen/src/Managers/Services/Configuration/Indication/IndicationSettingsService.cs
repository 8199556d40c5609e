/*
 * Reads and writes the meter's indication settings through the current driver's IndicationService,
 * reporting each stage on the status panel. Write returns true only after the driver confirms the
 * write, and Update returns the driver's IndicationModel or null. The begin message is posted
 * before the try block. Anything thrown after that, including from the driver call, ends with an
 * error message and a failure result instead of an exception.
 */
namespace PrinoFen.Managers.Services.Configuration.Indication
{
    public class IndicationSettingsService
    {
        public async Task<bool> Write(MeterManager instance, Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.IndicationModel model)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.IndicationService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                // A false from the driver and an exception caught below both post WriteError, so
                // the boolean alone does not say which of the two happened.
                if (!await instance.Manager.CurrentDriver.Services.IndicationService.Write(instance.Manager, model))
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

        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.IndicationModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.IndicationService is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                if (await instance.Manager.CurrentDriver.Services.IndicationService.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Models.Indication.IndicationModel model)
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
            // Reached only through the catch block, since each path inside the try returns on its
            // own.
            return null;

        }
    }
}
