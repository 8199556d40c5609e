namespace Dlms.Client.Apdu;

/// <summary>
/// COSEM interface class ids, written on the wire as two bytes.
/// </summary>
public enum ObjectType : ushort
{
    Data = 1,
    Register = 3,
    DemandRegister = 5,
    ProfileGeneric = 7,
    Clock = 8,
    ScriptTable = 9,
    SpecialDaysTable = 11,
    AssociationLogicalName = 15,
    AssociationLogicalNameClass = AssociationLogicalName,
    ImageTransfer = 18,
    ActivatyCalendar = 20,
    ActionScheduler = 22,
    HdlcSetup = 23,
    PushSetup = 40,
    TcpUdpSetup = 41,
    Ip4Setup = 42,
    MacAdressSetup = 43,
    GPRSModemSetup = 45,
    GprsDiagnostic = 47,
    SecuritySetup = 64,
    DisconnectControl = 70,
    Limiter = 71,
    NtpSetup = 100,
}
