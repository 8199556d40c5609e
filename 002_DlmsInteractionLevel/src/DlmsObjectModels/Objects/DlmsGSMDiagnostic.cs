/*
 * Models a cellular diagnostic object with four read-only attributes at indices 2, 3, 4 and 6:
 * operator name, status, circuit-switch status and cell information.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsGSMDiagnostic : DlmsObject
    {
        //0-0:25.6.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.GprsDiagnostic;
        /// <summary>
        /// Declared with the String data type and turned into text by the ASCII converter.
        /// </summary>
        public DlmsAttribute<string> Operator { get; internal set; } = new DlmsAttribute<string>(DlmsDataType.String, 2, new StringToASCIITypeConverter(), AccessMode.Read);
        public DlmsAttribute<GsmStatus> Status { get; internal set; } = new DlmsAttribute<GsmStatus>(DlmsDataType.Enum, 3, null, AccessMode.Read);
        public DlmsAttribute<GsmCircuitSwitchStatus> CircuitSwitchStatus { get; internal set; } = new DlmsAttribute<GsmCircuitSwitchStatus>(DlmsDataType.Enum, 4, null, AccessMode.Read);
        /// <summary>
        /// GsmCellInfoConverter maps the structure at index 6 to GSMCellInfo, while the two enum
        /// attributes before it have no converter.
        /// </summary>
        public DlmsAttribute<GSMCellInfo> CellInfo { get; internal set; } = new DlmsAttribute<GSMCellInfo>(DlmsDataType.Structure, 6, new GsmCellInfoConverter(), AccessMode.Read);

        public DlmsGSMDiagnostic(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }
    }
}
