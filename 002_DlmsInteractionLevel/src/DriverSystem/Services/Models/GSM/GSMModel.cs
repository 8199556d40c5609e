/*
 * Models of a meter's GSM modem settings, with each value wrapped in a MeterValue that carries
 * support, read-only and write flags. ApnModel and CommunicationParametersModel each turn their
 * fields into one slash-separated string for Stem and parse such a string back, keeping
 * IsSupported and IsReadOnly in both directions. An unsupported input always gives an unsupported
 * result with no Value. GsmModel gathers the APN for each SIM, the communication parameters,
 * addresses, ports, timeouts, operator, cell and status values into one service response.
 */
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;

public class ApnModel
{
    public string Apn { get; set; } = string.Empty;
    public string ApnPassword { get; set; } = string.Empty;
    public string ApnLogin { get; set; } = string.Empty;

    /// <summary>
    /// Конвертует в MeterValue для Stem
    /// </summary>
    public static MeterValue<string> ToStemMeterValue(MeterValue<ApnModel> model)
    {
        // The early return for unsupported input means the Value assertions below are only reached
        // when the value is marked supported.
        if (!model.IsSupported)
            return new MeterValue<string>() { IsSupported = false, IsReadOnly = model.IsReadOnly };

        return new MeterValue<string>()
        {
            IsSupported = true,
            IsReadOnly = model.IsReadOnly,
            Value = $"{model.Value!.Apn}/{model.Value!.ApnLogin}/{model.Value!.ApnPassword}",
            NeedWrite = model.NeedWrite
        };
    }

    /// <summary>
    /// Конвертует из MeterValue для Stem
    /// </summary>
    public static MeterValue<ApnModel> ParseStem(MeterValue<string> apn)
    {
        if (!apn.IsSupported)
            return new MeterValue<ApnModel>() { IsSupported = false, IsReadOnly = apn.IsReadOnly };

        // NeedWrite is not taken from the input here, unlike in ToStemMeterValue.
        var result = new MeterValue<ApnModel>() { IsReadOnly = apn.IsReadOnly, IsSupported = true, Value = new ApnModel() };

        // With a slash, "internet/user" gives Apn "internet", login "user" and an empty password.
        // Without one, the whole string becomes the Apn (a null string becomes empty), and login
        // and password stay empty.
        if (apn.Value != null && apn.Value.Contains('/'))
        {
            var values = apn.Value.Split('/');
            result.Value!.Apn = values[0];
            result.Value!.ApnLogin = values[1];
            // Segments after the third are dropped.
            result.Value!.ApnPassword = values.Length > 2 ? values[2] : string.Empty;
        }
        else
        {
            result.Value!.Apn = apn.Value ?? string.Empty;
        }

        return result;
    }
}

public class CommunicationParametersModel
{
    public ModemMode Mode { get; set; }
    public string SmsCenter { get; set; } = string.Empty;

    /// <summary>
    /// Конвертует в MeterValue для Stem
    /// </summary>
    public static MeterValue<string> ToStemMeterValue(MeterValue<CommunicationParametersModel> model)
    {
        if (!model.IsSupported)
            return new MeterValue<string>() { IsSupported = false, IsReadOnly = model.IsReadOnly };

        return new MeterValue<string>()
        {
            IsSupported = true,
            IsReadOnly = model.IsReadOnly,
            Value = $"{(int)model.Value!.Mode}/{model.Value!.SmsCenter}",
            NeedWrite = model.NeedWrite
        };
    }

    /// <summary>
    /// Конвертует из MeterValue для Stem
    /// </summary>
    public static MeterValue<CommunicationParametersModel> ParseStem(MeterValue<string> cpModel)
    {
        if (!cpModel.IsSupported)
            return new MeterValue<CommunicationParametersModel>() { IsSupported = false, IsReadOnly = cpModel.IsReadOnly };

        var result = new MeterValue<CommunicationParametersModel>() { IsReadOnly = cpModel.IsReadOnly, IsSupported = true, Value = new CommunicationParametersModel() };

        if (cpModel.Value != null && cpModel.Value.Contains('/'))
        {
            var values = cpModel.Value.Split('/');
            // The first segment must parse as an int, or int.Parse throws; a third or later
            // segment is ignored.
            result.Value!.Mode = (ModemMode)int.Parse(values[0]);
            result.Value!.SmsCenter = values[1];
        }
        else
        {
            // Without a slash, the whole string is the SMS center and Mode keeps its default, the
            // enum's zero value.
            result.Value!.SmsCenter = cpModel.Value ?? string.Empty;
        }

        return result;
    }
}

public class GsmModel : BaseServiceResponse
{
    public MeterValue<ApnModel> APN { get; set; } = new MeterValue<ApnModel>();
    public MeterValue<ApnModel> APNSecondSim { get; set; } = new MeterValue<ApnModel>();
    public MeterValue<string> SecondSimSmsCenter { get; set; } = new MeterValue<string>();
    public MeterValue<CommunicationParametersModel> CommunicationParameters { get; set; } = new MeterValue<CommunicationParametersModel>();
    public MeterValue<string> ClientIP { get; set; } = new MeterValue<string>();
    public MeterValue<ushort> ServerModePort { get; set; } = new MeterValue<ushort>();
    public MeterValue<ushort> InterFrameTimeout { get; set; } = new MeterValue<ushort>();
    public MeterValue<ushort> InterCharachterTimeout { get; set; } = new MeterValue<ushort>();
    public MeterValue<string> Operator { get; set; } = new MeterValue<string>();
    public MeterValue<GSMCellInfo> CellInfo { get; set; } = new MeterValue<GSMCellInfo>();
    public MeterValue<GsmStatus> Status { get; set; } = new MeterValue<GsmStatus>();
    public MeterValue<GsmCircuitSwitchStatus> CircuitSwitchStatus { get; set; } = new MeterValue<GsmCircuitSwitchStatus>();
    public MeterValue<string> ServerIP { get; set; } = new MeterValue<string>();
    public MeterValue<string> IMEI { get; set; } = new MeterValue<string>();
    public MeterValue<int> ServerModeInactivityTimeout { get; set; } = new MeterValue<int>();
    public MeterValue<byte> ActiveSim { get; set; } = new MeterValue<byte>();
}
