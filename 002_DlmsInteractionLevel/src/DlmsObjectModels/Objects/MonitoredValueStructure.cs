/*
 * Immutable description of one monitored value: its object type, its OBIS code and which of its
 * attributes is watched.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class MonitoredValueStructure
{
    public MonitoredValueStructure(ObjectType objectType, string obis, byte monitoredAttributeIndex)
    {
        ObjectType = objectType;
        Obis = obis;
        MonitoredAttributeIndex = monitoredAttributeIndex;
    }

    public ObjectType ObjectType { get; }

    public string Obis { get; }

    public byte MonitoredAttributeIndex { get; }

    /// <summary>
    /// Only the exact string "0.0.0.0.0.0" counts as unused; any other text, in any format, reports
    /// true.
    /// </summary>
    public bool IsUsed => Obis != @"0.0.0.0.0.0";
}
