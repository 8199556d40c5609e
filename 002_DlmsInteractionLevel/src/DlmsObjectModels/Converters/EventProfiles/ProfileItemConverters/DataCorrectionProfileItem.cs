/*
 * Builds the text for one captured row of the data correction journal. Parse makes a new item per
 * row and the base Parse fills it. UpdateDescription looks up the enum member for EventCode in the
 * driver's DataCorrectionProfile dictionary and reads the localized string whose key is the prefix
 * plus the member name. It hands that string to GenerateDescription, which also renders the
 * interface and address held by the base class.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    using Client.Apdu;
    using Client.DlmsObjectModels;
    using Enums.EventProfiles;
    using Other;
    using System.Collections.Generic;
    using Types;

    /// <summary>
    /// журнал событий корректировки данных
    /// </summary>
    public class DataCorrectionProfileItem : StemBaseProfileItemWithInterface
    {
        private static readonly string _resourceKey = "DataCorrectionProfile";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public DataCorrectionProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.DataCorrectionEvent)]
        public uint EventCode { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public DataCorrectionProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            return Parse(new DataCorrectionProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.DataCorrectionProfile;
            // On this path, code 17 gives a description of the unknown-event text, a space and 17,
            // with no interface or address.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            var eventDesk = _resource.GetString(_resourceKey + Event.ToString()!);
            // A null (no resource) and an empty string are treated alike and replaced by the same
            // unknown-event text, which is then still wrapped with interface and address.
            var eventDescs = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
            // генерируем окончательное сообщение
            GenerateDescription(eventDescs);
        }

        /// <summary>
        /// генерация ошибки, если событие не из списка
        /// </summary>
        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
