/*
 * Turns raw profile rows into scaled values, using scaler-unit pairs read from the profile's own
 * Values attribute. The pairs are matched by position to CaptureObjects. In each row, a column
 * that has a pair becomes a ScalableValue, and any other column is copied unchanged. Apply returns
 * null when the Values layout does not match the capture objects.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsObjectModels
{
    public class DlmsScalerProfile : DlmsProfileGeneric
    {
        
        public DlmsScalerProfile(string obis, SpodesObject spodesObject) : base(obis, spodesObject)
        {

        }


        /// <summary>
        /// Capture object i is paired with scalers[i]; ToDictionary throws if two capture objects
        /// compare equal.
        /// </summary>
        private Dictionary<DlmsCaptureObjectStructure, DlmsRegisterScalerUnitStructure> GetUnitedProfile(List< DlmsRegisterScalerUnitStructure> scalers)
        {
            return this.CaptureObjects.Value.Select((v, i) => new { CaptureObject = v, Index = i })
                   .ToDictionary(o => o.CaptureObject, o => scalers[o.Index]); ;
        }

        public List<Dictionary<DlmsCaptureObjectStructure, object>> Apply(List<Dictionary<DlmsCaptureObjectStructure, object>> values)
        {

            // Returns null if any level of the Values chain is null or is not an ApduStructure.
            if (this.Values?.Value?.Value is not ApduStructure apduStructure)
            {
                return null;
            }

            // The scaler-unit array is the first element of the outer structure; First throws if
            // the structure is empty.
            var arrayAdu = apduStructure.Objects.First().Value as ApduStructure;

            if (arrayAdu == null)
            {
                return null;
            }

            // When CaptureObjects.Value is null, the comparison with a null count is true, so the
            // method returns null.
            if (arrayAdu.Objects.Count != this.CaptureObjects.Value?.Count)
            {
                return null;
            }

            var scalerUnits = new List<DlmsRegisterScalerUnitStructure>(arrayAdu.Count);
            foreach(var scaler in arrayAdu.Objects)
            {

                // A single entry that cannot be parsed makes the whole call return null, not a
                // partial result.
                var unit = DlmsRegisterScalerUnitStructure.Parse(scaler);
                if (unit == null)
                    return null;
                scalerUnits.Add(unit);
            }

            Dictionary<DlmsCaptureObjectStructure, DlmsRegisterScalerUnitStructure> united
                = GetUnitedProfile(scalerUnits);

            var result = new List<Dictionary<DlmsCaptureObjectStructure, object>>();

            foreach (var item in values)
            {

                var resultItem = new Dictionary<DlmsCaptureObjectStructure, object>();

                foreach (var key in item.Keys)
                {
                    if (!united.ContainsKey(key))
                    {
                        resultItem[key] = item[key];
                        continue;
                    }

                    DlmsRegisterScalerUnitStructure scaler 
                        = united[key];

                    // Unboxing to long requires the column value to be a boxed long; any other
                    // boxed type throws InvalidCastException.
                    resultItem[key] = new ScalableValue((long)item[key], 
                        scaler, 
                        AdditionalScaler.None) ;
                }

                result.Add(resultItem);

            }
            return result;
        }


    }
}
