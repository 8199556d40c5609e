/*
 * Builds a time-stamped frequency profile from two meter profiles. First it reads and parses an
 * index profile. The parsed list is reversed and wrapped in FrequnecyIndexProfile, which plans
 * which blocks of the main profile to read. The main profile is then read block by block. The
 * frequency column is picked out of each row by its OBIS code, and the plan object turns those
 * values back into records. Result is replaced only when every step succeeds.
 */
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.FrequencyProfile;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using System.ComponentModel;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class StemFrequencyProfileWithIndex : DlmsObject
{
    public SpodesObject MainProfile { get; set; }

    public SpodesObject IndexProfile { get; set; }

    [Browsable(false)]
    public override string Obis { get; set; } = string.Empty;

    public override SpodesObject SpodesObject { get; set; }

    public override ObjectType ObjectType => ObjectType.ProfileGeneric;

    /// <summary>
    /// Records from all blocks, sorted by timestamp; left untouched by any failed update.
    /// </summary>
    public List<FrequencyProfileRecord>? Result { get; private set; }

    public StemFrequencyProfileWithIndex(SpodesObject profile, SpodesObject indexProfile, SpodesObject spodesObject)
    {
        this.MainProfile = profile;
        this.IndexProfile = indexProfile;
        this.SpodesObject = spodesObject;
    }

    public virtual async Task<Response> UpdateValue(DlmsManager dlmsManager, DateTime? startTime = null, DateTime? endTime = null, int tryCount = 3)
    {
        var indexProfileObj = dlmsManager.Objects.GetObject<DlmsStemFrequencyIndexProfile>(IndexProfile);
        if (indexProfileObj == null)
        {
            return new Response
            {
                Error = new ObjectNotFoundResponse()
            };
        }
        // Any failure while reading the index profile is returned as is, before the main profile
        // is touched.
        var result = await indexProfileObj.UpdateValueWithReconnect(dlmsManager, 17, tryCount, false);
        if (!result.IsOk)
        {
            return result;
        }

        var frequencyIndexProfile = indexProfileObj.Parse(dlmsManager);
        if (frequencyIndexProfile == null)
        {
            return new Response
            {
                Error = new ParseErrorResponse()
            };
        }

        // Reversed in place before the plan is built, so FrequnecyIndexProfile receives the
        // entries in the opposite order to the one Parse returned.
        frequencyIndexProfile.Reverse();

        var instance = new FrequnecyIndexProfile(frequencyIndexProfile);

        var requests = new List<FrequencyProfileRequest>();

        // A time range is used only when both bounds are given; otherwise every request the index
        // profile yields is planned.
        if (startTime.HasValue && endTime.HasValue)
        {
            requests = instance.GetIndexRange(startTime.Value, endTime.Value);
        }
        else
        {
            requests = instance.GetAllRequests();
        }

        if (requests == null)
        {
            return new Response
            {
                Error = new ParseErrorResponse()
            };
        }

        var resultProfile = new List<FrequencyProfileRecord>();

        var mainProfileObj = dlmsManager.Objects.GetObject<DlmsProfileGeneric>(MainProfile);
        // This object's OBIS code is what identifies the frequency column inside each parsed row.
        var frequencyObject = dlmsManager.Objects.GetObject(SpodesObject.Frequency);
        if (mainProfileObj == null || frequencyObject == null)
        {
            return new Response
            {
                Error = new ObjectNotFoundResponse()
            };
        }

        foreach (var request in requests)
        {
            // A failed read ends the update with its error.
            var readResult = await mainProfileObj.UpdateValueWithReconnect(dlmsManager, request.StartIndex, request.EndIndex, 17, tryCount, false);
            if (!readResult.IsOk)
            {
                return readResult;
            }

            var parsedProfile = mainProfileObj.ParseValue();
            if (parsedProfile == null)
            {
                return new Response
                {
                    Error = new ParseErrorResponse()
                };
            }

            // Each row's frequency cell is found by matching the OBIS code, and its boxed value is
            // unboxed as long.
            var values = parsedProfile.Select(d => (long)d.First(value => value.Key.Obis == frequencyObject.Obis).Value!).ToArray();
            // Turns the block's values back into records, using the request's indexes and range;
            // null aborts with a parse error.
            var profileResults = instance.GetDateTime(values, request);
            if (profileResults == null)
            {
                return new Response
                {
                    Error = new ParseErrorResponse()
                };
            }
            resultProfile.AddRange(profileResults);
        }

        // Blocks may arrive in any order, so the combined records are sorted by timestamp before
        // being stored.
        Result = resultProfile.OrderBy(value => value.TimeStamp).ToList();

        return new Response();
    }
}
