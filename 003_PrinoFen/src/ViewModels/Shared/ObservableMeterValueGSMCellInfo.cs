using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Shared;

public class ObservableMeterValueGSMCellInfo : ObservableMeterValue<GSMCellInfo>
{
    /// <summary>
    /// Cell id, location id, signal level and bit error rate. The signal quality is the GSM
    /// diagnostic code: 0..31 stand for -113..-51 dBm in 2 dB steps, 99 for "not known".
    /// </summary>
    public string Description
    {
        get
        {
            if (Value is null)
                return string.Empty;

            var signal = Value.SignalQuality <= 31
                ? $"{-113 + 2 * Value.SignalQuality} dBm"
                : StringResources.UnknownGsmSignal;
            return $"{Value.CellId}, {Value.LocationId}, {signal}, {Value.Ber}";
        }
    }

    protected override void ValueChanged() => OnPropertyChanged(nameof(Description));
}
