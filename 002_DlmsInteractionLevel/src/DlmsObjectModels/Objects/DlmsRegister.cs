/*
 * Models a register object: attribute 2 is its value, attribute 3 is a read-only scaler-unit
 * structure decoded by its converter, and method 1 is a reset that takes null data.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Регистр объект
    /// </summary>
    public class DlmsRegister : DlmsObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        /// <summary>
        /// Profile parsing checks this ObjectType to turn register columns at attribute 2 into
        /// Int64 values.
        /// </summary>
        public override ObjectType ObjectType => ObjectType.Register;

        /// <summary>
        /// Значение
        /// </summary>
        public DlmsAttribute<long> Value { get; set; } = new(DlmsDataType.UInt32, 2, null, AccessMode.ReadWrite);

        /// <summary>
        /// Масштабирование
        /// </summary>
        public DlmsAttribute<DlmsRegisterScalerUnitStructure> Scaler { get; }
            = new(DlmsDataType.Structure, 3, new DlmsRegisterScalerUnitStructureConverter(), AccessMode.Read);

        /// <summary>
        /// Сброс значения
        /// </summary>
        public DlmsMethod Reset { get; internal set; } = new(DlmsDataType.NullData, 1, MethodAccessMode.Access);

        /// <summary>
        /// Only Obis and SpodesObject are set here; the attribute and method descriptors come from
        /// their initializers.
        /// </summary>
        public DlmsRegister(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

    }
}
