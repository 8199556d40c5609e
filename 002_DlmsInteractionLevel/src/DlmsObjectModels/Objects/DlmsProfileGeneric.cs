/*
 * Reads a profile's buffer from the meter in index-based batches and turns its rows into
 * dictionaries keyed by capture object. The first UpdateValueWithReconnect overload reads the
 * entries-in-use count and then calls the range overload. That overload walks the rows in batches,
 * retrying each batch and reconnecting through DlmsManager on link errors. Each batch goes through
 * UpdateProfileValueByBatch, which leaves that batch's rows in the shared Values.Value, so the
 * caller copies them out before the next batch overwrites them. ParseValue later reads the
 * combined array, using CaptureObjects as the column list.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    /// <summary>
    /// Профиль
    /// </summary>
    public class DlmsProfileGeneric : BaseDlmsProfileGeneric<ApduObject>
    {


        public DlmsProfileGeneric(string obis, SpodesObject spodesObject)
            : base(obis, spodesObject)
        {
        }



        /// <summary>
        /// Reads every row in use: EntriesInUse is refreshed first so that its Value gives the row
        /// count, and a failed read is returned unchanged without touching the buffer.
        /// </summary>
        public virtual async Task<Response> UpdateValueWithReconnect(DlmsManager dlmsManager, uint batchSize = 17, int tryCount = 3, bool needUpdateRegisters = true)
        {
            var updateValueResponse = await UpdateValue(dlmsManager, EntriesInUse.Index, null);
            if (!updateValueResponse.IsOk)
            {
                return updateValueResponse;
            }
            // Rows are numbered from 1, so with 40 entries in use this requests rows 1 through 40.
            return await UpdateValueWithReconnect(dlmsManager, startIndex: 1, count: EntriesInUse.Value, batchSize: batchSize, tryCount: tryCount, needUpdateRegisters: needUpdateRegisters);
        }

        /// <summary>
        /// Each batch gets up to tryCount attempts. A link error, or a failed reconnect, on the
        /// last attempt ends the whole read with a LinkErrorResponse, and any other failed response
        /// is returned as is. Rows from successful batches collect in apduObjects.
        /// </summary>
        public virtual async Task<Response> UpdateValueWithReconnect(DlmsManager dlmsManager, uint startIndex, uint count, uint batchSize, int tryCount = 3, bool needUpdateRegisters = true)
        {
            var connectedResult = true;
            var apduObjects = new List<ApduObject>();
            // Example with startIndex 1, count 40 and batchSize 17: i takes the values 0, 17 and
            // 34, giving rows 1-17, 18-34 and 35-40; at i 51 the check below stops the loop. With
            // count 0, one call with end index 0 is made, which reads nothing and adds no rows.
            for (long i = startIndex - 1L; i < startIndex + count + batchSize - 1; i += batchSize)
            {
                if (i > count)
                {
                    break;
                }
                var currentTry = 1;
                while (currentTry <= tryCount)
                {
                    // After a link error, connectedResult holds the result of the reconnect, and a
                    // failed reconnect sends later attempts to the reconnect branch instead of a
                    // read.
                    if (connectedResult)
                    {
                        var response = await UpdateProfileValueByBatch(dlmsManager, (uint)(i + 1), Math.Min((uint)(i + batchSize), count), batchSize: batchSize, needUpdateRegisters: needUpdateRegisters);
                        if (response.Error is LinkErrorResponse)
                        {
                            if (currentTry == tryCount)
                            {
                                return new Response
                                {
                                    Error = new LinkErrorResponse()
                                };
                            }
                            else
                            {
                                connectedResult = await dlmsManager.Reconnect();
                            }
                        }
                        else
                        {
                            if (response.IsOk)
                            {
                                // An OK read that left no value uses up an attempt. If every
                                // attempt ends this way, the batch adds no rows and the loop moves
                                // on to the next batch.
                                if (Values.Value == null)
                                {
                                    currentTry++;
                                    continue;
                                }
                                if (Values.Value.Value is ApduStructure apduStructure)
                                {
                                    // The batch call replaced Values.Value, so its rows are copied
                                    // here before the next batch overwrites it.
                                    apduObjects.AddRange(apduStructure.Objects);
                                    break;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            else
                            {
                                return response;
                            }
                        }
                    }
                    else
                    {
                        connectedResult = await dlmsManager.Reconnect();
                        if (!connectedResult && currentTry == tryCount)
                        {
                            return new Response
                            {
                                Error = new LinkErrorResponse()
                            };
                        }
                    }
                    currentTry++;
                }
            }
            // Replaces the shared attribute with all collected rows as one array, so callers see
            // the same shape as a single full read.
            Values.Value = new ApduObject(DlmsDataType.Array, new ApduStructure(apduObjects));
            return new Response();
        }





        /// <summary>
        /// Reads rows startIndex through endIndex inclusive, one selective-access request per
        /// batchSize rows, and returns the first failed response. From the range overload the span
        /// is at most batchSize rows, so there is usually one request: for rows 18-34 with
        /// batchSize 17 it asks for 18 to min(18+16, 34) = 34.
        /// </summary>
        public async Task<Response> UpdateProfileValueByBatch(DlmsManager dlmsManager, uint startIndex, uint endIndex, uint batchSize, bool needUpdateRegisters = true)
        {
            var apduObjects = new List<ApduObject>();
            for (var i = startIndex; i <= endIndex; i += batchSize)
            {
                if (i > endIndex)
                {
                    break;
                }
                var response = await UpdateProfileValue(dlmsManager, new SelectiveAccessDescriptorByIndex(i, Math.Min(i + (batchSize - 1), endIndex), 1, 0), needUpdateRegisters);
                if (!response.IsOk)
                {
                    return response;
                }
                if (Values?.Value?.Value is ApduStructure valueToAdd)
                {
                    apduObjects.AddRange(valueToAdd.Objects);
                }
            }
            // On success Values.Value holds only this call's rows; if endIndex is below startIndex
            // nothing is read and it becomes an empty array.
            Values.Value = new ApduObject(DlmsDataType.Array, new ApduStructure(apduObjects));
            return new Response();
        }




        /// <summary>
        /// Разбор значения профиля
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public List<Dictionary<DlmsCaptureObjectStructure, object>> ParseValue()
        {
            // Returns null when nothing has been read or when the value is not a structure of
            // rows.
            if (Values.Value == null)
            {
                return null;
            }
            if (Values.Value.Value is not ApduStructure globalStructure)
            {
                return null;
            }

            var resultValues = new List<Dictionary<DlmsCaptureObjectStructure, object>>();
            foreach (var structure in globalStructure.Objects)
            {
                // Dictionary.Add throws if two capture objects in a row compare equal as keys.
                var resultValue = new Dictionary<DlmsCaptureObjectStructure, object>();
                // Each row is taken as a structure, and column i is matched to
                // CaptureObjects.Value[i], so the capture object list must already be read and
                // hold at least as many entries as a row has columns.
                var structureObject = structure.Value as ApduStructure;
                var valueAttributeIndex = 2;
                for (int i = 0; i < structureObject.Count; i++)
                {
                    var captureObject = CaptureObjects.Value[i];
                    var valueObject = structureObject.Objects[i];

                    // Only columns that capture attribute 2 get typed conversion: clock octet
                    // strings become DlmsDateTime, register values become Int64 via
                    // Convert.ToInt64, and any other clock encoding throws
                    // NotImplementedException. Columns for other attributes keep their raw value.
                    if (captureObject.AttributeIndex == valueAttributeIndex)
                    {
                        if (captureObject.ObjectType == ObjectType.Clock)
                        {
                            if (valueObject.DataType == DlmsDataType.OctetString)
                            {
                                var dateBuffer = valueObject.Value as byte[];
                                resultValue.Add(captureObject, new Client.Types.Date.DlmsDateTime(dateBuffer));
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else if (captureObject.ObjectType == ObjectType.Register)
                        {
                            resultValue.Add(captureObject, Convert.ToInt64(valueObject.Value));
                        }
                        else
                        {
                            resultValue.Add(captureObject, valueObject.Value);
                        }
                    }
                    else
                    {
                        resultValue.Add(captureObject, valueObject.Value);
                    }

                }
                resultValues.Add(resultValue);
            }
            return resultValues;
        }
    }
}
