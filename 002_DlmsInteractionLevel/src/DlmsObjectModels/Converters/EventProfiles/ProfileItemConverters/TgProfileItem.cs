/*
 * Describes one captured row of the journal whose events are resolved through the driver's
 * TgProfile dictionary. Parse gives the base Parse a new instance bound to the profile object.
 * UpdateDescription turns EventCode into an enum member and uses the localized string keyed by
 * "TgProfile" plus that member's name as the whole description.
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
    /// Журнал событий тарификатора
    /// </summary>
    public class TgProfileItem : BaseEventProfileItem
    {
        private static readonly string _resourceKey = "TgProfile";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public TgProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.TgEvent)]
        public uint EventCode { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public TgProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            // The item this runs on acts only as a factory; each call returns a separate instance.
            return Parse(new TgProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.TgProfile;
            // Null links in the chain and codes absent from the dictionary both produce the
            // unknown-event text.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            var eventDesk = _resource.GetString(_resourceKey + Event.ToString()!);
            // A null (no entry) or empty resource text also falls back to the unknown-event text
            // and the code.
            Description = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
