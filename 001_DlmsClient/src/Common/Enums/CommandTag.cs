/*
 * Lists the first byte of each APDU: plain xDLMS, globally ciphered (Glo), ACSE association and
 * release, and plain and ciphered services; InitiateResponse matches received bytes against these.
 */
namespace Dlms.Client.Common.Enums;

/// <summary>
/// First byte of an ACSE or xDLMS APDU.
/// </summary>
public enum CommandTag : byte
{
    InitiateRequest = 0x01,
    InitiateResponse = 0x08,
    ConfirmedServiceError = 0x0E,
    DataNotification = 0x0F,

    GloInitiateRequest = 0x21,
    GloReadRequest = 0x25,
    GloWriteRequest = 0x26,
    GloInitiateResponse = 0x28,
    GloReadResponse = 0x2C,
    GloWriteResponse = 0x2D,

    Aarq = 0x60,
    Aare = 0x61,
    Rlrq = 0x62,
    Rlre = 0x63,

    GetRequest = 0xC0,
    SetRequest = 0xC1,
    EventNotificationRequest = 0xC2,
    ActionRequest = 0xC3,
    GetResponse = 0xC4,
    SetResponse = 0xC5,
    ActionResponse = 0xC7,

    /// <summary>
    /// Each ciphered service tag is its plain one plus 8, e.g. GetRequest 0xC0 becomes 0xC8; the
    /// initiate tags differ by 0x20.
    /// </summary>
    GloGetRequest = 0xC8,
    GloSetRequest = 0xC9,
    GloEventNotificationRequest = 0xCA,
    GloMethodRequest = 0xCB,
    GloGetResponse = 0xCC,
    GloSetResponse = 0xCD,
    GloMethodResponse = 0xCF,

    ExceptionResponse = 0xD8,
    GeneralGloCiphering = 0xDB,
    GeneralCiphering = 0xDD,
    GeneralBlockTransfer = 0xE0,
}
