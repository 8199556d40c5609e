using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Dlms.Client.DlmsObjectModels;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.EventProfiles
{
    /// <summary>
    /// Модель для селектора выбора профилей событий.
    /// </summary>
    public partial class EventProfilesSelectorModel : ObservableObject
    {
        /// <summary>
        /// Получает или задает список профилей событий.
        /// </summary>
        [ObservableProperty]
        private List<EventProfilesSelectorItemModel> _availableEvents = [];

        /// <summary>
        /// Обновляет список доступных профилей.
        /// </summary>
        /// <param name="profiles">Список объектов.</param>
        public void UpdateProfilesList(SpodesObject[]? profiles)
        {
            // Earlier items and their check marks are dropped here, and a null array leaves the
            // selector empty. A new list is built and assigned, so the property raises its change.
            var events = new List<EventProfilesSelectorItemModel>();
            if (profiles != null)
            {
                foreach (var item in profiles)
                {
                    // Each profile gets a new item that starts unchecked, so a refresh never keeps
                    // the previous selection.
                    events.Add(new EventProfilesSelectorItemModel(item));
                }
            }

            AvailableEvents = events;
        }

        /// <summary>
        /// Получает перечень выделенных профилей.
        /// </summary>
        /// <returns>Выделенные профили.</returns>
        public SpodesObject[] GetSelectedProfiles() =>
            [.. AvailableEvents.Where(ev => ev.IsChecked).Select(ev => ev.EventProfileObject)];

        /// <summary>
        /// Проверяет, какие-либо профили выделены.
        /// </summary>
        /// <returns>Флаг наличия выделенных профилей.</returns>
        public bool IsAnySelected() =>
            AvailableEvents.Any(ev => ev.IsChecked);

        /// <summary>
        /// Выделяет все события.
        /// </summary>
        [RelayCommand]
        private void SelectAll() => SetAllChecked(true);

        /// <summary>
        /// Снимает выделение со всех профилей.
        /// </summary>
        [RelayCommand]
        private void DeselectAll() => SetAllChecked(false);

        /// <summary>
        /// On an empty list this does nothing. Otherwise each item raises its own IsChecked change,
        /// so the bound check boxes follow.
        /// </summary>
        private void SetAllChecked(bool isChecked)
        {
            foreach (var item in AvailableEvents)
            {
                item.IsChecked = isChecked;
            }
        }
    }
}
