/*
 * Gathers key inputs for a key change under the AesGcm128 suite into a GlobalKeyTransferOptions.
 * GetOptions always reads the current KEK, then reads each new key only when its Write flag is
 * set. It returns null as soon as any input it reads gives null, so the caller gets either a
 * complete set or nothing.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Common.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.Password;

public partial class AesKeyChangeViewModel : ViewModelBase, IKeyChangeViewModel
{
    /// <summary>
    /// CurrentKEK becomes the first argument of the options, and the New inputs supply the keys to
    /// write.
    /// </summary>
    public KeyInputViewModel CurrentKEK { get; } = new(false, GlobalKeyType.Kek, 16);
    public KeyInputViewModel NewGlobalUnicastKey { get; } = new(false, GlobalKeyType.Unicast, 16);
    public KeyInputViewModel NewGlobalBroadcastKey { get; } = new(false, GlobalKeyType.Broadcast, 16);
    public KeyInputViewModel NewAuthKey { get; } = new(false, GlobalKeyType.Password, 16);
    public KeyInputViewModel NewKekKey { get; } = new(false, GlobalKeyType.Kek, 16);

    /// <summary>
    /// Each flag decides whether GetOptions reads and includes the matching New input. With all
    /// four flags false, the options carry the current KEK and an empty key list.
    /// </summary>
    [ObservableProperty] private bool _writeBroadcast;
    [ObservableProperty] private bool _writeUnicast;
    [ObservableProperty] private bool _writeKEK;
    [ObservableProperty] private bool _writeAuth;

    public GlobalKeyTransferOptions GetOptions()
    {
        byte[] currentKey = CurrentKEK.GetData();

        if (currentKey is null) return null;

        var keys = new List<KeyValuePair<GlobalKeyType, byte[]>>(3);

        // Keys are appended in the order Password, Unicast, Broadcast, Kek. For example, with
        // WriteAuth and WriteKEK set, the list holds Password then Kek.
        if (WriteAuth)
        {
            byte[] key = NewAuthKey.GetData();

            if (key is null) return null;

            keys.Add(new KeyValuePair<GlobalKeyType, byte[]>(GlobalKeyType.Password, key));
        }

        if (WriteUnicast)
        {
            byte[] key = NewGlobalUnicastKey.GetData();

            if (key is null) return null;
            keys.Add(new KeyValuePair<GlobalKeyType, byte[]>(GlobalKeyType.Unicast, key));
        }

        if (WriteBroadcast)
        {
            byte[] key = NewGlobalBroadcastKey.GetData();

            if (key is null) return null;
            keys.Add(new KeyValuePair<GlobalKeyType, byte[]>(GlobalKeyType.Broadcast, key));
        }

        if (WriteKEK)
        {
            byte[] key = NewKekKey.GetData();

            if (key is null) return null;
            keys.Add(new KeyValuePair<GlobalKeyType, byte[]>(GlobalKeyType.Kek, key));
        }

        return new GlobalKeyTransferOptions(currentKey, keys, SecuritySuite.AesGcm128);
    }
}
