/*
 * Wraps an ArchiveBillingPeriodViewModel as one step of a group write. SetDriver hands the driver
 * to the inner model, and OpenSelector passes that model to the callback so it can be edited.
 * Write runs the inner model's write only when the step is enabled, setting Status before and
 * after. GetModel and Load save and restore the enabled flag and the period under the key
 * "ArchiveBillingPeriod".
 */
using PrinoFen.ViewModels.Configuration.Archive;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations
{
    public partial class ArchiveBillingPeriodUnit : WriteGroupOperationBaseUnitModel
    {
        private Action<BaseWriteGroupOperationSettingsViewModel> _showViewCallback;

        /// <summary>
        /// A single inner model lives as long as the unit, so edits made in the selector view are
        /// the ones Write and GetModel use. Its own controls are hidden.
        /// </summary>
        private readonly ArchiveBillingPeriodViewModel _model = new ArchiveBillingPeriodViewModel() { IsControlsVisible = false };

        [ObservableProperty]
        protected string _description = string.Empty;


        public ArchiveBillingPeriodUnit(Action<BaseWriteGroupOperationSettingsViewModel> showViewCallback) : base()
        {
            _showViewCallback = showViewCallback;
        }

        public override void SetDriver(RenrilioDriver driver)
        {
            _model.SetDriver(driver);
        }

        public void OpenSelector()
        {
            _showViewCallback.Invoke(_model);
        }

        public override async Task<bool> Write()
        {
            // A disabled step reports success without touching the meter or Status.
            if (IsEnabled == false)
            {
                return true;
            }

            Status = Assets.StringResources.GroupStatusWrite;
            var result = await _model.Write();
            // Status ends as OK or Error to match the returned result.
            Status = result ? Assets.StringResources.GroupStatusOK : Assets.StringResources.GroupStatusError;
            return result;
        }

        public override KeyValuePair<string, object> GetModel()
        {
            return new KeyValuePair<string, object>(Key, new ArchiveBillingPeriodConfigurationModel(IsEnabled, _model.GetModel()));
        }

        private void Init(ArchiveBillingPeriodConfigurationModel? model)
        {
            // With no saved settings the step is disabled and the inner model is reset with a null
            // period.
            if (model is null)
            {
                IsEnabled = false;
                _model.Init(null);
            }
            else
            {
                IsEnabled = model.IsEnabled;
                _model.Init(model.Period);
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
                // A JSON null deserializes to null, which Init treats like missing settings.
                var model = element.Deserialize<ArchiveBillingPeriodConfigurationModel>();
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
        public override string Key => "ArchiveBillingPeriod";
    }
}
