/*
 * Reads the impulse output state by fetching two byte registers over DLMS, refreshing each from
 * the device, and mapping the pair through a nested table to one state code. Writes a state by
 * running the activate script of a script table with that code as its parameter. Read returns null
 * if an object is missing, a refresh fails, or the pair has no entry.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.ImpulseOutput;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemImpulseOutputService : IImpulseOutputService
{
    /// <summary>
    /// The outer key is the output mode and the inner key is the telemetry mode. For example,
    /// output 0x02 with telemetry 0x01 gives PowerAbsTelemetry (4). Output 0x01 gives Clk for
    /// telemetry 0x00 to 0x02, and unlisted pairs such as 0x00/0x00 give nothing.
    /// </summary>
    private static readonly Dictionary<byte, Dictionary<byte, StemImpulseMode>> _outputs = new()
    {
        {
            0x00, new()
            {
                { 0x01, StemImpulseMode.PowerTelemetry },
                { 0x02, StemImpulseMode.PowerVerification }
            }
        },                  
        {
            0x01, new()
            {
                { 0x00, StemImpulseMode.Clk },
                { 0x01, StemImpulseMode.Clk },
                { 0x02, StemImpulseMode.Clk }
            }
        },      
        {
            0x02, new()
            {
                { 0x01, StemImpulseMode.PowerAbsTelemetry },
                { 0x02, StemImpulseMode.PowerAbsVerification }
            }
        }
    };

    /// <summary>
    /// These byte values are the state codes that Read returns.
    /// </summary>
    private enum StemImpulseMode : byte
    {
        PowerTelemetry = 0x01,
        PowerVerification = 0x02,
        Clk = 0x03,
        PowerAbsTelemetry = 0x04,
        PowerAbsVerification = 0x05
    }

    public async Task<ImpulseOutputModel?> Read(DlmsManager dlmsManager)
    {
        // Получаем текущий режим телеметрии импульсного выхода
        var telemetryMode = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.TelemetryMode);
        if (telemetryMode == null)
            return null;
        if (!await telemetryMode.UpdateValue(dlmsManager))
            return null;
        // Получаем режим работы импульсного выхода
        var outputMode = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.OutputMode);
        if (outputMode == null)
            return null;
        if (!await outputMode.UpdateValue(dlmsManager))
            return null;
        // Вычисляем текущее состояние импульсного выхода
        if (!_outputs.TryGetValue(outputMode.Value!.Value, out var modes) || !modes.TryGetValue(telemetryMode.Value!.Value, out var state))
            return null;
        // The cast yields the enum's numeric code, from 1 to 5.
        return new ImpulseOutputModel { ImpulseOutputState = (byte)state };
    }

    public async Task<bool> Write(DlmsManager dlmsManager, ImpulseOutputModel model)
    {
        var script = dlmsManager.Objects.GetObject<DlmsScriptTable>(SpodesObject.ImpulseMode);
        if (script == null)
            return false;
            
        // The state byte is passed as-is as the script's parameter.
        script.Activate.Parameter = model.ImpulseOutputState;
        // The result is the IsOk flag of the script execution.
        return (await script.Execute(dlmsManager, script.Activate)).IsOk;
    }
}
