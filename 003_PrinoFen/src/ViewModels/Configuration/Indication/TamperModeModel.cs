/*
 * Wraps a `TamperMode` for a selectable list. The mode and its description text are fixed at
 * construction, while `IsSelected` raises change notifications so a view can toggle it.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.Extensions;

namespace PrinoFen.ViewModels.Configuration.Indication
{
    public partial class TamperModeModel : ObservableObject
    {
        [ObservableProperty] private bool _isSelected;

        public TamperModeModel(TamperMode mode)
        {
            Mode = mode;
            Title = mode.GetDescription();
        }
        public TamperMode Mode { get; }
        public string Title { get; }
    }
}
