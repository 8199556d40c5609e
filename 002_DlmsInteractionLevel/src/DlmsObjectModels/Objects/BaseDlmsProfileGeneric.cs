/*
 * Base for profile generic objects that read a buffered table from a meter. Each convenience
 * UpdateProfileValue overload builds a selective access descriptor, either a date-time range or a
 * start index and count, and hands it to the main overload. That overload loads the capture object
 * list (attribute 3) only when it is still null. It can then refresh the scalers of the number
 * registers that list names, and finally reads the buffer (attribute 2) with the descriptor. The
 * first failing step ends the chain, and its Response is returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public abstract class BaseDlmsProfileGeneric<T> : DlmsObject
{
    #region Properties

    public override string Obis { get; set; }
    public override SpodesObject SpodesObject { get; set; }

    public override ObjectType ObjectType => ObjectType.ProfileGeneric;

    /// <summary>
    /// Column definitions of the buffer; it stays null until first read, and the main overload uses
    /// that null as its load-once check.
    /// </summary>
    public DlmsAttribute<List<DlmsCaptureObjectStructure>> CaptureObjects { get; } =
        new(DlmsDataType.Array, 3, new DlmsCaptureObjectStructureListConverter(), AccessMode.Read);

    public DlmsMethod ResetProfile { get; } = new(DlmsDataType.None, 1, MethodAccessMode.Access);

    public DlmsAttribute<uint> EntriesInUse { get; } = new(DlmsDataType.DoubleLongUnsigned, 7, null, AccessMode.Read);

    public DlmsAttribute<T> Values { get; } = new(DlmsDataType.Array, 2, null, AccessMode.Read);

    #endregion

    #region Constructors

    public BaseDlmsProfileGeneric(string obis, SpodesObject spodesObject)
    {
        Obis = obis;
        SpodesObject = spodesObject;
    }

    #endregion

    public async Task<Response> UpdateProfileValue(DlmsManager dlmsManager, DateTime startTime, DateTime endTime,
        bool needUpdateRegisters = true)
    {
        // DateTime bounds are wrapped as DlmsDateTime, giving the same range descriptor that the
        // next overload builds.
        return await UpdateProfileValue(dlmsManager, new SelectiveAccessDescriptorByRange(new DlmsDateTime(startTime), new DlmsDateTime(endTime)), needUpdateRegisters);
    }

    public async Task<Response> UpdateProfileValue(DlmsManager dlmsManager, DlmsDateTime startTime,
        DlmsDateTime endTime, bool needUpdateRegisters = true)
    {
        return await UpdateProfileValue(dlmsManager, new SelectiveAccessDescriptorByRange(startTime, endTime), needUpdateRegisters);
    }

    public async Task<Response> UpdateProfileValue(DlmsManager dlmsManager, uint index, uint count,
        bool needUpdateRegisters = true)
    {
        return await UpdateProfileValue(dlmsManager, new SelectiveAccessDescriptorByIndex(index, count), needUpdateRegisters);
    }

    /// <summary>
    /// A null descriptor is passed unchanged to the buffer read.
    /// </summary>
    public async Task<Response> UpdateProfileValue(DlmsManager dlmsManager, SelectiveAccessDescriptor? selectiveAccessDescriptor = null,
        bool needUpdateRegisters = true)
    {
        if (CaptureObjects.Value == null)
        {
            var captureObjectsResult = await UpdateValue(dlmsManager, 3);
            if (!captureObjectsResult.IsOk)
            {
                return captureObjectsResult;
            }
        }

        // This runs after the capture objects are loaded, because the scaler loop dereferences
        // CaptureObjects.Value.
        if (needUpdateRegisters)
        {
            var scallerResult = await UpdateScallersForCaptureObjectsRegisters(dlmsManager);
            if (!scallerResult.IsOk)
            {
                return scallerResult;
            }
        }

        return await UpdateValue(dlmsManager, 2, selectiveAccessDescriptor);
    }

    /// <summary>
    /// Looks up each captured OBIS in the manager's object list and skips entries that are not
    /// found or are not a DlmsNumberRegister. Returns an empty, successful Response when no
    /// register fails.
    /// </summary>
    private async Task<Response> UpdateScallersForCaptureObjectsRegisters(DlmsManager dlmsManager)
    {
        foreach (var co in CaptureObjects.Value!)
        {
            var o = dlmsManager.Objects.GetObject(co.Obis);
            if (o != null)
            {
                if (o is DlmsNumberRegister reg)
                {
                    var scallerResult = await reg.UpdateScallerIfNeeded(dlmsManager);
                    if (!scallerResult.IsOk)
                    {
                        return scallerResult;
                    }
                }
            }
        }

        return new Response();
    }
}
