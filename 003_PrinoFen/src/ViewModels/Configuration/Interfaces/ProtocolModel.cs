using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Configuration.Interfaces;

/// <summary>
/// One row of the protocol manager: an interface and the protocol it runs besides DLMS.
/// </summary>
public partial class ProtocolModel : ObservableObject
{
    private static readonly ProtocolManagerInterface[] _interfaces =
    [
        ProtocolManagerInterface.Opto,
        ProtocolManagerInterface.RS1,
        ProtocolManagerInterface.RS2,
        ProtocolManagerInterface.Gsm,
        ProtocolManagerInterface.Eth1,
        ProtocolManagerInterface.Eth2
    ];

    private static readonly Dictionary<ProtocolManagerProtocol, string> _protocolTitles = new()
    {
        { ProtocolManagerProtocol.Off, StringResources.ProtocolManagerProtocolOff },
        { ProtocolManagerProtocol.IEC, StringResources.ProtocolManagerProtocolIEC },
        { ProtocolManagerProtocol.Modbus, StringResources.ProtocolManagerProtocolModbus },
        { ProtocolManagerProtocol.SET, StringResources.ProtocolManagerProtocolSET },
    };

    public ProtocolModel(ProtocolManagerInterface protocolInterface, ProtocolManagerProtocol protocol)
    {
        ProtocolInterface = protocolInterface;
        _protocol = protocol;
    }

    public ProtocolManagerInterface ProtocolInterface { get; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AdditionalProtocol))]
    private ProtocolManagerProtocol _protocol;

    public string InterfaceName => ProtocolInterface switch
    {
        ProtocolManagerInterface.Opto => StringResources.ProtocolManagerInterfaceOpto,
        ProtocolManagerInterface.RS1 => StringResources.ProtocolManagerInterfaceRS1,
        ProtocolManagerInterface.RS2 => StringResources.ProtocolManagerInterfaceRS2,
        ProtocolManagerInterface.Gsm => StringResources.ProtocolManagerInterfaceGsm,
        ProtocolManagerInterface.Eth1 => StringResources.ProtocolManagerInterfaceEth1,
        ProtocolManagerInterface.Eth2 => StringResources.ProtocolManagerInterfaceEth2,
        _ => ProtocolInterface.ToString(),
    };

    /// <summary>
    /// Every interface always speaks DLMS; the protocol manager only adds a second protocol.
    /// </summary>
    public string MainProtocol => "DLMS";

    public List<string> AvailableProtocols { get; } = _protocolTitles.Values.ToList();

    /// <summary>
    /// The title of Protocol, for the protocol picker.
    /// </summary>
    public string? AdditionalProtocol
    {
        get => _protocolTitles.GetValueOrDefault(Protocol);
        set
        {
            var match = _protocolTitles.FirstOrDefault(pair => pair.Value == value);
            if (match.Value is not null)
                Protocol = match.Key;
        }
    }

    /// <summary>
    /// One row per interface, every one switched off.
    /// </summary>
    public static List<ProtocolModel> GetModels()
        => _interfaces.Select(item => new ProtocolModel(item, ProtocolManagerProtocol.Off)).ToList();

    /// <summary>
    /// One row per interface the meter reported, in the usual interface order; interfaces the meter
    /// did not report are left out.
    /// </summary>
    public static List<ProtocolModel> GetModels(Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol> fromDevice)
        => _interfaces.Where(fromDevice.ContainsKey)
            .Select(item => new ProtocolModel(item, fromDevice[item]))
            .ToList();
}
