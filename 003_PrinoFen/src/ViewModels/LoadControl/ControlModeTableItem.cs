/*
 * A table row that pairs a control mode with its option flags. Mode and Options are fixed at
 * construction, while IsSupported (true by default) and IsSelected are observable for binding.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.LoadControl
{
    public partial class ControlModeTableItem : ViewModelBase
    {
        public ControlModeTableItem(ControlMode mode, ControlModeOptions options)
        {
            Mode = mode;
            Options = options;
        }

        [ObservableProperty]
        public bool _isSupported = true;

        [ObservableProperty]
        public bool _isSelected;

        public ControlMode Mode { get; }

        public ControlModeOptions Options { get; }
    }
}
