/*
 * An editable view of one limiter's settings. Init copies a device LimiterSettings into observable
 * values and builds a display Title. GetModel builds a new LimiterSettings from the current values
 * for writing back.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using PrinoFen.ViewModels.Shared;
using Dlms.InteractionLevel.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.LoadControl
{
    public class LimiterObjectModel : ViewModelBase
    {
        /// <summary>
        /// Init runs straight away, so SpodesObject and Title are set as soon as the object is
        /// constructed.
        /// </summary>
        public LimiterObjectModel(LimiterSettings limiterSettings)
        {
            Init(limiterSettings);
        }

        public SpodesObject SpodesObject { get; private set; }
        public string Title { get; private set; } = string.Empty;
        /// <summary>
        /// The initial value of 3 applies only until Init runs.
        /// </summary>
        public ObservableMeterValueUInt MinOverThresholdDuration { get; set; } = new ObservableMeterValueUInt() { Value = 3 };
        public ObservableMeterValueUInt MinUnderThresholdDuration { get; set; } = new ObservableMeterValueUInt();
        public ObservableMeterValueScalableValue ThresholdActiveWithScaler { get; set; } = new ObservableMeterValueScalableValue();
        /// <summary>
        /// IsSelectable is false, so the active flag is configured as not selectable.
        /// </summary>
        public ObservableMeterValueBool IsActive { get; set; } = new ObservableMeterValueBool() { IsSelectable = false };

        public void Init(LimiterSettings modelFromDevice)
        {
            // A null threshold value yields a null description, which takes the first branch.
            var unitDescription = modelFromDevice.ThresholdActiveWithScaler.Value?.GetUnitDescription();
            if (string.IsNullOrEmpty(unitDescription))
            {
                // Without a unit, the title is just the object description, or empty when that is
                // null.
                Title = modelFromDevice.SpodesObject.GetDescription() ?? "";
            }
            else
            {
                // For example, a description of "Limiter 1" with unit "kW" gives "Limiter 1, kW".
                // A null description leaves ", kW".
                Title = modelFromDevice.SpodesObject.GetDescription() + ", " + unitDescription;
            }

            // This object reference is kept so GetModel writes back to the same object.
            SpodesObject = modelFromDevice.SpodesObject;
            IsActive.Init(modelFromDevice.IsActive);
            MinOverThresholdDuration.Init(modelFromDevice.MinOverThresholdDuration);
            MinUnderThresholdDuration.Init(modelFromDevice.MinUnderThresholdDuration);
            ThresholdActiveWithScaler.Init(modelFromDevice.ThresholdActiveWithScaler);
        }

        internal LimiterSettings GetModel()
        {
            // Both ThresholdActiveWithScaler and ThresholdNormalWithScaler are built from the
            // active threshold, so they carry the same value when written.
            return new LimiterSettings()
            {
                SpodesObject = this.SpodesObject,
                IsActive = IsActive.GetModel(),
                MinOverThresholdDuration = MinOverThresholdDuration.GetModel(),
                MinUnderThresholdDuration = MinUnderThresholdDuration.GetModel(),
                ThresholdActiveWithScaler = ThresholdActiveWithScaler.GetModel(),
                ThresholdNormalWithScaler = ThresholdActiveWithScaler.GetModel()
            };
        }
    }
}
