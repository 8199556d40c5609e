using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;

namespace Dlms.Client.DlmsCommands.Action;

/// <summary>
/// Action-Request-Normal: invokes one method, with an optional parameter.
/// </summary>
public class ActionRequestNormal : BaseAPDU
{
    public InvokeIdAndPriority InvokeIdAndPriority { get; } = new();
    public CommandSubType SubTag { get; }
    public ObjectType ObjectType { get; }
    public string Obis { get; }
    public byte MethodIndex { get; }
    public ApduObject? Parameter { get; }

    public ActionRequestNormal(DlmsSession session, ObjectType objectType, string obis, byte methodIndex, ApduObject? parameter)
    {
        Tag = CommandTag.ActionRequest;
        SubTag = CommandSubType.Normal;
        ObjectType = objectType;
        Obis = obis;
        MethodIndex = methodIndex;
        Parameter = parameter;
    }

    public string GetDescription()
    {
        return $"ActionRequest Normal {Obis}/{MethodIndex}";
    }

    public List<byte> GetData()
    {
        // Tag, subtype, invoke-id, method descriptor (class id, instance id, method id),
        // then the optional parameter: 01 + Data, or 00 when there is none.
        var data = new List<byte> { (byte)Tag, (byte)SubTag, InvokeIdAndPriority.GetData() };
        data.AddUint16ValueWithoutSize((ushort)ObjectType);
        data.AddRange(Obis.Split('.').Select(byte.Parse));
        data.Add(MethodIndex);
        if (Parameter == null)
        {
            data.Add(0);
        }
        else
        {
            data.Add(1);
            data.AddRange(Parameter.GetData());
        }
        return data;
    }
}
