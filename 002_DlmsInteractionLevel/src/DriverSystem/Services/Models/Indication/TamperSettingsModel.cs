/*
 * Service response wrapping the tamper mode setting in one MeterValue.
 */
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

public class TamperSettingsModel : BaseServiceResponse
{
    public MeterValue<TamperMode> Mode { get; set; } = new MeterValue<TamperMode>();
}
