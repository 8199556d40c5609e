using System.Security.Cryptography;
using Dlms.Client.Apdu;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Update;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// Sends one firmware image through an image transfer object (IC 18): initiate, blocks, verify,
/// activate. Verification and activation may end after their method calls return, so the transfer
/// status is polled until it shows the result or the timeout passes.
/// </summary>
public class BaseStemUpdateService
{
    private static readonly TimeSpan _statusPollInterval = TimeSpan.FromSeconds(5);

    private readonly SpodesObject _imageTransferObject;
    private readonly TimeSpan _timeout;
    private readonly SpodesObject? _verifyingStatusObject;

    public event Action<UpdateProgress>? UpdateProgress;

    /// <summary>
    /// The timeout bounds each wait for a verification or activation result. The verifying status
    /// object, when given, is a second status of the same kind that must also report a successful
    /// verification before the image is activated.
    /// </summary>
    public BaseStemUpdateService(SpodesObject imageTransferObject, TimeSpan timeout, SpodesObject? verifyingStatusObject = null)
    {
        _imageTransferObject = imageTransferObject;
        _timeout = timeout;
        _verifyingStatusObject = verifyingStatusObject;
    }

    public async Task<bool> Update(DlmsManager manager, byte[] image)
    {
        try
        {
            return await InternalUpdate(manager, image);
        }
        catch (Exception)
        {
            return Fail(Resources.UpdateError);
        }
    }

    private async Task<bool> InternalUpdate(DlmsManager manager, byte[] image)
    {
        var imageTransfer = manager.Objects.GetObject<DlmsImageTransfer>(_imageTransferObject);
        if (imageTransfer == null || !imageTransfer.InitiateImageTransfer.IsAvailable || !imageTransfer.ImageTransfer.IsAvailable)
        {
            return Fail(Resources.UpdateUnsuppportedError);
        }

        if (!(await imageTransfer.UpdateValue(manager, imageTransfer.ImageBlockSize.Index)).IsOk)
        {
            return Fail(Resources.UpdateInitError);
        }

        // The meter refuses to initiate a transfer while image transfer is disabled.
        if (imageTransfer.ImageTransferEnabled.IsAvailable)
        {
            if (!(await imageTransfer.UpdateValue(manager, imageTransfer.ImageTransferEnabled.Index)).IsOk)
            {
                return Fail(Resources.UpdateInitError);
            }

            if (!imageTransfer.ImageTransferEnabled.Value)
            {
                imageTransfer.ImageTransferEnabled.Value = true;
                if (!(await imageTransfer.WriteValue(manager, imageTransfer.ImageTransferEnabled.Index)).IsOk)
                {
                    return Fail(Resources.UpdateInitError);
                }
            }
        }

        var blocks = SplitImage(image, imageTransfer.ImageBlockSize.Value);
        if (blocks == null)
        {
            return Fail(Resources.UpdateTranferError);
        }

        imageTransfer.InitiateImageTransfer.Parameter = new InitiateImageTransferOptions(GetImageId(image), (uint)image.Length);
        if (!(await imageTransfer.ExecuteWithReconnect(manager, imageTransfer.InitiateImageTransfer)).IsOk)
        {
            return Fail(Resources.UpdateInitError);
        }

        Report(UpdateState.InProgress, Resources.UpdateTranfer, 0);
        for (var i = 0; i < blocks.Count; i++)
        {
            imageTransfer.ImageTransfer.Parameter = blocks[i];
            var response = await imageTransfer.ExecuteWithReconnect(manager, imageTransfer.ImageTransfer);
            if (!response.IsOk)
            {
                return Fail(response.Error is LinkErrorResponse ? Resources.NetworkFailure : Resources.ImageBlockError);
            }

            Report(UpdateState.InProgress, Resources.UpdateTranfer, (i + 1) * 100.0 / blocks.Count);
        }

        Report(UpdateState.Waiting, Resources.WaitUpdate);
        if (!await ExecuteAndWait(manager, imageTransfer, imageTransfer.ImageVerify, ImageTransferStatus.VerificationSuccessful, ImageTransferStatus.VerificationFailed))
        {
            return Fail(Resources.VerificationError);
        }

        if (_verifyingStatusObject is { } verifyingStatusObject
            && manager.Objects.GetObject<DlmsData<ImageTransferStatus>>(verifyingStatusObject) is { } verifyingStatus
            && !await WaitForStatus(manager, verifyingStatus, verifyingStatus.Value, ImageTransferStatus.VerificationSuccessful, ImageTransferStatus.VerificationFailed, _timeout))
        {
            return Fail(Resources.VerificationError);
        }

        if (!await ExecuteAndWait(manager, imageTransfer, imageTransfer.ImageActivate, ImageTransferStatus.ActivationSuccessful, ImageTransferStatus.ActivationFailed))
        {
            return Fail(Resources.UpdateActivationError);
        }

        Report(UpdateState.Completed, string.Empty, 100);
        return true;
    }

