/*
 * Describes one captured row of the network quality measurement journal, whose event code is a
 * single byte rather than a uint. UpdateDescription resolves the code through the driver's
 * StemNetworkQualityProfile dictionary and reads the localized string keyed by
 * "StemNetworkQualityProfile" plus the enum member name. Parse hands a new instance to the base
 * Parse.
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
    /// Журнал измерения качества связи
    /// </summary>
    public class StemNetworkQualityProfileItem : BaseEventProfileItem
    {
        private static readonly string _resourceKey = "StemNetworkQualityProfile";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public StemNetworkQualityProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.NetworkQualityProfileEvent)]
        public byte EventCode { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public StemNetworkQualityProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            return Parse(new StemNetworkQualityProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.StemNetworkQualityProfile;
            // A null anywhere in the chain or a code missing from the dictionary gives the
            // unknown-event text; Event is left as it was.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            var eventDesk = _resource.GetString(_resourceKey + Event.ToString()!);
            // A missing (null) or empty resource falls back to the same unknown-event text and
            // code as the unlisted-code path, so code 3 becomes that text followed by " 3".
            Description = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
