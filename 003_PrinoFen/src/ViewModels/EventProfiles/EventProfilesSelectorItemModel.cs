using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;

namespace PrinoFen.ViewModels.EventProfiles
{
    /// <summary>
    /// Модель записи профиля событий для отображения в селекторе.
    /// </summary>
    /// <remarks>
    /// Инициализирует новый экземпляр модели.
    /// </remarks>
    /// <param name="spodesObject">Профиль событий.</param>
    public partial class EventProfilesSelectorItemModel(SpodesObject spodesObject) : ObservableObject
    {
        /// <summary>
        /// Получает или задает профиль событий.
        /// </summary>
        public SpodesObject EventProfileObject { get; set; } = spodesObject;

        /// <summary>
        /// Получает или задает заголовок профиля событий.
        /// </summary>
        public string Title { get; set; } = spodesObject.GetDescription();

        /// <summary>
        /// Получает или задает флаг выбора.
        /// </summary>
        [ObservableProperty]
        private bool _isChecked;
    }
}
