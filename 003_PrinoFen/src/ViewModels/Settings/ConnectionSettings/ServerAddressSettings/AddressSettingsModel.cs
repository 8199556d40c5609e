/*
 * Holds the server logical address, physical address and address size (1, 2 or 4), persists them
 * through an ISettingsManager and builds an HdlcAddress from them. Every property setter calls
 * SaveSettings, so each assignment, including those made while loading stored values or defaults,
 * writes the whole current state back as a DTO. The constructor selects the first size and loads
 * any stored settings. Init reloads and falls back to defaults when nothing is stored.
 */
using System.Collections.Generic;
using System.Linq;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;

public class AddressSettingsModel : ViewModelBase, IServerAddressSetting
{
    private const int _defaultLogicalAddress = 1;
    private const int _defaultPhysicalAddress = 16;

    private int _logicalAddress = _defaultLogicalAddress;
    private int _physicalAddress = _defaultPhysicalAddress;

    public int LogicalAddress
    {
        get => _logicalAddress;
        set
        {
            SetProperty(ref _logicalAddress, value);
            SaveSettings();
        }
    }

    public int PhysicalAddress
    {
        get => _physicalAddress;
        set
        {
            SetProperty(ref _physicalAddress, value);
            SaveSettings();
        }
    }

    public List<AddressSizeComboboxItem> AddressSizes { get; } = new List<AddressSizeComboboxItem>
    {
        new AddressSizeComboboxItem(1),
        new AddressSizeComboboxItem(2),
        new AddressSizeComboboxItem(4)
    };

    private AddressSizeComboboxItem _selectedAddressSize;

    public AddressSizeComboboxItem SelectedAddressSize
    {
        get => _selectedAddressSize;
        set
        {
            SetProperty(ref _selectedAddressSize, value);
            SaveSettings();
        }
    }

    private readonly ISettingsManager<AddressSettingsDto> _settingsManager;

    public AddressSettingsModel(ISettingsManager<AddressSettingsDto> settingsManager)
    {
        // Assigned through the field so no save runs yet, and set before LoadFromSettings because
        // GetSettingsModel dereferences SelectedAddressSize.Size on every save.
        _selectedAddressSize = AddressSizes.First();
        _settingsManager = settingsManager;
        LoadFromSettings();
    }

    public void Init()
    {
        LoadFromSettings();
        // A null result means nothing is stored, so the defaults are applied, and their setters
        // save them.
        if (_settingsManager.Load() == null)
        {
            LoadDefaults();
        }
    }

    private void LoadDefaults()
    {
        SelectedAddressSize = AddressSizes.First();
        PhysicalAddress = _defaultPhysicalAddress;
        LogicalAddress = _defaultLogicalAddress;
    }

    private void SaveSettings()
    {
        _settingsManager.Save(GetSettingsModel());
    }

    private AddressSettingsDto GetSettingsModel()
    {
        return new AddressSettingsDto
        {
            LogicalAddress = LogicalAddress,
            PhysicalAddress = PhysicalAddress,
            SelectedAddressSize = SelectedAddressSize.Size
        };
    }

    public void LoadFromSettings()
    {
        var loadedSettings = _settingsManager.Load();
        if (loadedSettings != null)
        {
            LogicalAddress = loadedSettings.LogicalAddress;
            PhysicalAddress = loadedSettings.PhysicalAddress;
            // First throws if the stored size is not 1, 2 or 4, since only those items exist in
            // AddressSizes.
            SelectedAddressSize = AddressSizes.First(x => x.Size == loadedSettings.SelectedAddressSize);
        }
    }

    /// <summary>
    /// HDLC address encoding is described below: <br/>
    /// Conformance of test harness to section "6.3.7 HDLC addressing" of the Green Book (8th edition) 
    /// </summary> 
    public HdlcAddress GetServerAddress()
    {
        int dlmsAddr;
        // Sizes 1 and 2 with both addresses below 128 use 7-bit fields, e.g. logical 1 and
        // physical 16 give (1 << 7) | 16 = 144.
        if(SelectedAddressSize.Size < 4 && PhysicalAddress < 128 && LogicalAddress < 128)
        {
            dlmsAddr = (LogicalAddress << 7) | PhysicalAddress;
        }
        else if(PhysicalAddress < 16384 && LogicalAddress < 16384)
        {
            dlmsAddr = (LogicalAddress << 14) | PhysicalAddress;
        }
        else
        {
            // An address of 16384 or more fits neither layout, so the caller gets null instead of
            // an address.
            return null;
        }
        return new HdlcAddress((uint)dlmsAddr, SelectedAddressSize.Size);
    }
}
