/*
 * Models a demand register whose raw value at attribute 2 must be combined with the scaler-unit
 * structure at attribute 4 before use. Read calls UpdateRegister, which fetches the scaler once
 * and the value on every call. ValueWithApplyedScaler then wraps the two into a ScalableValue. The
 * scaler is cached state: once it is set, later reads reuse it without asking the meter again.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsDemandRegister : DlmsObject
    {
        //1-0:31.4.0.255
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }

        public override ObjectType ObjectType => ObjectType.DemandRegister;
        public DlmsAttribute<uint> Period { get; set; } = new DlmsAttribute<uint>(DlmsDataType.DoubleLongUnsigned, 8, null, AccessMode.ReadWrite);
        public DlmsAttribute<DlmsRegisterScalerUnitStructure> Scaler { get; } = new DlmsAttribute<DlmsRegisterScalerUnitStructure>(DlmsDataType.Structure, 4, new DlmsRegisterScalerUnitStructureConverter(), AccessMode.Read);
        public DlmsAttribute<long> Value { get; set; } = new DlmsAttribute<long>(DlmsDataType.DoubleLong, 2, null, AccessMode.ReadWrite);

        public DlmsMethod Reset { get; internal set; } = new DlmsMethod(DlmsDataType.NullData, 1, MethodAccessMode.Access);
        public DlmsDemandRegister(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

        /// <summary>
        /// Returns false only when the inner Read gives null, which happens when the update fails.
        /// An unavailable value still yields an empty MeterValue, and that empty value is passed to
        /// Init.
        /// </summary>
        public async Task<bool> Read(DlmsManager manager, MeterValue<ScalableValue> modelValue)
        {
            var meterValue = await this.Read(manager);
            if (meterValue == null)
                return false;
            
            modelValue.Init(meterValue);
            return true;
        }

        public async Task<bool> UpdateRegister(DlmsManager dlmsManager)
        {
            var scalerResponse = await this.UpdateScallerIfNeeded(dlmsManager);
            if (!scalerResponse.IsOk)
                return false;

            // The value is read only after the scaler step reports success, so a failed scaler
            // read leaves Value untouched.
            var response = await this.UpdateValue(dlmsManager, 2);
            return response.IsOk;
        }
        
        public async Task<Response> UpdateScallerIfNeeded(DlmsManager dlmsManager)
        {
            if(Scaler.Value == null)
                return await this.UpdateValue(dlmsManager, 4);

            // With a cached scaler this returns a new Response without contacting the meter, and
            // UpdateRegister continues only if that Response's IsOk is true.
            return new Response();
        }

        public ScalableValue ValueWithApplyedScaler() 
        {
            // Returns null until both the scaler and the value attribute exist;
            // AdditionalScaler.None means no additional scaler is applied.
            if (Scaler?.Value == null || Value == null)
                return null;

            return new ScalableValue(Value.Value, Scaler.Value, Client.DlmsObjectModels.AdditionalScaler.None);
        }

        public async Task<MeterValue<ScalableValue>> Read(DlmsManager manager)
        {
            if (!Value.IsAvailable)
                return new MeterValue<ScalableValue>();
            var updated = await UpdateRegister(manager);
            if(!updated)
                return null;
            var value = ValueWithApplyedScaler();
            // The read-only flag comes from the value attribute's access mode, not from the
            // scaler.
            return new MeterValue<ScalableValue>(value, Value.AccessMode.IsReadOnly());
        }
    }
}
