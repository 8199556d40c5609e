/*
 * Turns one captured row of an event profile into an item with an event code and a description.
 * Parse fills a new instance for each row. UpdateDescription runs after Parse and maps the code
 * through the driver's dictionary to an event value, then looks up that value's resource string.
 * Both of its paths set Description: either to that text or to the unknown-event text with the
 * code.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Other;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    public class AmperageProfileItem : BaseEventProfileItem
    {
        private static readonly string _resourceKey = "AmperageProfile";

        private static readonly System.Resources.ResourceManager _resource =
            new System.Resources.ResourceManager(typeof(Resources));

        public AmperageProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
        }

        [SpodesObjectMap(SpodesObject.AmperageEvent)]
        public uint EventCode { get; set; }

        public AmperageProfileEvent? Event { get; set; }

        public override BaseEventProfileItem Parse(
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduObject obj,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // Building a new item here keeps the values of one row separate from the next when the
            // same parser is reused.
            return Parse(new AmperageProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        public override void UpdateDescription(DlmsManager manager)
        {
            var eventProfiles = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.AmperageProfile;
            if (eventProfiles == null || !eventProfiles.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = eventProfiles[EventCode];

            // The key is the prefix joined with the enum member name, so a code mapped to member X
            // reads the resource AmperageProfileX.
            string? desc = _resource.GetString(_resourceKey + Event.ToString());

            // A missing resource falls back to the unknown-event text, the same as a code that is
            // not in the dictionary.
            Description = string.IsNullOrEmpty(desc) ? $"{Resources.UnknownEvent} {EventCode}" : desc;
        }

        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent} {EventCode}";
        }
    }
}
