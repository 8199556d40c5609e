/*
 * Holds the passport rows read from the meter and rereads them whenever an
 * UpdatePassportInformationMessage arrives.
 */
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Managers;
using PrinoFen.ViewModels.Settings.ConnectionSettings;

namespace PrinoFen.ViewModels.PassportInformation;

public class PassportInformationViewModel : PageModelBase
{
    public List<InformationListItem> Items
    {
        get => _items;
        set => SetProperty(ref _items, value);
    }

    public async Task Update()
    {
        var passportInformation = await MeterManager.Instance.ReadPassportInformation();
        // A null read result is replaced with an empty list, so the bound view never receives
        // null.
        Items = passportInformation ?? new List<InformationListItem>();
    }

    private List<InformationListItem> _items = new();

    public PassportInformationViewModel()
    {
        StrongReferenceMessenger.Default.Register<UpdatePassportInformationMessage>(this, async (r, msg) =>
        {
            await Update();
        });
    }
}
