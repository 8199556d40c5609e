/*
 * Service response holding a byte switch time and a map from byte keys to IndicationMode arrays;
 * Modes starts with an empty dictionary.
 */
using System.Collections.Generic;
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

public class IndicationModel : BaseServiceResponse
{
    public MeterValue<byte> SwitchTime { get; set; } = new MeterValue<byte>();
    public MeterValue<Dictionary<byte, IndicationMode[]>> Modes { get; set; } = new MeterValue<Dictionary<byte, IndicationMode[]>>() { Value = new Dictionary<byte, IndicationMode[]>() };
}
