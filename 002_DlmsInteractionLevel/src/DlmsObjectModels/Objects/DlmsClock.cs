/*
 * Models a clock object: the current time, time zone and summer-time flag as attributes 2, 3 and
 * 8, plus a time-shift method 6 that takes a signed 16-bit value. Through ISingleValueObject it
 * provides a display string and a refresh, and both use only the current time.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Microsoft.Extensions.Logging;
using System;
using System.Runtime.Intrinsics.X86;
using System.Text.Unicode;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsClock : DlmsObject, ISingleValueObject
    {
        //0-0:1.0.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.Clock;


        /// <summary>
        /// The setters are internal, so outside code can read these attributes but cannot replace
        /// them.
        /// </summary>
        public DlmsAttribute<DlmsDateTime> CurrentTime { get; internal set; } = new DlmsAttribute<DlmsDateTime>(DlmsDataType.OctetString, 2, null, AccessMode.Read);
        public DlmsAttribute<int> Timezone { get; internal set; } = new DlmsAttribute<int>(DlmsDataType.Long, 3, null, AccessMode.Read);
        public DlmsAttribute<bool> IsSummerTimeEnabled { get; internal set; } = new DlmsAttribute<bool>(DlmsDataType.Boolean, 8, null, AccessMode.Read);

        public DlmsMethod<short> SoftTimeShift { get; internal set; } = new DlmsMethod<short>(DlmsDataType.Long, 6, null, MethodAccessMode.Access);

        /// <summary>
        /// Attribute indices as bytes, for UpdateValue and WriteValues.
        /// </summary>
        public static class Index
        {
            public const byte Time = 2;
            public const byte Timezone = 3;
        }

        public DlmsClock(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

        public string GetValueString()
        {
            // Falls back to "-" when the attribute or its value is null.
            var forReturn = CurrentTime?.Value?.ToString() ?? "-";
            return forReturn;
        }

        public async Task<bool> UpdateValue(DlmsManager dlmsManager)
        {
            // Reads only attribute 2, so Timezone and IsSummerTimeEnabled keep whatever values
            // they already had.
            var response = await this.UpdateValue(dlmsManager, 2);
            return response.IsOk;
        }
    }
}
