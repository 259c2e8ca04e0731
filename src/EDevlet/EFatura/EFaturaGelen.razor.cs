/*
 * Lists incoming e-invoices on a single-instance tab. After the first render it fetches the list
 * once. On success it fills the grid; otherwise it shows the server message, or a localized
 * fallback, as an error. It then hides the loading panel. Double-clicking a row passes that
 * invoice to SelectItem, which opens the import page.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.EDevlet.EFatura
{
    public partial class EFaturaGelen : ComponentBase, ITabLayoutPage
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] ApiService Api { get; set; }

        protected GridView grid { get; set; }
        protected ToastProvider Toast { get; set; }
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<DocumentList> DataSource { get; set; } = new List<DocumentList>();

        public string Title { get; set; } = "Gelen E-Faturalar";
        public string Id { get; set; } = "edevlet_efatura_gelen";
        public bool SinglePage => true;

        /// <summary>
        /// Loading waits until after the first render so the grid and Toast references are set when
        /// used.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
                LoadGridData();
            base.OnAfterRender(firstRender);
        }

        protected void LoadGridData()
        {
            // The cast to object selects the single-object overload; with null, nothing is added
            // to the URL or body.
            var result = Api.Send<List<DocumentList>>(EndPoints.EFaturaGelenGetList, (object?)null);
            // On failure DataSource keeps its previous value, which is the empty list on first
            // load.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                DataSource = result.Response.ICERIK ?? new List<DocumentList>();
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            // The panel is hidden on both paths; StateHasChanged is needed because a change made
            // in OnAfterRender does not trigger a render by itself.
            LoadingPanelVisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// A missing grid or a row that is not a DocumentList gives null, which SelectItem ignores.
        /// </summary>
        protected Task gridDoubleClickedRow(GridRowClickEventArgs e) => SelectItem(grid?.GetDataItem(e.VisibleIndex) as DocumentList);

        /// <summary>The import screen takes the e-invoice by its number and uuid, as a purchase invoice (17), the type it starts with.</summary>
        protected async Task SelectItem(DocumentList? model)
        {
            // Nothing opens when no tab layout is available.
            TabPageLayout? layout = TabPageManager.GetTabLayout();
            if (model != null && layout != null)
                await layout.OpenPage<ErpAktar>(this, ("documentId", model.documentId), ("uuid", model.documentUuid), ("fattur", 17));
        }
    }
}
