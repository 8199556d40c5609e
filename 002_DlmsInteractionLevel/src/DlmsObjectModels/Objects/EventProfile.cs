/*
 * Extends the generic profile with a converter, supplied at construction, that turns the read
 * buffer into typed event items instead of dictionaries. Reading still goes through the inherited
 * batch methods. ParseValue(DlmsManager) then passes the row array, the capture objects and
 * SpodesObject to that converter.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Профиль событий
    /// </summary>
    public class EventProfile : DlmsProfileGeneric
    {

        public EventProfile(string obis, SpodesObject spodesObject, BaseEventProfileConverter eventProfileConverter)
            : base(obis, spodesObject)
        {
            EventProfileConverter = eventProfileConverter;
        }

        public BaseEventProfileConverter EventProfileConverter { get; }

        public List<BaseEventProfileItem> ParseValue(DlmsManager manager)
        {
            if (Values.Value == null)
            {
                return null;
            }
            // As with the base ParseValue, returns null when nothing has been read or the buffer
            // is not a structure.
            if (Values.Value.Value is not ApduStructure globalStructure)
            {
                return null;
            }
            // If CaptureObjects itself is null, null is passed as the column list.
            return EventProfileConverter.Parse(CaptureObjects?.Value, globalStructure, manager, SpodesObject);
        }
    }



}
