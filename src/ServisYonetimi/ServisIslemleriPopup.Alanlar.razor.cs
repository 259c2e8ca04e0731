/*
 * Holds the injected services and shared state of the ServisIslemleriPopup component: a localizer,
 * an API client, the nullable personelId, a grid reference and the grid's row list.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Models;
using Client.Pages.ServisYonetimi.Helpers;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Xpo.DB.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.ServisYonetimi
{
    public partial class ServisIslemleriPopup : ComponentBase
    {
        /// <summary>
        /// Blazor sets [Inject] properties after the constructor runs, so they cannot be used
        /// there.
        /// </summary>
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private ApiService Api { get; set; }
        /// <summary>
        /// Null means no value has been set.
        /// </summary>
        public int? personelId { get; set; }

        protected GridView ServiseGirisGrid;
        private string TextValue;

        #region Grid

        /// <summary>
        /// Stays null until code assigns it.
        /// </summary>
        protected List<ServisIslemGetModel> ServiseGirisDataSource;

        #endregion

    }
}
