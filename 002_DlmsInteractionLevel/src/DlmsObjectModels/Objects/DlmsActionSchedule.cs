/*
 * Models an action-scheduler object, identified by an OBIS string and a SpodesObject, that exposes
 * only its list of execution times as attribute 4.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsActionSchedule : DlmsObject
    {
        //0-0:15.0.4.255
        public override string Obis { get; set; }

        public override SpodesObject SpodesObject { get; set; }

        public override ObjectType ObjectType => ObjectType.ActionScheduler;

        /// <summary>
        /// An array of DlmsDateTime values that can be read and written; the converter maps between
        /// the APDU array and the typed array.
        /// </summary>
        public DlmsAttribute<DlmsDateTime[]> ExecutionTime { get; } = new DlmsAttribute<DlmsDateTime[]>(DlmsDataType.Array, 4, new ActionScheduleDlmsDateTimeArrayTypeConverter(), AccessMode.ReadWrite);

        public DlmsActionSchedule(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
