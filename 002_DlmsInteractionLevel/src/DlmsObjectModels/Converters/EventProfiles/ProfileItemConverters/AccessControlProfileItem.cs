/*
 * Turns one captured row of an event profile into an item that carries an event code, then gives
 * it a readable description. Parse fills a fresh instance from the row. UpdateDescription must run
 * after Parse has set EventCode: it maps the code through the driver's dictionary to an event
 * value and then to a localized resource string.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Other;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    public class AccessControlProfileItem : StemBaseProfileItemWithInterface
    {
        private static readonly string _resourceKey = "AccessControlProfile";

        private static readonly System.Resources.ResourceManager _resource =
            new System.Resources.ResourceManager(typeof(Resources));

        public AccessControlProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
        }

        /// <summary>
        /// Parse fills this from the column whose object maps to AccessControlEvent, and
        /// UpdateDescription uses it as the dictionary key.
        /// </summary>
        [SpodesObjectMap(SpodesObject.AccessControlEvent)]
        public uint EventCode { get; set; }

        public AccessControlProfileEvent? Event { get; set; }

        public override BaseEventProfileItem Parse(
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduObject obj,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // A new instance is filled on each call, so one item can serve as the parser for every
            // row without rows sharing values.
            return Parse(new AccessControlProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.AccessControlProfile;
            if (dict == null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            string? desc = _resource.GetString(_resourceKey + Event.ToString());

            // A missing resource gives the placeholder text [[AccessControlProfile]] rather than
            // the unknown-event text.
            string deafaultDescription = string.IsNullOrEmpty(desc) ? $"[[{_resourceKey}]]" : desc;

            GenerateDescription(deafaultDescription);
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
