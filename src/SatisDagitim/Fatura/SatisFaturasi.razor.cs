/*
 * Lists sales invoices in a grid and opens them in tabs. Initialisation builds the column set once
 * and then fetches the data. Double-clicking opens the focused invoice in the invoice page with
 * its id and type, while the new-record action opens that page with type 11 alone; printing and
 * copying also start from the focused row. Each navigation needs the tab layout from
 * TabPageManager, and when none is returned nothing opens.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatisDagitim.Fatura
{
    /// <summary>
    /// The sales invoice list: the invoice screen brings it forward when it closes.
    /// </summary>
    public partial class SatisFaturasi : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        public string Title { get; set; } = "Satış Faturaları";
        public string Id { get; set; } = "satisdagitim_fatura_satisfaturalarilist";
        public bool SinglePage => true;

        private YGrid<FaturaBilgiMasterModel> grid;
        private ToastProvider Toast;
        private List<FaturaBilgiMasterModel> DataSource { get; set; } = new();
        private List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// A new config object is built each time this property is read.
        /// </summary>
        private GridConfig GridConfig => new() { Id = "grid-satis-faturalari", Height = "70vh", EnablePaging = true };

        protected override void OnInitialized()
        {
            var builder = new GridColumnsBuilder();
            // Each column takes the current colIndex as its position and then advances it, so
            // inserting a column here shifts the position of every column after it.
            int colIndex = 0;
            builder.AddIntColumn(Localizer["id"], "a_id", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["islemno"], "a_kod", colIndex++).DisplayOnly();
            builder.AddTextColumn(Localizer["belgeno"], "a_bno", colIndex++).DisplayOnly();
            builder.AddTextColumn(Localizer["cari"], "a_fcari", colIndex++).DisplayOnly();
            // The grand total is shown with two decimals and aligned right.
            builder.AddDoubleColumn(Localizer["geneltoplam"], "a_tuttop", colIndex++).NumberFormat(2).DisplayOnly().AlignRight();
            GridColumns = builder.Build();
            // The data loads once during initialisation; nothing else in this class reloads the
            // list.
            LoadGridData();
        }

        private void LoadGridData()
        {
            // The cast gives the null a type so the call binds to one Send overload; no payload is
            // sent.
            var sonuc = Api.Send<List<FaturaBilgiMasterModel>>(EndPoints.GetSatisFaturasiList, (object)null);
            // An OK status with null content counts as a failure: the previous list stays and an
            // error toast shows.
            if (sonuc.Status == System.Net.HttpStatusCode.OK && sonuc.Response?.ICERIK != null)
                DataSource = sonuc.Response.ICERIK;
            else
                Toast?.ShowError(Localizer["faturalistesineerisilemedi"]);
        }

        private async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // The grid's focused item is used rather than the clicked row's arguments, and invoice
            // id and type both come from it.
            if (grid?.GetFocusedDataItem() is FaturaBilgiMasterModel fatura && TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<SatisFaturasiYeni>(("id", fatura.a_id), ("tur", fatura.a_tur));
        }

        private async Task YeniKayit()
        {
            // Only the type is passed, so the invoice page opens with no id.
            if (TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<SatisFaturasiYeni>(("tur", 11));
        }

        /// <summary>
        /// The focused invoice goes to the print page (FaturaRaporu picks the report of its type), as
        /// the order and quote lists print theirs; an unapproved invoice is not printed.
        /// </summary>
        private async Task Yazdir()
        {
            if (grid?.GetFocusedDataItem() is not FaturaBilgiMasterModel fatura)
                return;
            // Any a_kesin value other than 1 blocks printing with a toast and opens nothing.
            if (fatura.a_kesin != 1)
            {
                Toast?.ShowError(Localizer["onaylanmamisbelgeyazdirilamaz"]);
                return;
            }
            if (TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<Raporlar.FaturaRaporu>(this, false, ("id", fatura.a_id), ("tur", fatura.a_tur));
        }

        /// <summary>
        /// Copying goes to GridHelper, which receives the grid, the tab manager, the toast and a
        /// localized message, and opens SatisFaturasiKopyala.
        /// </summary>
        private Task BelgeKopyala() => GridHelper.BelgeKopyala<SatisFaturasiKopyala>(grid, TabPageManager, Toast, Localizer["satirseciniz"]);

        /// <summary>
        /// There is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
