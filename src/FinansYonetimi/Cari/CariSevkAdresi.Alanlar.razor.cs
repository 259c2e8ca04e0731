/*
 * The grid, dialog and toast references that the event handlers call through null checks, plus the
 * loading-panel flag and the address list the grid shows. The other parts of the class read and
 * write these members.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Async.Helpers;
using DevExpress.Pdf;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Cari
{
    public partial class CariSevkAdresi : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Grid Values
        private GridView grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// LoadGridData sets this to false only on a successful response, so after a failed load
        /// the panel stays visible.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        private CariSevkAdresiKayit CariSevkAdresiKayit { get; set; }
        private MessageBox MessageBox { get; set; }
        private ToastProvider Toast { get; set; }
        #endregion

        #region Form Values
        protected List<CariAdresModel> DataSource { get; set; }
        #endregion
    }
}
