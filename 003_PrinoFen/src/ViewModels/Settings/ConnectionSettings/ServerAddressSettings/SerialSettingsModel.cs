/*
 * Keeps the serial text, persists it on every change, and reloads it when constructed.
 * GetServerAddress turns the serial's first eight digits into an HDLC server address.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;
using System.Collections.Generic;
using System.Linq;


namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings
{
    public class SerialSettingsModel : ViewModelBase, IServerAddressSetting
    {
        private readonly ISettingsManager<SerialSettingsDto> _settingsManager;

        private string _serial = string.Empty;

        public string Serial 
        {
            get => _serial;
            set 
            {
                SetProperty(ref _serial, value);
                // Every assignment saves, including the one made by LoadFromSettings, so loading
                // writes the loaded value straight back.
                SaveSettings();
            }
        }

        public SerialSettingsModel(ISettingsManager<SerialSettingsDto> settingsManager)
        {
            _settingsManager = settingsManager;
            LoadFromSettings();
        }

        private void SaveSettings()
        {
            _settingsManager.Save(GetSettingsModel()!);
        }
        private SerialSettingsDto? GetSettingsModel()
        {
            return new SerialSettingsDto()
            {
                Serial = Serial
            };
        }
        public void LoadFromSettings()
        {
            var settings = _settingsManager.Load();
            if (settings != null)
            {
                Serial = settings.Serial!;
            }
        }

        /// <summary>
        /// Returns the decimal digits most significant first, for example 1203 gives [1,2,0,3];
        /// zero gives a single 0 digit.
        /// </summary>
        private int[] DigitArr(int n)
        {
            if (n == 0)
                return new int[1];

            var digits = new List<int>();
            for (; n != 0; n /= 10)
                digits.Add(n % 10);

            var arr = digits.ToArray();
            Array.Reverse(arr);

            return arr;
        }

        public HdlcAddress? GetServerAddress()
        {
            // int.Parse throws on empty or non-numeric text; the code below then needs at least
            // eight digits, or indexing sDig throws.
            int serial = int.Parse(Serial);
            var sDig =  DigitArr(
                serial
                );
            // Leading zeros in the text are lost by parsing; restore them as zero digits, up to the
            // eight that the address uses.
            int textLength = Math.Min(Serial.Trim().Length, 8);
            if (sDig.Length < textLength)
                sDig = new int[textLength - sDig.Length].Concat(sDig).ToArray();

            // For "12345678": logical = 256*12 + 56 + 16 = 3144 and physical = 256*34 + 78 + 16 =
            // 8798.
            uint logical = (uint)(256 * (sDig[0] * 10 + sDig[1]) + sDig[4] * 10 + sDig[5] + 0x10);
            uint physical = (uint)(256 * (sDig[2] * 10 + sDig[3]) + sDig[6] * 10 + sDig[7] + 0x10);

            // The logical part sits 14 bits above the physical part in the combined value.
            return new HdlcAddress((logical << 14) | physical, 4);
        }
    }
}
