/*
 * Splits frequency-profile index records into runs of rising index and prunes older runs against
 * the newest one. It uses those runs to turn time windows into index requests, and to turn raw
 * value arrays into time-stamped frequency records. The constructor builds the runs once.
 * GetIndexRange or GetAllRequests then produce FrequencyProfileRequest objects that carry their
 * run, and GetDateTime takes such a request together with the values read for it. Gaps between
 * stored records are filled by stepping a copy of the earlier record with the record type's ++
 * operator.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.FrequencyProfile;

public class FrequnecyIndexProfile
{
    /// <summary>
    /// Runs are derived only in the constructor, so Records is not meant to be replaced afterwards.
    /// </summary>
    public List<FrequnecyIndexProfileRecord> Records { get; private set; }
    private List<List<FrequnecyIndexProfileRecord>> ValidRecordsRanges { get; set; } = new List<List<FrequnecyIndexProfileRecord>>();

    public FrequnecyIndexProfile(List<FrequnecyIndexProfileRecord> records)
    {
        this.Records = records;
        UpdateRanges();
    }
    /// <summary>
    /// For indexes 1,2,3,4,1,2 the runs are [1,2,3,4] and [1,2]. The newest run ends at 2, so the
    /// first run is cut to [3,4]. For 5,6,7,1,2 nothing is removed.
    /// </summary>
    private void UpdateRanges()
    {
        ValidRecordsRanges = new List<List<FrequnecyIndexProfileRecord>>();
        if (Records == null)
            return;

        List<FrequnecyIndexProfileRecord> range = new List<FrequnecyIndexProfileRecord>();
        FrequnecyIndexProfileRecord lastRecord = null;
        foreach (var record in Records)
        {
            // Only a drop in index starts a new run. An equal index stays in the current run.
            if (lastRecord != null && lastRecord.Index > record.Index)
            {
                ValidRecordsRanges.Add(range);
                range = new List<FrequnecyIndexProfileRecord>();
                lastRecord = null;
            }
            range.Add(record);
            lastRecord = record;
        }
        // The final run is always added, so empty Records still gives one empty run, which the
        // request builders skip.
        ValidRecordsRanges.Add(range);
        if(ValidRecordsRanges.Count>1) 
        {
            // Every earlier run is pruned against the last index of the newest run only.
            var record = ValidRecordsRanges.Last().Last();
            for (int i = 0; i < ValidRecordsRanges.Count - 1; i++)
            {
                ValidRecordsRanges[i].RemoveAll((d) => d.Index <= record.Index);
            }
        }
    }
    /// <summary>
    /// For each run that the window overlaps, builds a request clamped to the run's first and last
    /// record. Example: for a run spanning 10:00–11:00, the window 09:00–10:30 gives start at the
    /// first record and end at GetIndex(10:30).
    /// </summary>
    public List<FrequencyProfileRequest> GetIndexRange(DateTime startTime, DateTime endTime)
    {
        if (ValidRecordsRanges == null)
            return null;
        List<FrequencyProfileRequest> requests = new List<FrequencyProfileRequest>();
        foreach (var range in ValidRecordsRanges)
        {
            if (range.Count == 0)
                continue;
            FrequnecyIndexProfileRecord first = range.First();
            FrequnecyIndexProfileRecord last = range.Last();
            // Skips a window that lies entirely before or entirely after this run.
            if (startTime < first.Time && endTime < first.Time)
                continue;
            if (startTime > last.Time && endTime > last.Time)
                continue;
            FrequencyProfileRequest request = new FrequencyProfileRequest();
            if (startTime < first.Time)
            {
                request.StartTime = first.Time;
                request.StartIndex = first.Index;
            }
            else
            {
                var index = GetIndex(range, startTime);
                // GetIndex returns null when the time is not inside the run. That case ends with a
                // plain Exception.
                if (!index.HasValue)
                    throw new Exception();
                request.StartTime = startTime;
                request.StartIndex = index.Value;
            }

            if (endTime > last.Time)
            {
                request.EndTime = last.Time;
                request.EndIndex = last.Index;
            }
            else
            {
                var index = GetIndex(range, endTime);
                if (!index.HasValue)
                    throw new Exception();
                request.EndTime = endTime;
                request.EndIndex = index.Value;
            }
            // The request keeps a reference to its run, which GetDateTime walks later.
            request.Range = range;
            requests.Add(request);
        }
        return requests;

    }
    /// <summary>
    /// Produces one request per non-empty run, covering the run from its first record to its last.
    /// </summary>
    public List<FrequencyProfileRequest> GetAllRequests()
    {
        if (ValidRecordsRanges == null)
            return null;

        List<FrequencyProfileRequest> requests = new List<FrequencyProfileRequest>();
        foreach (var range in ValidRecordsRanges)
        {
            if (range.Count == 0)
                continue;
            var first = range.First();
            var last = range.Last();
            requests.Add(new FrequencyProfileRequest() { Range = range, StartIndex = first.Index, StartTime = first.Time, EndIndex = last.Index, EndTime = last.Time });
        }
        return requests;
    }
    /// <summary>
    /// Scans the records in order and returns the index of an exact time match. When the first
    /// later record is reached, it steps a copy of the previous record toward that record's index,
    /// looking for the time. A time before the first record or after the last gives null.
    /// </summary>
    public uint? GetIndex(List<FrequnecyIndexProfileRecord> range, DateTime time)
    {
        FrequnecyIndexProfileRecord lastRecord = null;
        foreach (var record in range)
        {
            if (record.Time == time)
                return record.Index;
            if (record.Time > time)
            {
                if (lastRecord == null)
                    return null;
                FrequnecyIndexProfileRecord record1 = new FrequnecyIndexProfileRecord() { Time = lastRecord.Time, Index = lastRecord.Index };
                for (; record1.Index < record.Index; record1++)
                {
                    if (record1.Time == time)
                        return record1.Index;
                }
                // If no stepped time matches, the loop stops once the copy reaches the later
                // record's index, and that index is returned, rounding the time up.
                return record1.Index;
            }

            lastRecord = record;
        }
        return null;
    }
    /// <summary>
    /// Pairs data[0], data[1], and so on with consecutive indexes from StartIndex. Each value gets
    /// scaler −3 and unit Hertz, so under the DLMS scaler convention a raw 50012 stands for 50.012
    /// Hz. Records below StartIndex are passed over and serve only as the previous record.
    /// </summary>
    public List<FrequencyProfileRecord> GetDateTime(long[] data, FrequencyProfileRequest request)
    {
        var range = request.Range;
        uint startIndex = request.StartIndex;
        uint endIndex = request.EndIndex;
        if (range == null)
            return null;
        FrequnecyIndexProfileRecord prev = null;
        int index = 0;
        List<FrequencyProfileRecord> resRecords = new List<FrequencyProfileRecord>();
        foreach (var record in range)
        {
            // Stops once EndIndex has been passed or every data value has been used.
            if (startIndex > endIndex || index>=data.Length)
                break;
            if (record.Index == startIndex)
            {
                resRecords.Add(new FrequencyProfileRecord() { Index = (uint)record.Index, TimeStamp = record.Time, Value = new DataTypes.ScalableValue(data[index], new DlmsRegisterScalerUnitStructure(-3, Client.Common.Enums.DlmsUnit.Hertz), Client.DlmsObjectModels.AdditionalScaler.None) });
                index++;
                startIndex++;
            }
            else if (record.Index > startIndex)
            {
                // A start index that falls before the run's first stored record cannot be placed,
                // so null is returned.
                if (prev == null)
                    return null;
                // Steps a copy so the stored record in Records is not changed.
                FrequnecyIndexProfileRecord prevRecord = new FrequnecyIndexProfileRecord() { Time = prev.Time, Index = prev.Index };
                for (; prevRecord.Index < record.Index; prevRecord++)
                {
                    if (prevRecord.Index == startIndex)
                    {
                        resRecords.Add(new FrequencyProfileRecord() { Index = (uint)prevRecord.Index, TimeStamp = prevRecord.Time, Value = new DataTypes.ScalableValue(data[index], new DlmsRegisterScalerUnitStructure(-3, Client.Common.Enums.DlmsUnit.Hertz), Client.DlmsObjectModels.AdditionalScaler.None) });
                        index++;
                        startIndex++;
                        // This break leaves only the stepping loop. The checks below stop the
                        // outer loop.
                        if (startIndex > endIndex || index >= data.Length)
                            break;
                        
                    }
                }
                // After stepping, the stored record itself may hold the next wanted index.
                if (record.Index == startIndex && startIndex <= endIndex && index < data.Length)
                {
                    resRecords.Add(new FrequencyProfileRecord() { Index = (uint)record.Index, TimeStamp = record.Time, Value = new DataTypes.ScalableValue(data[index], new DlmsRegisterScalerUnitStructure(-3, Client.Common.Enums.DlmsUnit.Hertz), Client.DlmsObjectModels.AdditionalScaler.None) });
                    index++;
                    startIndex++;
                }
            }
            prev = record;
            if (index >= data.Length)
                break;
        }
        return resRecords;
    }
}
