namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    using Client.Apdu;
    using Client.DlmsObjectModels;
    using Client.Types.Date;
    using Other;
    using System.Collections.Generic;
    using Types;

    ///  <summary>
    /// словарь событий корректировки времени
    /// </summary>
    public class TimeCorrectionProfileItem : BaseEventProfileItem
    {
   
		static TimeCorrectionProfileItem()
		{
		}

		/// <summary>
		/// конструктор
		/// </summary>
		/// <param name="spodesObject"></param>
		public TimeCorrectionProfileItem(SpodesObject spodesObject) : base(spodesObject)
        {
            // ничего не делаем, так как из базового класса переменные запихиваются
        }

        ///  <summary>
        /// Дата и время часов до корректировки
        /// </summary>
        [SpodesObjectMap(SpodesObject.TimeBeforeCorrection)]
        public DlmsDateTime? TimeBeforeCorrection { get; set; }

        /// <inheritdoc/>
        public override BaseEventProfileItem Parse(List<DlmsCaptureObjectStructure> dlmsCaptureObjects, ApduObject obj, DlmsManager manager, SpodesObject eventProfile)
        {
            // Parses into a new instance, so this object acts only as a factory and its own
            // properties stay unchanged.
            return Parse(new TimeCorrectionProfileItem(eventProfile), dlmsCaptureObjects, obj, manager);
        }

        /// <inheritdoc/>
        public override void UpdateDescription(DlmsManager manager)
        {
            // Shift in whole seconds, positive when the clock moved forward; e.g. 12:00:00 before
            // and 12:00:30 after gives 30, and fractions are truncated by the int cast.
            var delta = (int)(Timestamp!.ToSystemDateTime() - TimeBeforeCorrection!.ToSystemDateTime()).TotalSeconds;
            // Only positive shifts get an explicit "+"; a negative value carries its own minus,
            // and zero is shown with no sign.
            var sign = delta > 0 ? "+" : "";
            // Format placeholders are {0} old time, {1} sign, {2} seconds.
            Description = string.Format(Resources.TimeCorrectionEventDescription, TimeBeforeCorrection.ToSystemDateTime(), sign, delta);
        }
    }
}
