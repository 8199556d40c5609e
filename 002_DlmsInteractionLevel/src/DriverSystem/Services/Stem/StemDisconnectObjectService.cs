/*
 * Drives the meter's disconnect control object found under SpodesObject.RelaySettings: it reads
 * the control state, invokes the connect or disconnect method, and writes the control mode. Each
 * call looks the object up again from the manager and returns null or false when it is absent.
 */
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    /// <inheritdoc />
    public class StemDisconnectObjectService : IDisconnectObjectService
    {
        /// <inheritdoc />
        public async Task<ControlState?> GetState(DlmsManager dlmsManager)
        {
            var disconnectObj = dlmsManager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
            if (disconnectObj == null)
                return null;

            var operation = await disconnectObj.UpdateValue(dlmsManager, disconnectObj.ControlState.Index);
            // Only an explicit failure returns null; a null operation falls through, and the
            // ControlState value held on the object is returned.
            if (operation?.IsOk == false)
                return null;

            return disconnectObj.ControlState?.Value;
        }

        /// <inheritdoc />
        public async Task<bool> Connect(DlmsManager dlmsManager)
        {
            var dlmsObject = dlmsManager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
            if (dlmsObject == null)
                return false;

            var operation = await dlmsObject.Execute(dlmsManager, dlmsObject.Connect);
            // Unlike GetState, a null operation counts as failure here, because only IsOk == true
            // yields true.
            return operation?.IsOk == true;
        }

        /// <inheritdoc />
        public async Task<bool> Disconnect(DlmsManager dlmsManager)
        {
            var dlmsObject = dlmsManager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
            if (dlmsObject == null)
                return false;

            var operation = await dlmsObject.Execute(dlmsManager, dlmsObject.Disconnect);
            return operation?.IsOk == true;
        }

        /// <inheritdoc />
        public async Task<bool> WriteValue(DlmsManager instance, ControlMode controlMode)
        {
            var dlmsObject = instance.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
            if (dlmsObject == null)
                return false;

            // The mode is assigned on the local object first, since WriteValue is given only the
            // attribute index, so this assignment supplies the value written.
            dlmsObject.ControlMode.Value = controlMode;
            var operation = await dlmsObject.WriteValue(instance, dlmsObject.ControlMode.Index);
            return operation?.IsOk == true;
        }
    }
}
