using System;
using System.Linq;
using System.Text;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using PrinoFen.Assets;
using PrinoFen.Helpers;

namespace PrinoFen.ViewModels.Shared;

/// <summary>
/// Entry field for one key: hex digits (blanks allowed between them), or plain ASCII text when
/// IsAscii is ticked. The key must come to exactly the expected number of bytes.
/// </summary>
public partial class KeyInputViewModel : ObservableObject
{
    private readonly int _length;

    public KeyInputViewModel(bool isAscii, GlobalKeyType keyType, int length)
    {
        _isAscii = isAscii;
        KeyType = keyType;
        _length = length;
    }

    public GlobalKeyType KeyType { get; }

    [ObservableProperty] private string _key = string.Empty;

    [ObservableProperty] private bool _isAscii;

    [ObservableProperty] private bool _showKey;

    /// <summary>
    /// Red after GetData has rejected the input, until the input is changed.
    /// </summary>
    [ObservableProperty] private IBrush _borderBrush = Brushes.Gray;

    partial void OnKeyChanged(string value) => BorderBrush = Brushes.Gray;

    partial void OnIsAsciiChanged(bool value) => BorderBrush = Brushes.Gray;

    /// <summary>
    /// Returns null, after reporting why on the status panel, when the input is not valid hex or
    /// ASCII or does not give the expected byte count.
    /// </summary>
    public byte[]? GetData()
    {
        var data = Parse();
        if (data is null)
        {
            Reject(StringResources.KeyInputWrongFormat);
            return null;
        }

        if (data.Length != _length)
        {
            Reject(StringResources.KeyInputWrongLength);
            return null;
        }

        return data;
    }

    private byte[]? Parse()
    {
        if (IsAscii)
        {
            return Key.All(char.IsAscii) ? Encoding.ASCII.GetBytes(Key) : null;
        }

        var hex = string.Concat(Key.Where(c => !char.IsWhiteSpace(c)));
        try
        {
            return Convert.FromHexString(hex);
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private void Reject(string message)
    {
        BorderBrush = Brushes.Red;
        StatusPanelHelper.Send(message);
    }
}
