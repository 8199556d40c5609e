/*
 * Models a generic data object that holds one value of type T at attribute 2. It provides a
 * display string and a one-call refresh for ISingleValueObject.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class DlmsData<T> : DlmsObject , ISingleValueObject
    {
        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        /// <summary>
        /// The setter is public, so callers can swap in an attribute declared with a different data
        /// type or converter.
        /// </summary>
        public DlmsAttribute<T> Value { get; set; } = new DlmsAttribute<T>(DlmsDataType.Boolean, 2, null, AccessMode.Read);
        public override ObjectType ObjectType => ObjectType.Data;

        public enum Indexes : byte
        {
            ValueIndex = 2
        }

        public DlmsData(string obis, SpodesObject spodesObject)
        {
            Obis = obis;
            SpodesObject = spodesObject;
        }

        public string GetValueString()
        {
            // Yields "-" when no value has been read yet or when the attribute is null.
            var forReturn = Value?.Value?.ToString() ?? "-";
            return forReturn;
        }

        public async Task<bool> UpdateValue(DlmsManager dlmsManager) 
        {
            var response = await this.UpdateValue(dlmsManager, 2);
            return response.IsOk;
        }
    }
    
}