    /// <summary>
    /// Cuts the image into blocks of blockSize bytes numbered from 0; the last block holds the rest
    /// and may be shorter. Null when the block size is 0.
    /// </summary>
    protected static List<ImageBlockTransferOptions>? SplitImage(byte[] image, uint blockSize)
    {
        if (blockSize == 0)
        {
            return null;
        }

        var blocks = new List<ImageBlockTransferOptions>();
        for (uint number = 0; (long)number * blockSize < image.Length; number++)
        {
            var offset = (long)number * blockSize;
            var length = (int)Math.Min(blockSize, image.Length - offset);
            blocks.Add(new ImageBlockTransferOptions(number, image.AsSpan((int)offset, length).ToArray()));
        }

        return blocks;
    }

    /// <summary>
    /// The identifier is taken from the image content, so the same image always gets the same one.
    /// </summary>
    private static string GetImageId(byte[] image)
    {
        return Convert.ToHexString(SHA256.HashData(image), 0, 8);
    }

    /// <summary>
    /// A meter that finishes the step later answers "temporary failure", and one that restarts on
    /// activation may refuse the call repeated after the reconnect; the status decides in both
    /// cases. Any other refusal is checked against the status once, without waiting.
    /// </summary>
    private async Task<bool> ExecuteAndWait(DlmsManager manager, DlmsImageTransfer imageTransfer, DlmsMethod method, ImageTransferStatus success, ImageTransferStatus failure)
    {
        var response = await imageTransfer.ExecuteWithReconnect(manager, method);
        if (response.Error is LinkErrorResponse)
        {
            return false;
        }

        var wait = response.IsOk || response.Error is ResponseWithErrorCode { Error: ErrorCode.TemporaryFailure }
            ? _timeout
            : TimeSpan.Zero;
        return await WaitForStatus(manager, imageTransfer, imageTransfer.ImageTransferStatus, success, failure, wait);
    }

    /// <summary>
    /// Reads the status until it equals success (true) or failure (false), or the timeout passes
    /// (false). A lost link, as when the meter restarts, is followed by a reconnect.
    /// </summary>
    private async Task<bool> WaitForStatus(DlmsManager manager, DlmsObject statusObject, DlmsAttribute<ImageTransferStatus> status, ImageTransferStatus success, ImageTransferStatus failure, TimeSpan timeout)
    {
        var deadline = DateTime.UtcNow + timeout;
        while (true)
        {
            var response = await statusObject.UpdateValue(manager, status.Index);
            if (response.IsOk)
            {
                if (status.Value == success)
                {
                    return true;
                }

                if (status.Value == failure)
                {
                    return false;
                }
            }
            else if (response.Error is LinkErrorResponse)
            {
                Report(UpdateState.Waiting, Resources.UpdateRetryWait);
                await manager.Reconnect();
                Report(UpdateState.Waiting, Resources.WaitUpdate);
            }

            if (DateTime.UtcNow >= deadline)
            {
                return false;
            }

            await Task.Delay(_statusPollInterval);
        }
    }

    private bool Fail(string message)
    {
        Report(UpdateState.Error, message);
        return false;
    }

    private void Report(UpdateState state, string message, double percent = 0)
    {
        UpdateProgress?.Invoke(new UpdateProgress(percent, state, message));
    }
}
