/*
 * Keeps one control mode value in sync with a fixed table of mode rows that carry selected and
 * supported flags. Setting Value marks the matching row selected, and reading Value copies the
 * first selected row's mode back into the stored model before returning it. Setting AvailableModes
 * recomputes which rows are supported.
 */
using System.Collections.Generic;
using System.Linq;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using PrinoFen.Managers;

namespace PrinoFen.ViewModels.LoadControl;

public class ControlModeModel : ViewModelBase
{
    private SpodesValueModel<ControlMode> _value = new() {Value = ControlMode.None};

    public List<ControlModeTableItem> Modes { get; } = new()
    {
        new(ControlMode.None, ControlModeOptions.None),
        new(ControlMode.Mode1, ControlModeOptions.Mode1),
        new(ControlMode.Mode2, ControlModeOptions.Mode2),
        new(ControlMode.Mode3, ControlModeOptions.Mode3),
        new(ControlMode.Mode4, ControlModeOptions.Mode4),
        new(ControlMode.Mode5, ControlModeOptions.Mode5),
        new(ControlMode.Mode6, ControlModeOptions.Mode6),
        new(ControlMode.Mode129, ControlModeOptions.Mode129),
        new(ControlMode.Mode130, ControlModeOptions.Mode130),
        new(ControlMode.Mode131, ControlModeOptions.Mode131),
        new(ControlMode.Mode132, ControlModeOptions.Mode132),
        new(ControlMode.Mode133, ControlModeOptions.Mode133),
        new(ControlMode.Mode134, ControlModeOptions.Mode134)
    };

    private ControlMode[] _availableModes = System.Array.Empty<ControlMode>();

    public ControlMode[] AvailableModes
    {
        get => _availableModes;
        set
        {
            _availableModes = value;
            UpdateAvailableModes();
        }
    }

    private void UpdateAvailableModes()
    {
        foreach (var modeItem in Modes)
        {
            // A row counts as supported only if its mode is in the array, so an empty array leaves
            // every row unsupported.
            modeItem.IsSupported = AvailableModes.Contains(modeItem.Mode);
        }
    }


    public SpodesValueModel<ControlMode> Value
    {
        get
        {
            // Reading the property can change the stored model, so the table's selection wins over
            // the last assigned value.
            UpdateModel();
            return _value;
        }
        set
        {
            SetProperty(ref _value, value);
            UpdateTable(value.Value);
        }
    }

    private void UpdateModel()
    {
        var selectedMode = Modes.FirstOrDefault(x => x.IsSelected == true);
        // With no row selected, the stored mode is kept as it was.
        if (selectedMode != null)
        {
            _value.Value = selectedMode.Mode;
        }
    }

    private void UpdateTable(ControlMode value)
    {
        foreach (var modeItem in Modes)
        {
            // A mode that matches no row leaves every row deselected.
            modeItem.IsSelected = modeItem.Mode == value;
        }
    }
}
