/*
 * Describes one captured row of the on/off journal. Parse passes a fresh instance to the base
 * Parse. UpdateDescription maps EventCode to an enum member via the driver's OnOffProfile
 * dictionary, then reads localized text, first under a "Stem"-prefixed key and then under the
 * plain one.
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
    /// слоаврь включения и выключения
    /// </summary>
    public class StemOnOffProfileItem : BaseEventProfileItem
    {
        private static readonly string _resourceKey = "OnOffProfile";
        private static readonly string _specResourceKey = "Stem";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public StemOnOffProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.OnOffEvent)]
        public uint EventCode { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public OnOffProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            return Parse(new StemOnOffProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.OnOffProfile;
            // Any null in the chain or an unlisted code stops here; Event keeps its earlier value.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            var exact = _resource.GetString(_specResourceKey + _resourceKey + Event.ToString());
            // The plain key "OnOffProfile" + member name is read only when the "Stem"-prefixed
            // entry is absent; an empty prefixed entry is kept and then becomes the unknown-event
            // text below.
            var eventDesk = exact ?? _resource.GetString(_resourceKey + Event.ToString()!);
            // No interface or address is added; the string is the whole description.
            Description = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent}  {EventCode}";
        }
    }
}
