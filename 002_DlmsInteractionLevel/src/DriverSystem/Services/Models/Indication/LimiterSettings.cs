/*
 * Service responses for limiter settings. LimiterSettingsModel holds a list of LimiterSettings,
 * which starts empty. Each LimiterSettings is tied to a SpodesObject. It carries an active flag,
 * scaled active and normal thresholds, and minimum over- and under-threshold durations, each as a
 * MeterValue.
 */
using System.Collections.Generic;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

public class LimiterSettingsModel : BaseServiceResponse
{
    public List<LimiterSettings> Values { get; set; } = new List<LimiterSettings>();
}

public class LimiterSettings : BaseServiceResponse
{
    public SpodesObject SpodesObject { get; set; }
    public MeterValue<bool> IsActive { get; set; } = new MeterValue<bool>();
    public MeterValue<ScalableValue> ThresholdActiveWithScaler { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<ScalableValue> ThresholdNormalWithScaler { get; set; } = new MeterValue<ScalableValue>();
    public MeterValue<uint> MinOverThresholdDuration { get; set; } = new MeterValue<uint>();
    public MeterValue<uint> MinUnderThresholdDuration { get; set; } = new MeterValue<uint>();
}
