/*
 * Reads the meter's telemetry profile with scaler and turns each captured row into a telemetry
 * item with a timestamp and per-phase voltage, current and power values. Read refreshes the
 * profile buffer, the list overload of Parse walks its rows, and the row overload looks up each
 * column by object through the manager.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.Extensions;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemTelemetryService : ITelemetryService
{
    public async Task<TelemetryResponse?> Read(DlmsManager dlmsManager)
    {
        var profile = dlmsManager.Objects.GetObject<ProfileWithScaler>(SpodesObject.VirtualTelemetryProfileWithScaler);
        if (profile == null)
        {
            return null;
        }      

        // A null result and a non-OK result are both reported as null, never as an empty telemetry
        // list.
        var result = await profile.UpdateValue(dlmsManager);
        if (result == null)
        {
            return null;
        }
        if (!result.IsOk)
        {
            return null;
        }
        return new TelemetryResponse(this.Parse(dlmsManager, profile.Result));
    }

    /// <summary>
    /// Null or empty input yields an empty list. Rows without a timestamp are dropped, so the
    /// output can be shorter than the input; for example, three rows with one lacking a clock value
    /// give two items.
    /// </summary>
    private List<TelemetryItem> Parse(DlmsManager instance, List<Dictionary<DlmsCaptureObjectStructure, object>>? values)
    {
        if (values is null || values.Count == 0)
        {
            return [];
        }

        List<TelemetryItem> result = new(values.Count);
        foreach (var value in values)
        {
            var item = this.Parse(instance, value);
            if (item != null)
            {
                result.Add(item);
            }
        }

        return result;
    }

    private TelemetryItem? Parse(DlmsManager instance, Dictionary<DlmsCaptureObjectStructure, object> values)
    {
        TelemetryItem TelemetryItem = new();
        // The clock value is the only column that is checked: a row without it produces no item.
        // Every other column below is assigned without any check.
        var dateTime = values.GetValue<Client.Types.Date.DlmsDateTime>(instance, SpodesObject.Clock);
        if (dateTime is null)
        {
            return null;
        }
        TelemetryItem.TimeStamp = dateTime;

        TelemetryItem.VoltageA = values.GetValue<ScalableValue>(instance, SpodesObject.VoltageA);
        TelemetryItem.VoltageB = values.GetValue<ScalableValue>(instance, SpodesObject.VoltageB);
        TelemetryItem.VoltageC = values.GetValue<ScalableValue>(instance, SpodesObject.VoltageC);
        TelemetryItem.AmperageA = values.GetValue<ScalableValue>(instance, SpodesObject.AmperageA);
        TelemetryItem.AmperageB = values.GetValue<ScalableValue>(instance, SpodesObject.AmperageB);
        TelemetryItem.AmperageC = values.GetValue<ScalableValue>(instance, SpodesObject.AmperageC);
        TelemetryItem.ActivePower = values.GetValue<ScalableValue>(instance, SpodesObject.ActivePowerSum);
        TelemetryItem.ReactivePower = values.GetValue<ScalableValue>(instance, SpodesObject.ReactivePowerSum);
        TelemetryItem.Power = values.GetValue<ScalableValue>(instance, SpodesObject.FullPowerSum);
        TelemetryItem.PowerCoefficent = values.GetValue<ScalableValue>(instance, SpodesObject.PowerFactorSum);

        return TelemetryItem;
    }
}
