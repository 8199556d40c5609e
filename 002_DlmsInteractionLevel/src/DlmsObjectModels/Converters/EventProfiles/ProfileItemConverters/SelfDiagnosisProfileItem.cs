/*
 * Produces the description of one captured self-diagnosis journal row. Unlike the journals that
 * carry an interface, this class derives straight from BaseEventProfileItem, so the final text is
 * only the localized event string with no interface or address. Parse delegates to the base Parse
 * with a new instance, and UpdateDescription resolves EventCode through the driver's
 * SelfDiagnosisProfile dictionary before the resource lookup.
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
    /// Журнал событий самодиагностики
    /// </summary>
    public class SelfDiagnosisProfileItem : BaseEventProfileItem
    {
        private static readonly string _resourceKey = "SelfDiagnosisProfile";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public SelfDiagnosisProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.SelfDiagnosisEvent)]
        public uint EventCode { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public SelfDiagnosisProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            return Parse(new SelfDiagnosisProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.SelfDiagnosisProfile;
            // Reached when the manager, driver, UI models or event models are null, or the code is
            // unlisted; Event is not changed.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            var eventDesk = _resource.GetString(_resourceKey + Event.ToString()!);
            // A missing or empty resource string yields the unknown-event text followed by the
            // code, the same text as the unlisted-code path.
            Description = string.IsNullOrEmpty(eventDesk) ? $"{Resources.UnknownEvent} {EventCode}" : eventDesk;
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
