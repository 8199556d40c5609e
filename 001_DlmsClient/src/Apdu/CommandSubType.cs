namespace Dlms.Client.Apdu;

/// <summary>
/// Second byte of GET/SET/ACTION requests and responses (the CHOICE of the service variant).
/// </summary>
public enum CommandSubType : byte
{
    Normal = 1,
    NextDataBlock = 2,
    WithList = 3,
}
