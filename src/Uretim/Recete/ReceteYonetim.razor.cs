/*
 * Loads the recipe list from the API into DataSource after the first render and again whenever the
 * open tab is opened again, showing the loading panel meanwhile and an error toast when the reply
 * is not a success. A double click either opens the recipe in the edit page or, in picker mode,
 * closes the popups and sends the row back to the opener. Deletion asks for confirmation, deletes
 * each selected row through its own call, reports every failure, then reloads the list so the grid
 * shows what the server now holds.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.Uretim.Recete
{
    /// <summary>
    /// The recipe list: opens a recipe for editing, starts a new one, deletes. Opened as a picker
    /// (FromPopup), a double click hands the recipe to the page that opened it.
    /// </summary>
    public partial class ReceteYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        protected GridView grid { get; set; }
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        protected GridViewTemplate gridView { get; set; }

        protected bool LoadingPanelVisible { get; set; } = true;

        protected List<ReceteModel> DataSource { get; set; } = new List<ReceteModel>();

        public string Title { get; set; } = "Reçete Listesi";
        public string Id { get; set; } = "uretim_recete_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        [Parameter] public bool FromPopup { get; set; }

        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] Services.ApiService Api { get; set; }

        protected override void OnInitialized()
        {
            Title = Localizer["recetelistesi"];
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // By the first render the grid and toast references are bound, so clearing the
                // selection and showing an error can reach them.
                LoadGridData();
            }
            base.OnAfterRender(firstRender);
        }

        protected void LoadGridData()
        {
            LoadingPanelVisible = true;
            grid?.ClearSelection();

            var result = Api.Send<List<ReceteModel>>(EndPoints.ReceteGetList, (object?)null);
            // Success needs both an HTTP 200 and a DURUM equal to the success message; otherwise
            // the previous DataSource stays and the server's MESAJ, or a localized fallback, is
            // toasted.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // A successful reply with no ICERIK shows an empty list rather than null.
                DataSource = result.Response?.ICERIK ?? new List<ReceteModel>();
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["listelenirkenbirhataolustu"]);
            }

            LoadingPanelVisible = false;
            StateHasChanged();
        }

        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // A row whose item is not a ReceteModel is ignored.
            if (grid?.GetDataItem(e.VisibleIndex) is not ReceteModel row)
                return;

            TabPageLayout? layout = TabPageManager.GetTabLayout();
            // In picker mode the popups are closed before the row is sent, and no edit page is
            // opened.
            if (FromPopup && layout != null)
            {
                await layout.ClosePopups();
                await layout.SendPopupData(row);
                return;
            }
            await SelectItem(row);
        }

        /// <summary>
        /// A null model opens an empty recipe.
        /// </summary>
        protected virtual async Task SelectItem(ReceteModel? model)
        {
            TabPageLayout? layout = TabPageManager.GetTabLayout();
            // Nothing opens when no tab layout is found.
            if (layout != null)
                await layout.OpenPage<ReceteKayit>(("id", model?.id ?? 0));
        }

        protected virtual async Task ClickedDeleteButton()
        {
            // The question comes before the selection check, so with nothing selected the user is
            // asked first and only then warned.
            var secim = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
            if (secim != DialogResult.Yes)
                return;

            var seciliVeriler = grid?.GetSelectedDatas<ReceteModel>();
            if (seciliVeriler == null || !seciliVeriler.Any())
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"].Value);
                return;
            }

            // A failed delete does not stop the loop; later rows are still tried and each failure
            // gets its own toast.
            foreach (var item in seciliVeriler)
            {
                var result = Api.Send<bool>(EndPoints.ReceteDelete, ("id", item.id.ToString()));
                if (result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["silmeislemisirasindahataolustu"]);
                }
            }
            // The reload runs even after failures, so deleted rows disappear and rows that failed
            // remain.
            LoadGridData();
        }

        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            // Opening this already open tab again reloads the list.
            LoadGridData();
            await Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }
}
