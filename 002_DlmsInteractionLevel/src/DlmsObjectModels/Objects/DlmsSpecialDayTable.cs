/*
 * Models a special day table whose attribute 2 is a read-only array that SpecialDayTypeConverter
 * turns into SpecialDay items; the constructor only stores the OBIS code and SpodesObject.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Таблица особых дней
    /// </summary>
    public class DlmsSpecialDayTable : DlmsObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.SpecialDaysTable;

        public DlmsAttribute<SpecialDay[]> Entries { get; } = new(DlmsDataType.Array, 2, new 
            SpecialDayTypeConverter(), AccessMode.Read);

        /// <summary>
        /// EntriesIndex has to stay equal to the attribute index given to Entries, which is 2.
        /// </summary>
        public enum Indexes : byte
        {
            EntriesIndex = 2
        }

        public DlmsSpecialDayTable(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

    }
}
