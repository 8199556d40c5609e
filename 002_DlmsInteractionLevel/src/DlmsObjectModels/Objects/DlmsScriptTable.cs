/*
 * Models a script table that exposes no attributes and one operation, method 1 Activate, which
 * takes a UInt16 argument with no converter; the constructor only stores the OBIS code and
 * SpodesObject.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Таблица скриптов
    /// </summary>
    public class DlmsScriptTable : DlmsObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.ScriptTable;

        /// <summary>
        /// Активация
        /// </summary>
        public DlmsMethod<ushort> Activate { get; internal set; } = new(DlmsDataType.
            UInt16, 1, null, MethodAccessMode.Access);

        public DlmsScriptTable(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

    }
}
