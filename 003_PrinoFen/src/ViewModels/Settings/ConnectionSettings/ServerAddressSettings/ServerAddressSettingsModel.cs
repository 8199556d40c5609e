/*
 * Picks where the HDLC server address comes from. It owns an address sub-model and a serial
 * sub-model, each persisted under its own settings name. The combo-box selection, which starts on
 * Address, decides which sub-model GetServerAddress delegates to. Init forwards only to the
 * address sub-model.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using PrinoFen.Settings.ConnectionSettings;
using System.Linq;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings
{
    public class ServerAddressSettingsModel : ViewModelBase
    {
        /// <summary>
        /// Separate managers with distinct names keep the two sources' stored settings apart.
        /// </summary>
        public AddressSettingsModel AddressSettings { get; } = new AddressSettingsModel(new DefaultConnectionSettingsManager<AddressSettingsDto>("AddressSettings"));
        public SerialSettingsModel SerialSettings { get; } = new SerialSettingsModel(new DefaultConnectionSettingsManager<SerialSettingsDto>("SerialSettings"));

        private AddressSourceTypeComboboxItem _selectedAddressSourceType;

        public List<AddressSourceTypeComboboxItem> AddressSources { get; } =
        [
            new AddressSourceTypeComboboxItem(AddressSourceType.Address),
            new AddressSourceTypeComboboxItem(AddressSourceType.Serial)
        ];

        public ServerAddressSettingsModel()
        {
            _selectedAddressSourceType = AddressSources.First();
        }

        public void Init()
        {
            AddressSettings.Init();
        }

        public AddressSourceTypeComboboxItem SelectedAddressSource 
        {
            get => _selectedAddressSourceType;
            set
            {
                SetProperty(ref _selectedAddressSourceType, value);
            } 
        }

        public HdlcAddress? GetServerAddress()
        {
            // A cleared selection, for example from the view resetting the binding, gives no
            // address.
            if (_selectedAddressSourceType == null)
                return null;

            var addressSource = _selectedAddressSourceType.AddressSource;
            switch (addressSource)
            {
                case AddressSourceType.Address:
                    return AddressSettings
                        .GetServerAddress();
                case AddressSourceType.Serial:
                    return SerialSettings?
                        .GetServerAddress();
            }
            // Any source value not handled above gives no address.
            return null;
        }
    }
}
