using Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Energy
{
    /// <summary>
    /// Строки таблицы показаний потребленной энергии.
    /// </summary>
    public class EnergyByTariffVm
    {
        /// <summary>
        /// Инициализирует новый экземпляр модели.
        /// </summary>
        /// <param name="model">Данные энергии.</param>
        public EnergyByTariffVm(EnergyByTariff model)
        {
            // Tariff 0 is the sum row and gets the TariffSum label. Any other number, such as 2,
            // is put into the EnergyTariff format.
            Tariff = model.Tariff == 0 ? StringResources.TariffSum :
                string.Format(StringResources.EnergyTariff, model.Tariff);
            // All five values use the same ToString(6), so the columns format alike. ToArray
            // orders the cells differently from these lines: tariff, active import, active export,
            // active energy, reactive import, reactive export.
            ActiveExport = model.ActiveExport.ToString(6);
            ReactiveExport = model.ReactiveExport.ToString(6);
            ReactiveImport = model.ReactiveImport.ToString(6);
            ActiveImport = model.ActiveImport.ToString(6);
            ActiveEnergy = model.ActiveEnergy.ToString(6);
        }

        /// <summary>
        /// Получает номер тарифа.
        /// </summary>
        public string Tariff { get; }

        /// <summary>
        /// Получает передачу активной энергии.
        /// </summary>
        public string ActiveExport { get; }

        /// <summary>
        /// Получает передачу реактивной энергии.
        /// </summary>
        public string ReactiveExport { get; }

        /// <summary>
        /// Получает потребление реактивной энергии.
        /// </summary>
        public string ReactiveImport { get; }

        /// <summary>
        /// Получает потребление активной энергии.
        /// </summary>
        public string ActiveImport { get; }

        /// <summary>
        /// Получает абсолютное значение энергии.
        /// </summary>
        public string ActiveEnergy { get; }

        /// <summary>
        /// Преобразует объект в строку с учетом отображаемых колонок.
        /// </summary>
        public string[] ToArray() =>
        [
            Tariff,
            ActiveImport,
            ActiveExport,
            ActiveEnergy,
            ReactiveImport,
            ReactiveExport,
        ];
    }
}
