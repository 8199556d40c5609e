/*
 * Shows the archives the current driver can reset as a checklist and sends the ticked ones to
 * ArchiveResetService. The list is rebuilt from
 * Driver.UIModels.ArchivesSettings.ResettableArchives when the view model is created. It is also
 * rebuilt on each DriverLoaded message until SetDriver is called, and whenever SetDriver gets a
 * different driver. GetModel and Init convert between the checkboxes and an array of SpodesObject
 * values.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Archive;
using PrinoFen.ViewModels.EventProfiles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.Archive
{
    public partial class ResetArchiveListViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        [ObservableProperty]
        private List<EventProfilesSelectorItemModel> _availableEvents = new();

        [ObservableProperty]
        private bool _isControlsVisible = true;

        private readonly ArchiveResetService _service = new();

        public ResetArchiveListViewModel()
        {
            UpdateModels();

            // StrongReferenceMessenger holds this view model while the registration lasts, and the
            // registration is removed only in SetDriver.
            StrongReferenceMessenger.Default.Register<DriverLoaded>(this, (r, msg) => UpdateModels());
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            if (driver == _driver)
                return;
            Driver = driver;
            // Once a driver is set directly, later DriverLoaded messages no longer rebuild the
            // list.
            if (StrongReferenceMessenger.Default.IsRegistered<DriverLoaded>(this))
                StrongReferenceMessenger.Default.Unregister<DriverLoaded>(this);
            UpdateModels();
        }

        private void UpdateModels()
        {
            // Any null link in the chain yields null, which UpdateProfilesList turns into an empty
            // list.
            UpdateProfilesList(Driver?.UIModels?.ArchivesSettings?.ResettableArchives);
        }

        public async Task<bool> Reset()
        {
            var device = MeterManager.Instance;
            if (device == null)
                return false;
            // Sends only the checked objects, so with nothing checked the array passed is empty.
            return await _service.Reset(GetModel(), device);
        }

        /// <summary>
        /// A new list replaces all items, so checkboxes ticked earlier are lost; a null array leaves
        /// the list empty.
        /// </summary>
        public void UpdateProfilesList(SpodesObject[]? profiles)
        {
            var list = new List<EventProfilesSelectorItemModel>();
            if (profiles != null)
                foreach (var item in profiles)
                    list.Add(new(item));
            AvailableEvents = list;
        }

        public SpodesObject[] GetModel()
        {
            var model = AvailableEvents
                .Where(d => d.IsChecked)
                .Select(d => d.EventProfileObject)
                .ToArray();
            return model;
        }

        public void Init(SpodesObject[] model)
        {
            // Ticks exactly the items whose object is in model and unticks the rest; objects in
            // model that have no item are ignored.
            foreach (var item in AvailableEvents)
            {
                item.IsChecked = model.Contains(item.EventProfileObject);
            }
        }
    }
}
