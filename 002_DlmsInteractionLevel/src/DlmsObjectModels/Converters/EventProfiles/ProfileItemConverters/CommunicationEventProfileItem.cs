/*
 * Turns one captured row of the communication event journal into display text. Parse creates a
 * fresh item bound to the given profile object and hands it to the base Parse. UpdateDescription
 * then resolves EventCode to an enum member through the current driver's dictionary, fetches the
 * localized text for that member and passes it to the inherited GenerateDescription, which adds
 * the interface and address.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    using Client.Apdu;
    using Client.DlmsObjectModels;
    using Enums.EventProfiles;
    using Other;
    using System.Collections.Generic;
    using Types;

    ///  <summary>
    /// слоаврь событий связи
    /// </summary>
    public class CommunicationEventProfileItem : StemBaseProfileItemWithInterface
    {
        private static readonly string _resourceKey = "CommunicationProfile";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        ///  <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public CommunicationEventProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        ///  <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.CommunicationEvent)]
        public uint EventCode { get; set; }

        ///  <summary>
        /// событие
        /// </summary>
        public CommunicationProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            // The item this runs on only serves as a factory; the returned item is a new instance.
            return Parse(new CommunicationEventProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.CommunicationProfile;
            // A null anywhere in the chain or a code not in the dictionary ends in the
            // unknown-event text, and Event keeps its previous value.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            // The key is the prefix followed by the enum member name; GetString yields null if no
            // such entry exists.
            var eventDesk = _resource.GetString(_resourceKey + Event.ToString()!);
            var eventDescs = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
            // генерируем окончательное сообщение
            GenerateDescription(eventDescs);
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
