/*
 * Holds the relay's control mode and control state, each wrapped in a SpodesValueModel.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

namespace PrinoFen.Managers.Services.DisconnectControl
{
    public class DisconnectControlModel
    {
        public SpodesValueModel<ControlMode> ControlMode { get; set; }

        public SpodesValueModel<ControlState> ControlState { get; set; }
    }
}
