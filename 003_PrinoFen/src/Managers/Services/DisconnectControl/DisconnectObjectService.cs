/*
 * Drives the meter's disconnect-control object, looked up under SpodesObject.RelaySettings. It
 * reads the control mode and state, writes a new control mode, and invokes the connect and
 * disconnect methods. Each operation fetches the object afresh and hands the exchange to
 * MeterManager's Update, Write or Execute helpers. After the begin message, each path posts one
 * finish, error or unsupported message. A missing object, a false result or an exception inside
 * the try becomes null or false.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.DisconnectControl
{
    public class DisconnectObjectService
    {
        public async Task<DisconnectControlModel> UpdateValue(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var disconnectObj = instance.Manager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
                if (disconnectObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // The two reads run one after the other. If either throws, the partly built model
                // is dropped, ReadError is posted and null is returned.
                var model = new DisconnectControlModel()
                {
                    ControlMode = await instance.Update(disconnectObj, disconnectObj.ControlMode),
                    ControlState = await instance.Update(disconnectObj, disconnectObj.ControlState)
                };

                StatusPanelHelper.Send(StringResources.ReadFinish);
                return model;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }

        public async Task<bool> WriteValue(MeterManager instance, ControlMode controlMode)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                var disconnectObj = instance.Manager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
                if (disconnectObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // The mode is placed on the local attribute before that attribute is handed to
                // Write. After a failed write, the local copy keeps the new mode.
                disconnectObj.ControlMode.Value = controlMode;
                var status = await instance.Write(disconnectObj, disconnectObj.ControlMode);

                // Write reports its outcome as a bool, and the status message follows that value.
                if (status)
                    StatusPanelHelper.Send(StringResources.WriteFinish);
                else
                    StatusPanelHelper.Send(StringResources.WriteError);

                return status;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
                return false;
            }
        }

        /// <summary>
        /// Invokes the object's connect method. It returns false and posts MethodError when Execute
        /// reports failure or throws, and posts unsupported when the object is absent.
        /// </summary>
        public async Task<bool> Connect(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.MethodBegin);
            try
            {
                var disconnectObj = instance.Manager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
                if (disconnectObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // Connect and Disconnect differ only in which method of the object is passed to
                // Execute.
                var success = await instance.Execute(disconnectObj, disconnectObj.Connect);
                if (success)
                    StatusPanelHelper.Send(StringResources.MethodFinish);
                else
                    StatusPanelHelper.Send(StringResources.MethodError);

                return success;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.MethodError);
                return false;
            }
        }

        /// <summary>
        /// Same flow as Connect, passing the object's Disconnect method instead.
        /// </summary>
        public async Task<bool> Disconnect(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.MethodBegin);
            try
            {
                var disconnectObj = instance.Manager.Objects.GetObject<DlmsDisconnectControl>(SpodesObject.RelaySettings);
                if (disconnectObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                var success = await instance.Execute(disconnectObj, disconnectObj.Disconnect);
                if (success)
                    StatusPanelHelper.Send(StringResources.MethodFinish);
                else
                    StatusPanelHelper.Send(StringResources.MethodError);

                return success;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.MethodError);
                return false;
            }
        }
    }
}
