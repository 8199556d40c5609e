/*
 * Describes one captured row of the external influences journal. Parse gives the base Parse a new
 * instance for the profile object. UpdateDescription maps EventCode to an enum member via the
 * driver's ExternalInfluencesProfile dictionary, then reads a localized string, preferring a
 * variant with the extra "Stem" prefix over the general one.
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
    /// словарь событий внешнего воздействия
    /// </summary>
    public class StemExternalInfluencesItem : BaseEventProfileItem
    {
        private static readonly string _specResourceKey = "Stem";
        private static readonly string _resourceKey = "ExternalInfluencesProfile";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public StemExternalInfluencesItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.ExternalInfluencesEvent)]
        public uint EventCode { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public ExternalInfluencesProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            return Parse(new StemExternalInfluencesItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.ExternalInfluencesProfile;
            // Covers a null manager, driver, model chain or dictionary as well as an unlisted
            // code.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            // Tries "Stem" + "ExternalInfluencesProfile" + member name first. Only a null result
            // (no entry) falls back to the key without "Stem", so an existing but empty specific
            // entry skips the general one and ends in the unknown-event text.
            var eventDesk = _resource.GetString(_specResourceKey + _resourceKey + Event.ToString()!) ?? _resource.GetString(_resourceKey + Event.ToString()!);
            var eventDescs = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
            // The text is used as is, without interface or address.
            Description = eventDescs;
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
