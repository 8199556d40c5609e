/*
 * Models a security setup object. Attributes 2 and 3 expose the policy and the suite as read-only
 * enums. Attributes 4 and 5 hold the client and server system titles as octet strings, turned into
 * text by OctetStringToASCIITypeConverter, and only the client title is writable. Method 1 sets
 * the policy from an enum value, and method 2 sends a GlobalKeyTransferOptions value, which
 * GlobalKeyTransferOptionsConverter encodes as an array. That record bundles the KEK bytes, a list
 * of key-type and key-byte pairs, and the suite.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Объект защиты
    /// </summary>
    public class DlmsSecuritySetup : DlmsObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.SecuritySetup;

        /// <summary>
        /// Политика защиты
        /// </summary>
        public DlmsAttribute<SecurityPolicy> SecurityPolicy { get; internal set; } = new(DlmsDataType.
            Enum, 2, null, AccessMode.Read);

        /// <summary>
        /// Набор безопасности
        /// </summary>
        public DlmsAttribute<SecuritySuite> SecuritySuite { get; internal set; } = new(DlmsDataType.
            Enum, 3, null, AccessMode.Read);

        /// <summary>
        /// Текущйи системный заголовок клиента
        /// </summary>
        public DlmsAttribute<string> ClientSystemTitle { get; internal set; } = new(dataType: DlmsDataType.OctetString, 4, new OctetStringToASCIITypeConverter(), AccessMode.ReadWrite);

        /// <summary>
        /// Текущий системный заголовок сервера
        /// </summary>
        public DlmsAttribute<string> ServerSystemTitle { get; internal set; } = new(dataType: DlmsDataType.OctetString, 5, new OctetStringToASCIITypeConverter(), AccessMode.Read);

        /// <summary>
        /// Установка политики защиты
        /// </summary>
        public DlmsMethod<SecurityPolicy> SetSecurityPolicy { get; internal set; } = new(DlmsDataType.
            Enum, 1, null, MethodAccessMode.Access);

        /// <summary>
        /// Передача глобальных ключей
        /// </summary>
        public DlmsMethod<GlobalKeyTransferOptions> GlobalKeyTransfer { get; internal set; } = new(DlmsDataType.
            Array, 2, new GlobalKeyTransferOptionsConverter(), MethodAccessMode.Access);

        /// <summary>
        /// The descriptors have internal setters, so only this assembly can replace them; the
        /// constructor only stores the OBIS code and SpodesObject.
        /// </summary>
        public DlmsSecuritySetup(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

    }

    /// <summary>
    /// Параметры передачи глобальных ключей
    /// </summary>
    public record GlobalKeyTransferOptions(byte[] KEK, List<KeyValuePair<GlobalKeyType, byte[]>> Keys, SecuritySuite Suite);


}
