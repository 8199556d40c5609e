/*
 * Wraps a ResetArchiveListViewModel as one step of a group write. SetDriver hands the driver to
 * the inner list, and OpenSelector passes that list to the callback so it can be edited. Write
 * calls the list's Reset only when the step is enabled, setting Status before and after. GetModel
 * and Load save and restore the enabled flag and the chosen profiles as a
 * ResetEventProfilesConfigurationModel under the key "ArchiveProfileResetUnit".
 */
using PrinoFen.ViewModels.Configuration.Archive;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations
{
    public partial class ArchiveProfileResetUnit : WriteGroupOperationBaseUnitModel
    {
        private Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

        /// <summary>
        /// A single inner list lives as long as the unit, so profiles picked in the selector view
        /// are the ones Reset and GetModel use. Its own controls are hidden.
        /// </summary>
        private readonly ResetArchiveListViewModel _model = new ResetArchiveListViewModel() { IsControlsVisible = false };

        [ObservableProperty]
        protected string _description = string.Empty;


        public ArchiveProfileResetUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback) : base()
        {
            _showViewCallback = showViewCallback;
        }

        public void OpenSelector()
        {
            _showViewCallback.Invoke(_model);
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            _model.SetDriver(driver);
        }

        public override async Task<bool> Write()
        {
            // A disabled step reports success without resetting anything or changing Status.
            if (IsEnabled == false)
            {
                return true;
            }

            Status = Assets.StringResources.GroupStatusWrite;
            // The result of the profile reset decides whether Status ends as OK or Error.
            var result = await _model.Reset();
            Status = result ? Assets.StringResources.GroupStatusOK : Assets.StringResources.GroupStatusError;
            return result;
        }

        public override KeyValuePair<string, object> GetModel()
        {
            return new KeyValuePair<string, object>(Key, new ResetEventProfilesConfigurationModel(IsEnabled, _model.GetModel()));
        }

        private void Init(ResetEventProfilesConfigurationModel? model)
        {
            // With no saved settings the step is disabled and the list starts with no profiles.
            if (model is null)
            {
                IsEnabled = false;
                _model.Init(Array.Empty<SpodesObject>());
            }
            else
            {
                IsEnabled = model.IsEnabled;
                _model.Init(model.Profiles);
            }
            UpdateDescrption();
        }

        public override void Load(object? unitModel)
        {
            if (unitModel is null)
            {
                Init(null);
                return;
            }

            // A value that is neither null nor a JsonElement is ignored and the current state
            // stays as it is.
            if (unitModel is JsonElement element)
            {
                var model = element.Deserialize<ResetEventProfilesConfigurationModel>();
                Init(model);
            }
        }

        public void UpdateDescrption()
        {
        }

        public override bool Validate()
        {
            return true;
        }

        /// <summary>
        /// GetModel stores this unit's settings under this key.
        /// </summary>
        public override string Key => "ArchiveProfileResetUnit";
    }
}
