using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Resistance;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Resistance;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.Resistance;

/// <summary>
/// Line and transformer resistance, read and written as one model.
/// </summary>
public class ResistanceViewModel : PageModelBase
{
    private readonly ResistanceService _service = new();

    public ObservableMeterValueScalableValue LineResistance { get; } = new();
    public ObservableMeterValueScalableValue TransformationResistance { get; } = new();

    /// <summary>
    /// Leaves both fields as they are when no meter is connected or the read yields nothing.
    /// </summary>
    public async Task Read()
    {
        if (MeterManager.Instance is not { } meterManager)
            return;
        var modelFromDevice = await _service.Read(meterManager);
        if (modelFromDevice is null)
            return;
        LineResistance.Init(modelFromDevice.LineResistance);
        TransformationResistance.Init(modelFromDevice.TrasformationResistance);
    }

    public async Task<bool> Write()
    {
        if (MeterManager.Instance is not { } meterManager)
            return false;
        // Both resistances travel in one model, so every write sends both values even if only one
        // was edited.
        return await _service.Write(meterManager, new ResistanceModel
        {
            LineResistance = LineResistance.GetModel(),
            TrasformationResistance = TransformationResistance.GetModel()
        });
    }
}
