/*
 * Holds one frequency profile row as an index and a timestamp. Parse builds it from a row
 * dictionary of the kind DlmsProfileGeneric.ParseValue returns. It finds the index and clock
 * columns by the OBIS codes of those objects in the manager's object list. The ++ operator steps a
 * record to the next sample.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class FrequnecyIndexProfileRecord
    {
        public ushort Index { get; set; }

        public DateTime Time { get; set; }

        /// <summary>
        /// Changes and returns the same instance, so every reference sees the change: Index 5 at
        /// 12:00:00 becomes Index 6 at 12:00:10.
        /// </summary>
        public static FrequnecyIndexProfileRecord operator ++(FrequnecyIndexProfileRecord record)
        {
            record.Index++;
            record.Time = record.Time.AddSeconds(10d);
            return record;
        }

        /// <summary>
        /// Returns null if either object is missing from the manager or if the clock column is not
        /// a DlmsDateTime. First throws InvalidOperationException when no column matches, and the
        /// cast needs a boxed ushort.
        /// </summary>
        public static FrequnecyIndexProfileRecord Parse(Dictionary<DlmsCaptureObjectStructure, object> data, DlmsManager dlmsManager)
        {

            var indexObj = dlmsManager.Objects.GetObject(SpodesObject.StemFrequencyIndexProfileIndexObject);
            var clockObj = dlmsManager.Objects.GetObject(SpodesObject.Clock);

            if (indexObj == null || clockObj == null)
            {
                return null;
            }

            var result = new FrequnecyIndexProfileRecord()
            {
                Index = (ushort)data.First(d => d.Key.Obis == indexObj.Obis).Value,//для разбора пишет в порядке столбцов profile generic 1 x-index 2 y-time 3 val
            };

            //Записываем в структуру значение времени
            var dateTimeData = data.First(captureObj => captureObj.Key.Obis == clockObj.Obis).Value as DlmsDateTime;
            if (dateTimeData == null)
            {
                return null;
            }
            result.Time = dateTimeData.ToSystemDateTime();
            return result;
        }
    }




}
