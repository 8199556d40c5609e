namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    using Client.Apdu;
    using Client.DlmsObjectModels;
    using Other;
    using System.Collections.Generic;
    using Types;

    ///  <summary>
    /// Журнала состояния входов-выходов (импульсных выходов)
    /// </summary>
    public class StemInputOutputStateProfileItem : BaseEventProfileItem
    {
        /// <summary>
        /// The lookup below goes through ImpulseDescription and does not use this prefix.
        /// </summary>
        private static readonly string _resourceKey = "CommunicationProfile";
     
        ///  <summary>
        /// описание работы импульсного выхода
        /// </summary>
        private static readonly Dictionary<byte, string> ImpulseDescription = new()
        {
            { 1, Resources.StemImpulseMode1 },
            { 2, Resources.StemImpulseMode2 },
            { 3, Resources.StemImpulseMode3 },
            { 4, Resources.StemImpulseMode4 },
            { 5, Resources.StemImpulseMode5 },
        };

        ///  <summary>
        /// свойство полного доступа к ресурсами
        /// </summary>
        private static readonly global::System.Resources.ResourceManager _resource = new(typeof(Resources));

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="spodesObject"></param>
        public StemInputOutputStateProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        ///  <summary>
        /// состояние
        /// </summary>
        [SpodesObjectMap(SpodesObject.InputOutputStateEvent)]
        public byte State { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            // Parses into a new instance, so this object acts only as a factory and its own
            // properties stay unchanged.
            return Parse(new StemInputOutputStateProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            // The raw state byte is looked up directly, without the driver dictionaries, so the
            // result does not depend on the manager.
            if (ImpulseDescription.ContainsKey(State))
            {
                // The mode label and mode text are joined with a single space.
                Description = Resources.ImpulseOutputMode + " " + ImpulseDescription[State];
                return;
            }

            // Reached for any state byte outside the table.
            GenerateUnknownError();
        }

        /// <summary>
        /// генерация ошибки, если состояние не из списка
        /// </summary>
        protected void GenerateUnknownError()
        {
            // The text holds the raw state byte, so unmapped states stay identifiable.
            Description = $"{Resources.UnknownEvent}  {State}";
        }
    }
}
