/*
 * Handles the meter's security setup through the current driver's SecuritySettings service. Update
 * reads a SecuritySetupModel, while SetPolicy, SetSuite and GlobalKeyTransfer each send one
 * change. All four find the service through instance.Manager.CurrentDriver.Services, pass that
 * Manager to the driver and bracket the call with status-panel messages. The three setters share
 * the generic WriteBegin, WriteError and WriteFinish messages, so the panel does not show which
 * setting was being changed. Failures, including exceptions, become null or false.
 */
namespace PrinoFen.Managers.Services.Configuration.Password
{
    public class SecuritySetupService
    {
        public async Task<Dlms.InteractionLevel.DriverSystem.Services.Stem.SecuritySetupModel?> Update(MeterManager instance)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.ReadBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.SecuritySettings is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return null;
                }

                // Null or a result that is not a SecuritySetupModel posts ReadError and returns
                // null, the same result as an exception caught below.
                if (await instance.Manager.CurrentDriver.Services.SecuritySettings.Read(instance.Manager) is not Dlms.InteractionLevel.DriverSystem.Services.Stem.SecuritySetupModel model)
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

        /// <summary>
        /// Sends a single SecurityPolicy value; the driver's boolean result decides between
        /// WriteFinish and WriteError.
        /// </summary>
        public async Task<bool> SetPolicy(MeterManager instance, Dlms.InteractionLevel.DlmsObjectModels.Enums.Security.SecurityPolicy policy)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.SecuritySettings is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.SecuritySettings.SetSecurityPolicy(instance.Manager, policy))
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
        /// Has the same shape as SetPolicy but passes a SecuritySuite from the client enums to the
        /// driver's SetSecuritySuite.
        /// </summary>
        public async Task<bool> SetSuite(MeterManager instance, Dlms.Client.Common.Enums.SecuritySuite suite)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                if (instance.Manager?.CurrentDriver?.Services?.SecuritySettings is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                if (!await instance.Manager.CurrentDriver.Services.SecuritySettings.SetSecuritySuite(instance.Manager, suite))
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
        /// The options object is handed straight to the driver's GlobalKeyTransfer; an unsupported
        /// driver, a false result and an exception all return false.
        /// </summary>
        public async Task<bool> GlobalKeyTransfer(MeterManager instance, Dlms.InteractionLevel.DlmsObjectModels.Objects.GlobalKeyTransferOptions options)
        {
            Helpers.StatusPanelHelper.Send(Assets.StringResources.WriteBegin);

            try
            {

                // Each setter repeats this check on its own call, so calling the setters one after
                // another resolves the service again every time.
                if (instance.Manager?.CurrentDriver?.Services?.SecuritySettings is null)
                {
                    Helpers.StatusPanelHelper.Send(Assets.StringResources.UnsupportedError);
                    return false;
                }

                // Only a true result from the driver leads to WriteFinish and a true return.
                if (!await instance.Manager.CurrentDriver.Services.SecuritySettings.GlobalKeyTransfer(instance.Manager, options))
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
            // Reached only after the catch has posted WriteError.
            return false;
        }
    }
}
