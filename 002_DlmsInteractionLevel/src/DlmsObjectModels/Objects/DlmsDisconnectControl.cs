/*
 * Models a disconnect-control object: a switch status and a control state at attributes 2 and 3, a
 * control mode at 4, and two parameterless methods, 1 and 2, for disconnect and connect.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsDisconnectControl : DlmsObject
    {
        //0-0:96.3.10.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.DisconnectControl;

        public DlmsAttribute<bool> SwitchStatus { get; } = new DlmsAttribute<bool>(DlmsDataType.Boolean, 2, null, AccessMode.Read);
        public DlmsAttribute<ControlState> ControlState { get; } = new DlmsAttribute<ControlState>(DlmsDataType.Enum, 3, null, AccessMode.Read);
        /// <summary>
        /// ControlMode is the only attribute here declared ReadWrite; like ControlState, it has no
        /// converter.
        /// </summary>
        public DlmsAttribute<ControlMode> ControlMode { get; } = new DlmsAttribute<ControlMode>(DlmsDataType.Enum, 4, null, AccessMode.ReadWrite);

        /// <summary>
        /// Both methods use NullData, so they are invoked without an argument and differ only in
        /// method index.
        /// </summary>
        public DlmsMethod Disconnect { get; } = new DlmsMethod(DlmsDataType.NullData, 1, MethodAccessMode.Access);
        public DlmsMethod Connect { get; } = new DlmsMethod(DlmsDataType.NullData, 2, MethodAccessMode.Access);
        
        public DlmsDisconnectControl(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

        
    }
}
