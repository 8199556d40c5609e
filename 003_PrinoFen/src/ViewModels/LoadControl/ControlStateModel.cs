/*
 * Turns a meter's relay control state into localised text. Setting Value stores the value and
 * recomputes StringValue.
 */
using PrinoFen.Managers;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.LoadControl
{
    public partial class ControlStateModel : ViewModelBase
    {
        private SpodesValueModel<ControlState>? _value;
        public SpodesValueModel<ControlState>? Value
        {
            get => _value;
            set
            {
                SetProperty(ref _value, value);
                // Update runs after every set, even when SetProperty found no change.
                Update();
            }
        }

        private void Update()
        {
            if (_value is null)
            {
                StringValue = "-";
            }

            // A null Value or a null inner value reaches the default case and shows "-".
            switch (Value?.Value)
            {
                case ControlState.Disconnected:
                    StringValue = StringResources.ControlStateDisconnected;
                    break;
                case ControlState.Connected:
                    StringValue = StringResources.ControlStateConnected;
                    break;
                case ControlState.ReadyForReconnection:
                    StringValue = StringResources.ControlStateReadyForReconnection;
                    break;
                // Any state other than the three listed also shows "-".
                default:
                    StringValue = "-";
                    break;
            }
        }

        /// <summary>
        /// This stays empty until Value is first assigned.
        /// </summary>
        [ObservableProperty]
        private string _stringValue = string.Empty;
    }
}
