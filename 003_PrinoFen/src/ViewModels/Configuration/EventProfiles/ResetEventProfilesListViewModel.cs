/*
 * Holds the checklist of resettable event profiles and resets the checked ones on the meter. The
 * list is built from the driver's UI models at construction and again on each DriverLoaded
 * message, until SetDriver assigns a driver directly and stops listening. GetModel and Init
 * convert between the check states and an array of profile objects. Reset sends the array from
 * GetModel to EventProfilesResetService.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.EventProfiles;
using PrinoFen.ViewModels.EventProfiles;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.EventProfiles;

public partial class ResetEventProfilesListViewModel : BaseWriteGroupOperationSettingsViewModel
{
    public ResetEventProfilesListViewModel()
    {
        UpdateModels();

        StrongReferenceMessenger.Default.Register<DriverLoaded>(this, (r, msg) =>
        {
            UpdateModels();
        });
    }

    [ObservableProperty]
    private List<EventProfilesSelectorItemModel> _availableEvents = [];
    [ObservableProperty]
    private bool _isControlsVisible = true;

    private readonly EventProfilesResetService _service = new();

    /// <summary>
    /// Setting the same driver again does nothing. Otherwise the message subscription is dropped,
    /// so later DriverLoaded broadcasts no longer rebuild the list built for this driver.
    /// </summary>
    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
            return;

        Driver = driver;

        if (StrongReferenceMessenger.Default.IsRegistered<DriverLoaded>(this))
            StrongReferenceMessenger.Default.Unregister<DriverLoaded>(this);

        UpdateModels();
    }

    private void UpdateModels()
    {
        // A null at any step of the chain passes null, which produces an empty list.
        UpdateProfilesList(Driver?.UIModels?.EventProfilesModels?.ResettableProfiles);
    }

    public async Task<bool> Reset()
    {
        var meterManager = MeterManager.Instance;

        if (meterManager is null)
            return false;

        var res = await _service.Reset(GetModel(), meterManager);

        return res;
    }

    /// <summary>
    /// The list is replaced by a newly filled one, so all previous check states are lost; null input
    /// gives an empty list.
    /// </summary>
    public void UpdateProfilesList(SpodesObject[]? profiles)
    {
        var events = new List<EventProfilesSelectorItemModel>();
        if (profiles != null)
        {
            foreach (var profile in profiles)
            {
                events.Add(new EventProfilesSelectorItemModel(profile));
            }
        }
        AvailableEvents = events;
    }

    public SpodesObject[] GetModel()
    {
        var checkedList = AvailableEvents
            .Where(availableEvent => availableEvent.IsChecked)
            .Select(availableEvent => availableEvent.EventProfileObject)
            .ToArray();

        return checkedList;
    }

    /// <summary>
    /// An item is checked only if its object is in model. Objects in model that match no item are
    /// ignored.
    /// </summary>
    public void Init(SpodesObject[] model)
    {
        foreach (var availableEvent in AvailableEvents)
        {
            availableEvent.IsChecked = model.Contains(availableEvent.EventProfileObject);
        }
    }
}
