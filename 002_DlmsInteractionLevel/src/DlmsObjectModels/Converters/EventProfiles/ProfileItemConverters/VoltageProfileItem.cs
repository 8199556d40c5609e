/*
 * Describes one captured row of the voltage event journal, which carries the depth and duration of
 * a dip or overvoltage and a phase voltage besides the event code. UpdateDescription maps
 * EventCode to an enum member through the driver's VoltageProfile dictionary and reads a localized
 * string, trying a "Stem"-prefixed key first and a plain key second. For Dip, Overstrain and
 * VoltageAbortStart it adds the measured values to the text.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    using Client.Apdu;
    using Client.DlmsObjectModels;
    using DataTypes;
    using Enums.EventProfiles;
    using Other;
    using System.Collections.Generic;
    using Types;

    /// <summary>
    /// Журнал событий напряжения
    /// </summary>
    public class VoltageProfileItem : BaseEventProfileItem
    {
        private static readonly string _resourceKey = "VoltageProfileEvent";
        private static readonly string _specResourceKey = "Stem";
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public VoltageProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        /// <summary>
        /// код события
        /// </summary>
        [SpodesObjectMap(SpodesObject.VoltageEvent)]
        public uint EventCode { get; set; }

        /// <summary>
        /// Глубина провала/перенапряжения напряжения
        /// </summary>
        [SpodesObjectMap(SpodesObject.DepthOfDipOvervoltage)]
        public ScalableValue? DepthOfDipOvervoltage { get; set; }

        /// <summary>
        /// Длительность провала/перенапряжения напряжения  - в секундах
        /// </summary>
        [SpodesObjectMap(SpodesObject.DurationOfDipOvervoltage)]
        public uint? DurationOfDipOvervoltage { get; set; }

        /// <summary>
        /// Напряжение по любой фазе
        /// </summary>
        [SpodesObjectMap(SpodesObject.VoltageOfAnyPhase)]
        public ScalableValue? VoltageOfAnyPhase { get; set; }

        /// <summary>
        /// событие
        /// </summary>
        public VoltageProfileEvent? Event { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            return Parse(new VoltageProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            var dict = manager?.CurrentDriver?.UIModels?.EventProfilesModels?.VoltageProfile;
            // A null in the chain or an unlisted code yields the unknown-event text with the code;
            // Event keeps its earlier value.
            if (dict is null || !dict.ContainsKey(EventCode))
            {
                GenerateUnknownError();
                return;
            }

            Event = dict[EventCode];
            var exactly = _resource.GetString(_specResourceKey + _resourceKey + Event.ToString());
            // Only a null prefixed lookup falls back to the plain key; an empty prefixed entry is
            // kept.
            var eventDesk = exactly ?? _resource.GetString(_resourceKey + Event.ToString()!);
            // Unlike the other journals, a missing or empty text becomes the literal
            // "[[VoltageProfileEvent]]" instead of the unknown-event text, and that literal can
            // still be embedded in the full message.
            var eventDescs = string.IsNullOrEmpty(eventDesk) ? $"[[{_resourceKey}]]" : eventDesk;
            // Only these three members get the measured values; every other event uses the text
            // alone.
            if (Event is VoltageProfileEvent.Dip or VoltageProfileEvent.Overstrain or VoltageProfileEvent.VoltageAbortStart)
            {
                GenerateFullMessage(eventDescs);
            }
            else
            {
                Description = eventDescs;
            }
        }

        /// <summary>
        /// Метод генерирует ошибки в случае неттизвестного события
        /// </summary>
        protected void GenerateUnknownError()
        {
            Description = $"{Resources.UnknownEvent}  {EventCode}";
        }

        protected void GenerateFullMessage(string eventDescs)
        {
            // Format arguments are {0} event text, {1} duration, {2} phase voltage and {3} depth.
            // string.Format renders a null argument as an empty string, so a row lacking these
            // values still formats.
            Description = string.Format(Resources.StemVoltageEventDescription,
                new object[] { eventDescs, DurationOfDipOvervoltage, VoltageOfAnyPhase, DepthOfDipOvervoltage });
        }
    }
}
