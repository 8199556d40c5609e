/*
 * Reads a generic profile and turns its raw rows into scaled values, using a second profile that
 * holds the scalers. Every read path ends in the descriptor-based UpdateValue, which stores its
 * rows in Result. The time-batched and index-batched reconnecting variants call it once per batch.
 * They copy each batch's Result into a local list, retry through DlmsManager.Reconnect on link
 * errors, and only assign the combined list to Result after the last batch succeeds.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class ProfileWithScaler : DlmsObject
    {
        public SpodesObject MainProfile { get; set; }
        public SpodesObject ScalerProfile { get; set; }

        public override string Obis { get; set; }
        public override SpodesObject SpodesObject { get; set; }
        public override ObjectType ObjectType => ObjectType.ProfileGeneric;

        /// <summary>
        /// Rows keyed by capture column. Each inner read overwrites it, so after a failed batched
        /// read it holds whatever the last inner call left there.
        /// </summary>
        public List<Dictionary<DlmsCaptureObjectStructure, object?>>? Result { get; private set; }

        public ProfileWithScaler(SpodesObject profile, SpodesObject scalerProfile, SpodesObject spodesObject)
        {
            this.MainProfile = profile;
            this.ScalerProfile = scalerProfile;
            this.SpodesObject = spodesObject;
        }

        public virtual async Task<Response> UpdateValue(DlmsManager dlmsManager, DateTime? startTime = null, DateTime? endTime = null)
        {
            SelectiveAccessDescriptor? selectiveAccessDescriptor = null;
            // A selective time range is built only when both bounds are given; with one bound or
            // none the descriptor stays null.
            if (startTime.HasValue && endTime.HasValue)
            {
                selectiveAccessDescriptor = new SelectiveAccessDescriptorByRange(new DlmsDateTime(startTime.Value), new DlmsDateTime(endTime.Value));
            }

            return await UpdateValue(dlmsManager, selectiveAccessDescriptor);
        }

        /// <summary>
        /// Splits the time span into windows of batchSizeInMinutes and reads each window with up to
        /// tryCount attempts, reconnecting between attempts.
        /// </summary>
        public virtual async Task<Response> UpdateValueWithReconnect(DlmsManager dlmsManager, DateTime startTime, DateTime endTime, int batchSizeInMinutes, int tryCount = 3)
        {
            bool isConnected = true;
            DateTime lastDate = startTime;

            var result = new List<Dictionary<DlmsCaptureObjectStructure, object?>>();
            int batch = batchSizeInMinutes;
            // The loop bound lets one extra window through to cover the tail. Example: span 60
            // minutes, batch 30 gives batch values 30, 60 and 90, so three reads: 00:00–00:29,
            // 00:30–00:59 and 01:00–01:00 (clamped to endTime).
            while (batch <= (endTime - startTime).TotalMinutes + batchSizeInMinutes)
            {
                int currentTry = 1;
                while (currentTry <= tryCount)
                {
                    if (isConnected)
                    {
                        // Each window ends one minute before the next window starts, and never
                        // later than endTime.
                        var updateValueResult = await UpdateValue(dlmsManager, lastDate, new[] { endTime, startTime.AddMinutes(batch - 1) }.Min());
                        // A link error on the final attempt ends the whole read. Earlier link
                        // errors trigger a reconnect and then another attempt.
                        if (updateValueResult.Error is LinkErrorResponse)
                        {
                            if (currentTry == tryCount)
                            {
                                return new Response()
                                {
                                    Error = new LinkErrorResponse()
                                };
                            }
                            isConnected = await dlmsManager.Reconnect();
                        }
                        else if (updateValueResult.IsOk)
                        {
                            // Only a successful read moves the window start forward, so a retried
                            // window is requested again with the same bounds.
                            lastDate = lastDate.AddMinutes(batchSizeInMinutes);
                            if (this.Result != null)
                            {
                                result.AddRange(this.Result);
                            }
                            break;
                        }
                        else
                        {
                            return updateValueResult;
                        }
                    }
                    else
                    {
                        isConnected = await dlmsManager.Reconnect();
                    }

                    currentTry++;
                }

                // Reached when every attempt was spent reconnecting without success. It is also
                // reached when tryCount is zero or negative, because the inner loop then never
                // runs.
                if (currentTry > tryCount)
                {
                    return new Response()
                    {
                        Error = new LinkErrorResponse()
                    };
                }

                batch += batchSizeInMinutes;
            }

            // The combined rows replace Result only here, after every window has been read.
            this.Result = result;

            return new Response();
        }

        /// <summary>
        /// Reads entries by index in blocks of batchSize with the same retry and reconnect scheme
        /// as the time-based variant; columnIndex and columnCount are passed through to every
        /// request.
        /// </summary>
        public virtual async Task<Response> UpdateValueWithReconnect(DlmsManager dlmsManager, uint startIndex, uint count, uint batchSize, int tryCount = 3, uint columnIndex = 1, uint columnCount = 0)
        {
            bool isConnected = true;

            var result = new List<Dictionary<DlmsCaptureObjectStructure, object?>>();
            uint index = startIndex;
            // Example: startIndex 0, count 10, batchSize 4 requests entries 1–4, 5–8 and 9–10. At
            // index 12 the loop condition still holds (12 < 13), but the break below stops it.
            // Both the clamp and the break compare against count itself, not startIndex + count.
            while (index < startIndex + count + batchSize - 1)
            {
                if (index > count)
                {
                    break;
                }

                int currentTry = 1;
                while (currentTry <= tryCount)
                {
                    if (isConnected)
                    {
                        //in request indexes start from 1 while meters count starts from 0
                        var updateValueResult = await UpdateValue(dlmsManager, new SelectiveAccessDescriptorByIndex(index + 1, new[] { index + batchSize, count }.Min(), columnIndex, columnCount));
                        if (updateValueResult.Error is LinkErrorResponse)
                        {
                            if (currentTry == tryCount)
                            {
                                return new Response()
                                {
                                    Error = new LinkErrorResponse()
                                };
                            }
                            isConnected = await dlmsManager.Reconnect();
                        }
                        else if (updateValueResult.IsOk)
                        {
                            if (this.Result != null)
                            {
                                result.AddRange(this.Result);
                            }
                            break;
                        }
                        else
                        {
                            return updateValueResult;
                        }
                    }
                    else
                    {
                        isConnected = await dlmsManager.Reconnect();
                    }

                    currentTry++;
                }

                if (currentTry > tryCount)
                {
                    return new Response()
                    {
                        Error = new LinkErrorResponse()
                    };
                }

                // The next block starts exactly where the previous block's upper bound left off,
                // because the request adds 1 to index.
                index += batchSize;
            }

            this.Result = result;

            return new Response();
        }

        public virtual async Task<Response> UpdateValue(DlmsManager dlmsManager, DlmsDateTime startTime, DlmsDateTime endTime)
        {
            var selectiveAccessDescriptor = new SelectiveAccessDescriptorByRange(startTime, endTime);
            return await UpdateValue(dlmsManager, selectiveAccessDescriptor);
        }

        /// <summary>
        /// Reads the scaler profile only while its cached value is still null, so later calls reuse
        /// it. It then reads the main profile, parses its rows and applies the scalers. Any step
        /// that fails returns its error and skips the rest.
        /// </summary>
        public virtual async Task<Response> UpdateValue(DlmsManager dlmsManager, SelectiveAccessDescriptor? selectiveAccessDescriptor)
        {
            var scalerProfileObj = dlmsManager.Objects.GetObject<DlmsScalerProfile>(ScalerProfile);
            if (scalerProfileObj.Values.Value == null)
            {
                var cleanScalrProfile = await scalerProfileObj.UpdateProfileValue(dlmsManager, null);
                if (!cleanScalrProfile.IsOk)
                {
                    return cleanScalrProfile;
                }
            }

            var mainProfileObj = dlmsManager.Objects.GetObject<DlmsProfileGeneric>(MainProfile);
            Response mainProfile;
            // A null descriptor is passed on unchanged in the else branch.
            if (selectiveAccessDescriptor != null)
            {
                mainProfile = await mainProfileObj.UpdateProfileValue(dlmsManager, selectiveAccessDescriptor);
            }
            else
            {
                mainProfile = await mainProfileObj.UpdateProfileValue(dlmsManager, null);
            }
            if (!mainProfile.IsOk)
            {
                return mainProfile;
            }

            var parsedProfile = mainProfileObj.ParseValue();
            if (parsedProfile == null)
            {
                return new Response(new ParseErrorResponse());
            }

            // Result is assigned before the null check, so a failed Apply leaves Result null.
            this.Result = scalerProfileObj.Apply(parsedProfile);
            if (this.Result == null)
            {
                return new Response(new ParseErrorResponse());
            }

            return new Response();
        }
    }
}
