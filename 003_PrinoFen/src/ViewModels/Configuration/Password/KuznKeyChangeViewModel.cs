/*
 * Gathers key inputs for a key change under the Kuzn suite, offering only a new unicast key and a
 * new KEK. GetOptions reads the current KEK first, then each flagged key in the order Unicast,
 * Kek. It returns null if any input it reads gives null.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Common.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.Password;

public partial class KuznKeyChangeViewModel : ViewModelBase, IKeyChangeViewModel
{
    /// <summary>
    /// These inputs take 64 as their third argument, where the AES variant passes 16.
    /// </summary>
    public KeyInputViewModel CurrentKEK { get; } = new(false, GlobalKeyType.Kek, 64);
    public KeyInputViewModel NewGlobalUnicastKey { get; } = new(false, GlobalKeyType.Unicast, 64);
    public KeyInputViewModel NewKekKey { get; } = new(false, GlobalKeyType.Kek, 64);

    /// <summary>
    /// With both flags false, the options carry the current KEK and an empty key list.
    /// </summary>
    [ObservableProperty] private bool _writeUnicast;
    [ObservableProperty] private bool _writeKEK;

    public GlobalKeyTransferOptions GetOptions()
    {
        byte[] currentKey = CurrentKEK.GetData();

        if (currentKey is null) return null;

        var keys = new List<KeyValuePair<GlobalKeyType, byte[]>>(3);
        if (WriteUnicast)
        {
            byte[] key = NewGlobalUnicastKey.GetData();

            if (key is null) return null;
            keys.Add(new KeyValuePair<GlobalKeyType, byte[]>(GlobalKeyType.Unicast, key));
        }

        if (WriteKEK)
        {
            byte[] key = NewKekKey.GetData();

            if (key is null) return null;
            keys.Add(new KeyValuePair<GlobalKeyType, byte[]>(GlobalKeyType.Kek, key));
        }

        return new GlobalKeyTransferOptions(currentKey, keys, SecuritySuite.Kuzn);
    }
}
