/*
 * Holds one entry of a day profile: a start time, the logical name of a script and a selector
 * within it, with conversion to and from a three-element APDU structure. Parse reads the elements
 * in a fixed order (time octet string, logical name, long-unsigned selector), and ToApdu writes
 * them back in that same order, so the two methods must change together.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DayProfileAction
    {
        public DayProfileAction(DlmsTime startTime, string scriptLogicalName, ushort scriptSelector) 
        {
            StartTime = startTime;
            ScriptLogicalName = scriptLogicalName;
            ScriptSelector = scriptSelector;
        }

        public DlmsTime StartTime { get; set; }
        public string ScriptLogicalName { get; set; }
        public ushort ScriptSelector { get; set; }

        /// <summary>
        /// Returns null when the object is not a structure or does not hold exactly three elements.
        /// A structure of the right size but with the wrong element types makes the casts below
        /// throw InvalidCastException instead.
        /// </summary>
        internal static DayProfileAction? Parse(ApduObject dayProfileActionStruct) 
        {
            if (dayProfileActionStruct.DataType != DlmsDataType.Structure)
                return null;

            var fileds = (ApduStructure)dayProfileActionStruct.Value;
                if (fileds.Objects.Count != 3)
                    return null;

            var timeBytes = (byte[])fileds.Objects[0].Value;
            var time = new DlmsTime(timeBytes);

            var converterObis = new OctetStringToObisTypeConverter();
            var scriptLogicalName = converterObis.Convert(fileds.Objects[1]);
            
            // Unboxing succeeds only when element 2 was boxed as a ushort; any other boxed numeric
            // type throws.
            var scriptSelector = (ushort)fileds.Objects[2].Value;

            return new DayProfileAction(time, scriptLogicalName, scriptSelector);
        }

        public ApduObject ToApdu() 
        {
            var converterObis = new OctetStringToObisTypeConverter();
            var logicalNameApduObject = converterObis.Convert(ScriptLogicalName);
            var forReturn = new ApduObject(DlmsDataType.Structure, new ApduStructure(new List<ApduObject>
            { 
                new ApduObject(DlmsDataType.OctetString, StartTime.GetBytes().ToArray()),
                logicalNameApduObject,
                new ApduObject(DlmsDataType.LongUnsigned, ScriptSelector)
            }));
            return forReturn;
        }
    }
}
