/*
 * Builds the list of impulse output modes from the current driver's UI models and keeps one of
 * them selected. The list is rebuilt at construction, on each DriverLoaded message, and when
 * SetDriver switches to a different driver. Read selects the mode whose value equals the device's
 * output state. Write sends the selected mode's value through the service.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput;
using PrinoFen.Managers.Services.Configuration.ImpulseSettings;
using PrinoFen.Managers;
using CommunityToolkit.Mvvm.Messaging;
using System.Linq;
using System.Threading.Tasks;
using Dlms.DriverSystem;

namespace PrinoFen.ViewModels.Configuration.ImpulseSettings;

public partial class ImpulseViewModel : BaseWriteGroupOperationSettingsViewModel
{
    public ObservableCollection<ImpulseMode> Modes { get; } = new ();

    [ObservableProperty]
    private bool _isControlsVisible = true;

    private readonly ImpulseSettingsService _service = new ();

    public ImpulseViewModel()
    {
        UpdateModels();

        StrongReferenceMessenger.Default.Register<DriverLoaded>(this, (r, msg) =>
        {
            UpdateModels();
        });
    }

    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
        {
            return;
        }

        Driver = driver;

        if (StrongReferenceMessenger.Default.IsRegistered<DriverLoaded>(this))
        {
            // Once a driver is set directly, later DriverLoaded messages no longer rebuild the
            // list.
            StrongReferenceMessenger.Default.Unregister<DriverLoaded>(this);
        }

        UpdateModels();
    }

    public async void Read()
    {
        MeterManager meterManager = MeterManager.Instance;
        if (meterManager is null)
        {
            return;
        }

        var modelFromDevice = await _service.Update(meterManager);
        if (modelFromDevice is null)
        {
            return;
        }

        Init(modelFromDevice);
    }

    public void Init(ImpulseOutputModel modelFromDevice)
    {
        foreach (ImpulseMode mode in Modes)
        {
            // Every mode is reassigned here, so a device state that matches none of them leaves
            // nothing selected.
            mode.IsSelected = mode.InternalValue == modelFromDevice.ImpulseOutputState;
        }
    }

    public async Task<bool> Write()
    {
        MeterManager meterManager = MeterManager.Instance;
        // Without a selected mode (a device state that matches none) there is nothing to write.
        if (meterManager is null || !Modes.Any(mode => mode.IsSelected))
        {
            return false;
        }

        return await _service.Write(meterManager, GetModel());
    }

    public ImpulseOutputModel GetModel()
    {
        return new ImpulseOutputModel()
        {
            ImpulseOutputState = Modes.First((d) => d.IsSelected).InternalValue
        };
    }

    private void UpdateModels()
    {
        // Clearing first means that a missing driver or mode list leaves Modes empty rather than
        // stale.
        Modes.Clear();

        var impulseModes = Driver?.UIModels?.ImpulseModes;
        if (impulseModes is null)
        {
            return;
        }

        foreach ((byte i, string mode) in impulseModes)
        {
            // The byte key is the value sent to the device. The string is turned into a display
            // title through the driver's UI models.
            Modes.Add(new ImpulseMode(Driver?.UIModels?.GetDescription(mode), i, false));
        }

        // The first driver entry stays the default selection until a device read replaces it. An
        // empty list has none.
        Modes.FirstOrDefault()?.IsSelected = true;
    }
}
