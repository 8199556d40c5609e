/*
 * Runs an event-log page. The selector lists the profiles the current driver offers, and Update
 * reads the checked ones through the event profile service, turns the returned values into table
 * rows and may refresh the chart. Save, CreateCsv and SaveToCsv export the passport lines plus
 * those rows. Profiles are loaded at construction and again on every DriverLoaded message.
 * PassportInformation and Items are set by Update and read by the export methods, so exporting
 * before a successful Update writes only the column header row.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.InteractionLevel.Extensions;
using Avalonia.Platform.Storage;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.EventProfiles;
using PrinoFen.Routing;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.PassportInformation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.EventProfiles
{
    /// <summary>
    /// Модель отображения журнала событий.
    /// </summary>
    public partial class EventProfilesViewModel : PageModelBase
    {
        /// <summary>
        /// Получает или задает список журнала событий.
        /// </summary>
        [ObservableProperty]
        private ObservableCollection<EventItemModel> _items = [];

        /// <summary>
        /// Получает или задает график журнала событий.
        /// </summary>
        [ObservableProperty]
        private EventProfilesChartModel _chart = new();

        /// <summary>
        /// Backing field for SelectedItem; writes go through its setter so the chart follows the
        /// selection.
        /// </summary>
        private EventItemModel? _selectedItem;

        private readonly HistoryRouter<PageModelBase> _router;

        /// <summary>
        /// Сервис журнала событий.
        /// </summary>
        public EventProfilesService _service = new();

        /// <summary>
        /// Получает или задает текущий выделенный элемент.
        /// </summary>
        public EventItemModel? SelectedItem
        {
            get => _selectedItem;
            set
            {
                SetProperty(ref _selectedItem, value);
                // The visible range is moved on every assignment, including null or an unchanged
                // value, because the result of SetProperty is not checked.
                Chart.UpdateVisibleRange(value);
            }
        }

        /// <summary>
        /// Выбранные режимы журнала событий.
        /// </summary>
        public EventProfilesSelectorModel SelectorModel { get; set; } = new EventProfilesSelectorModel();

        /// <summary>
        /// Получает или задает модель статистической информации.
        /// </summary>
        public StatisticsViewModel Statistics { get; } = new StatisticsViewModel();

        /// <summary>
        /// Инициализирует новый экземпляр модели отображения.
        /// </summary>
        public EventProfilesViewModel(HistoryRouter<PageModelBase> router)
        {
            _router = router;

            UpdateModels();

            // The strong messenger keeps this instance referenced while registered. Each
            // DriverLoaded rebuilds the selector list, which drops any earlier check marks.
            StrongReferenceMessenger.Default.Register<DriverLoaded>(this, (r, msg) =>
            {
                UpdateModels();
            });
        }

        private void UpdateModels()
        {
            // A null anywhere in this chain passes null, which leaves the selector empty.
            SelectorModel.UpdateProfilesList(MeterManager.Instance?.Manager?.CurrentDriver?.UIModels?.EventProfilesModels?.AvailableProfiles);
        }

        /// <summary>
        /// Получает информацию, распознанную из паспорта.
        /// </summary>
        public List<InformationListItem>? PassportInformation { get; private set; }

        /// <summary>
        /// Асинхронно обновляет информацию на основании выбранных опций.
        /// </summary>
        /// <returns>Ждет обновления информации.</returns>
        public async Task Update()
        {
            await Update(true);
        }

        /// <summary>
        /// Асинхронно обновляет информацию на основании выбранных опций.
        /// </summary>
        /// <param name="updChart">Флаг обновления графика.</param>
        /// <returns>Ждет обновления информации.</returns>
        public async Task<bool> Update(bool updChart)
        {
            var meterManager = MeterManager.Instance;
            // With no meter manager, or below with a null service result, false is returned and
            // the previous rows, chart and passport data stay as they were.
            if (meterManager == null)
                return false;

            var items = SelectorModel.GetSelectedProfiles();

            var result = await _service.UpdateProfiles(meterManager, items);
            if (result == null)
                return false;

            // Kept for later use as leading CSV lines and as the source of the file name suffix.
            PassportInformation = result.LastPassportInformation;

            if (result.Values != null)
            {
                // Each value becomes one row, with its timestamp converted to system time and its
                // profile's description as the profile title.
                Items = new ObservableCollection<EventItemModel>(result.Values.Select(val => new EventItemModel(
                    val.Timestamp.ToSystemDateTime(), val.Description, val.EventProfileObject,
                    val.EventProfileObject.GetDescription(), val.Worktime)).ToList());
            }
            else
            {
                // Null values clear the table instead of keeping the old rows.
                Items = [];
            }

            // With updChart false the table changes while the chart keeps its earlier data, so the
            // two can disagree.
            if (updChart)
            {
                Chart.Update(Items);
            }


            return true;
        }

        /// <summary>
        /// Получает снимок текущего состояние страницы для текущего подключения.
        /// </summary>
        public async Task<FileRecord> Save()
        {
            var csvBytes = (await CreateCsv()).ToBytes(System.Text.Encoding.UTF8);
            // The passport line whose SpodesObj is 0 supplies the name suffix; with no such line
            // the name ends in a space before ".csv".
            var fileName = $"{StringResources.GroupReadEventProfilesName} {PassportInformation?.FirstOrDefault(x => x.SpodesObj == 0)?.Value ?? string.Empty}.csv";
            return new FileRecord(csvBytes, fileName);
        }

        /// <summary>
        /// Создает csv файл с содержимым на основе текущих событий.
        /// </summary>
        /// <returns>Текст csv файла.</returns>
        public async Task<string> CreateCsv()
        {
            var data = new List<string[]>();

            if (PassportInformation != null)
            {
                // Passport lines are written first as two-column title/value rows, ahead of the
                // event column header.
                data.AddRange(PassportInformation.Select(passportItem => new string[] { passportItem.Title, passportItem.Value }).ToList());
            }

            data.Add([StringResources.EventProfilesCollumnDateTime, StringResources.EventProfilesCollumnDescription, StringResources.EventProfilesCollumnEventProfileTitle, StringResources.EventProfilesCollumnWorktime]);
            data.AddRange(Items.Select(item => item.ToArray()).ToList());

            return Csv.CsvWriter.WriteToText(new string[4], data, ';', true);
        }

        /// <summary>
        /// Инициирует сохранение элементов в csv файл.
        /// </summary>
        public async void SaveToCsv()
        {
            // A storage provider is taken only from a classic desktop lifetime with a main window;
            // in any other case the method returns without a message.
            if (Avalonia.Application.Current?.ApplicationLifetime
                      is not Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime desktop
                      || desktop.MainWindow is not { } topLevel)
                return;

            var fileName = PassportInformation?.FirstOrDefault(x => x.SpodesObj == 0)?.Value ?? string.Empty;
            // Day, month and four-digit year joined by dashes, taken from local time.
            var date = DateTime.Now.ToString("dd-MM-yyyy");

            var files = await topLevel.StorageProvider.SaveFilePickerAsync(new Avalonia.Platform.Storage.FilePickerSaveOptions()
            {
                Title = StringResources.Saving,
                SuggestedFileName = $"{StringResources.EventProfilesFileTitle} {fileName} {date}.csv",
            });

            if (files != null)
            {
                // A picked item without a local file path abandons the save without writing.
                var path = files.TryGetLocalPath();
                if (path == null) return;

                // The CSV is built only after the dialog closes, so it reflects the rows current
                // at that moment.
                var csvText = await CreateCsv();

                try
                {
                    System.IO.File.WriteAllText(path, csvText, System.Text.Encoding.UTF8);
                }
                catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                }
            }
        }
    }
}
