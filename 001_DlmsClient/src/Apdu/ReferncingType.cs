namespace Dlms.Client.Apdu;

/// <summary>
/// Logical-name or short-name referencing. Ln is the default value, so a new session proposes LN.
/// </summary>
public enum ReferncingType
{
    Ln = 0,
    Sn = 1,
}
