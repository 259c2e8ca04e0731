/*
 * Lists sales waybills in a YGrid. OnInitialized builds five display-only columns and loads the
 * whole list once from GetSatisIrsaliyesiList. A double click opens the focused waybill in
 * SatisIrsaliyesiYeni by its id and type, a new record opens that page with type 41 alone, and
 * copying goes through GridHelper.BelgeKopyala with the grid's selection.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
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

namespace Client.Pages.SatisDagitim.İrsaliye
{
    public partial class Satisİrsaliyesi : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        public string Title { get; set; } = "Satış İrsaliyeleri";
        public string Id { get; set; } = "satisdagitim_irsaliye_satisirsaliyelerilist";
        public bool SinglePage => true;

        private YGrid<FaturaBilgiMasterModel> grid;
        private ToastProvider Toast;
        private List<FaturaBilgiMasterModel> DataSource { get; set; } = new();
        private List<GridColumnConfig> GridColumns { get; set; } = new();
        private GridConfig GridConfig => new() { Id = "grid-satis-irsaliyeleri", Height = "70vh", EnablePaging = true };

        protected override void OnInitialized()
        {
            var builder = new GridColumnsBuilder();
            // colIndex++ numbers the columns 0 to 4 in the order they are added; inserting a
            // column shifts the indexes of every column after it.
            int colIndex = 0;
            builder.AddIntColumn(Localizer["id"], "a_id", colIndex++).DisplayOnly().Hidden();
            builder.AddTextColumn(Localizer["islemno"], "a_kod", colIndex++).DisplayOnly();
            builder.AddTextColumn(Localizer["belgeno"], "a_bno", colIndex++).DisplayOnly();
            builder.AddTextColumn(Localizer["cari"], "a_fcari", colIndex++).DisplayOnly();
            builder.AddDoubleColumn(Localizer["geneltoplam"], "a_tuttop", colIndex++).NumberFormat(2).DisplayOnly().AlignRight();
            GridColumns = builder.Build();
            LoadGridData();
        }

        private void LoadGridData()
        {
            var sonuc = Api.Send<List<FaturaBilgiMasterModel>>(EndPoints.GetSatisIrsaliyesiList, (object)null);
            // On a non-OK status or a null content, DataSource keeps its earlier value, an empty
            // list on first load.
            if (sonuc.Status == System.Net.HttpStatusCode.OK && sonuc.Response?.ICERIK != null)
                DataSource = sonuc.Response.ICERIK;
            else
                Toast?.ShowError(Localizer["irsaliyelistesineerisilmedi"]);
        }

        private async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // Nothing opens when no row is focused or no tab layout is available.
            if (grid?.GetFocusedDataItem() is FaturaBilgiMasterModel irsaliye && TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<SatisIrsaliyesiYeni>(("id", irsaliye.a_id), ("tur", irsaliye.a_tur));
        }

        private async Task YeniKayit()
        {
            if (TabPageManager.GetTabLayout() is { } layout)
                await layout.OpenPage<SatisIrsaliyesiYeni>(("tur", 41));
        }

        private Task BelgeKopyala() => GridHelper.BelgeKopyala<SatisIrsaliyesiKopyala>(grid, TabPageManager, Toast, Localizer["satirseciniz"]);

        /// <summary>
        /// Does nothing; it is there to meet IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
