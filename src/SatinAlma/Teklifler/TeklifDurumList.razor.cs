/*
 * Lists quote statuses and either returns a chosen one or opens it. The list loads once, after the
 * first render, through a blocking API call. A failed call shows a toast, and the loading panel is
 * hidden either way. A double-click resolves the row and goes to DurumAc. DurumAc hands the row
 * back to the opener when FromPopup is set, or otherwise opens the status form.
 */
using System.Net;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.Teklifler
{
    /// <summary>
    /// List of quote statuses. Opened from a quote's status picker it hands the double-clicked row
    /// back; opened on its own it opens the status form.
    /// </summary>
    public partial class TeklifDurumList : ComponentBase, ITabLayoutPage
    {
        protected GridView grid { get; set; }
        protected ToastProvider Toast { get; set; }
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<TeklifDurumModel> DataSource { get; set; } = new List<TeklifDurumModel>();

        public string Title { get; set; } = "Teklif Durumları";
        public string Id { get; set; } = "teklif_durum_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] ApiService Api { get; set; }

        /// <summary>
        /// Loading after the first render lets the page appear first with the loading panel.
        /// StateHasChanged in LoadGridData then draws it again with the rows.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
                LoadGridData();
        }

        protected void LoadGridData()
        {
            var result = Api.Send<List<TeklifDurumModel>>(EndPoints.TeklifDurumGetList, (object)null);
            // Success needs both an OK status and DURUM equal to the success message. Otherwise
            // the earlier rows stay and the toast shows MESAJ or a localized fallback.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Başarılı))
                DataSource = result.Response?.ICERIK ?? new List<TeklifDurumModel>();
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            LoadingPanelVisible = false;
            StateHasChanged();
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
            => await DurumAc(grid?.GetDataItem(e.VisibleIndex) as TeklifDurumModel);

        protected virtual async Task DurumAc(TeklifDurumModel model)
        {
            var layout = TabPageManager.GetTabLayout();
            // A missing row or a missing tab layout makes the double-click do nothing.
            if (model == null || layout == null)
                return;
            // The popups are closed before the row is sent to the opener.
            if (FromPopup)
            {
                await layout.ClosePopups();
                await layout.SendPopupData<TeklifDurumModel>(model);
            }
            else
                await layout.OpenPage<TeklifDurum>(("id", model.id));
        }
    }
}
