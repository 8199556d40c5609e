using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.EventProfiles;
using PrinoFen.ViewModels.PassportInformation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.EventProfiles
{
    /// <summary>
    /// Модель статистических данных для журнала событий.
    /// </summary>
    public partial class StatisticsViewModel : ViewModelBase
    {
        /// <summary>
        /// Получает или задает перечень счетчиков.
        /// </summary>
        [ObservableProperty]
        private List<InformationListItem> _counters = [];

        /// <summary>
        /// Получает или задает перечень времен работы.
        /// </summary>
        [ObservableProperty]
        private List<InformationListItem> _durations = [];

        /// <summary>
        /// Получает или задает перечень последних событий.
        /// </summary>
        [ObservableProperty]
        private List<InformationListItem> _lastDates = [];

        /// <summary>
        /// One service instance serves all three reads of this view model.
        /// </summary>
        private readonly StatisticsService _service = new();

        /// <summary>
        /// Асинхронно обновляет данные счетчиков событий.
        /// </summary>
        public async Task UpdateCounters()
        {
            // With no meter manager, all three lists keep their previous contents. The three
            // updates are independent and may run in any order.
            var meterManager = MeterManager.Instance;
            if (meterManager == null) return;

            var items = await _service.ReadCounters(meterManager);
            // A null read becomes an empty list. Assigning a new list raises the change for the
            // binding.
            Counters = items ?? [];
        }

        /// <summary>
        /// Асинхронно обновляет данные продолжительности.
        /// </summary>
        public async Task UpdateDurations()
        {
            var meterManager = MeterManager.Instance;
            if (meterManager == null) return;

            var items = await _service.ReadDurations(meterManager);
            Durations = items ?? [];
        }

        /// <summary>
        /// Асинхронно обновляет данные последних событий.
        /// </summary>
        public async Task UpdateLastDates()
        {
            var meterManager = MeterManager.Instance;
            if (meterManager == null) return;

            var items = await _service.ReadLastDates(meterManager);
            LastDates = items ?? [];
        }
    }
}
