/*
 * Reads line and transformer loss values from the meter through the losses service and loads them
 * into two bindable scalable values. Read returns without change when no meter manager instance
 * exists or the service yields null, so the properties keep their previous values.
 */
using System.Threading.Tasks;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Losses;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Losses;

public class LossesViewModel : PageModelBase
{
    private readonly LossesService _service = new();

    public ObservableMeterValueScalableValue LossesLine { get; set; } = new();
    public ObservableMeterValueScalableValue LossesTransform { get; set; } = new();

    public async Task Read()
    {
        MeterManager? meterManager = MeterManager.Instance;
        if (meterManager is null)
        {
            return;
        }
        var valueFromDevice = await _service.Update(meterManager);
        if (valueFromDevice is null)
        {
            return;
        }
        Init(valueFromDevice);
    }

    /// <summary>
    /// Copies both loss readings from the device model into the bound values.
    /// </summary>
    private void Init(Dlms.InteractionLevel.DriverSystem.Services.Models.Losses.LossesModel valueFromDevice)
    {
        LossesLine.Init(valueFromDevice.LossesLine);
        LossesTransform.Init(valueFromDevice.LossesTransform);
    }
}
