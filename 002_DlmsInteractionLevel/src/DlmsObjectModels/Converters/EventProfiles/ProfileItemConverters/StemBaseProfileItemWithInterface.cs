/*
 * Shared base for journal items whose rows also carry an address and an interface code. Derived
 * classes compute a localized event text and call GenerateDescription, which joins that text with
 * a readable interface name and the address into Description.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    using Client.DlmsObjectModels;
    using Other;
    using System.Collections.Generic;

    ///  <summary>
    /// класс для журнала, содержащего интерфейс
    /// </summary>
    public abstract class StemBaseProfileItemWithInterface : BaseEventProfileItem
    {
        ///  <summary>
        /// адресс события
        /// </summary>
        [SpodesObjectMap(SpodesObject.Address)]
        public uint Address { get; set; }

        ///  <summary>
        /// код интерфейса 
        /// </summary>
        [SpodesObjectMap(SpodesObject.Interface)]
        public byte Interface { get; set; }

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        protected StemBaseProfileItemWithInterface(SpodesObject spodesObject) : base(spodesObject)
        {
        }

        /// <summary>
        /// метод заполняет сообщение журнала
        /// </summary>
        /// <param name="eventDesk"></param>
        public void GenerateDescription(string eventDesk)
        {
            // Codes 0x00 to 0x05 map to localized interface names from the table below; any other
            // code is shown as its decimal number, so Interface 9 becomes "9".
            var interfaceDisc = InterfaceDescription.ContainsKey(Interface) ? InterfaceDescription[Interface] : $"{Interface}";
            // Format arguments are {0} event text, {1} interface text and {2} address; the
            // resource string decides their order and the wording around them.
            Description = string.Format(Resources.StemBaseProfileItemWithInterfaceDescription, eventDesk, interfaceDisc, Address);
        }

        ///  <summary>
        /// список описания интерфейсов интерфейсов
        /// </summary>
        protected static readonly Dictionary<byte, string> InterfaceDescription = new()
        {
            { 0x00, Resources.StemInterfaceRs4851 },
            { 0x01, Resources.StemInterfaceRs4852 },
            { 0x02, Resources.StemInterfaceOpto },
            { 0x03, Resources.StemInterfaceSocket1 },
            { 0x04, Resources.StemInterfaceSocket2 },
            { 0x05, Resources.StemInterfaceGSM },
        };
    }
}
