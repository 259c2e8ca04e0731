/*
 * Handles events and cost calculations for the ReceteKayit page, which works with three grids:
 * grid over ReceteMamulDataSource, grid2 over ReceteDetDataSource, and grid3 over
 * RotaYonetimiDataSource. Picking stock items in a select box fills row models from API lookups,
 * then recomputes costs, ending with CalcMamulMaliyet, which spreads ModelObject.genel_toplam over
 * the ReceteMamulDataSource rows by percentage. The operation handlers edit grid3 rows in place,
 * keeping order through operasyon_sira, and re-sort the grid after each swap. OnInitialized sets
 * the tab title and builds the footer buttons, and the ITabLayoutPage members let TabLayoutManager
 * host and close the page.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Queries;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.Recete
{
    public partial class ReceteKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Variables

        /// <summary>
        /// Blazor sets these injected services before OnInitialized runs, so every handler below
        /// can use them without null checks.
        /// </summary>
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }
        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        ParametreService parametreler { get; set; }

        #endregion Variables

        #region MethodSection
        /// <summary>
        /// Makes a blocking API call and returns only the lots whose ek_birim, with null read as 0,
        /// equals AnaBirimTipi.EklBirim. A null stokId, a non-OK status or a DURUM other than the
        /// success message all give an empty list, so callers never get null.
        /// </summary>
        protected virtual List<StokLotModel> GetBirimler(int? stokId)
        {
            if (stokId != null)
            {
                var deger = Api.Send<List<StokLotModel>>(EndPoints.StokLotGetListWithStok, new(string Param, string Value)[] { ("stokId", stokId.ToString()) });
                if (deger.Status == HttpStatusCode.OK)
                {
                    if (deger.Response.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        return deger.Response?.ICERIK?.Where(obj => obj.ek_birim.GetValueOrDefault() == (int)AnaBirimTipi.EklBirim).ToList() ?? new();
                    }
                }
            }
            return new();
        }

        protected virtual async Task ChangeEditRowDet(int visibleIndex, string fieldName)
        {

        }
        protected virtual async Task ChangeEditRowMamul(int visibleIndex,string fieldName)
        {
        }
        /// <summary>
        /// &amp;&amp; binds tighter than ||, so this fires on Shift+Enter or on Insert alone, and
        /// then works on grid2 and ReceteDetDataSource.
        /// </summary>
        protected virtual async Task KeyUpMamulInputs(KeyboardEventArgs e)
        {
            if (e.Key == "Enter" && e.ShiftKey || e.Key == "Insert")
            {
                if (grid2 != null)
                {
                    // BeginUpdate/EndUpdate wrap the save, the cleanup and the new row, so grid2
                    // redraws once at the end.
                    grid2.BeginUpdate();
                    // A row still being edited is saved first so its stok_id is committed before
                    // the empty-row check below reads it.
                    if (grid2.IsEditingNewRow() || grid2.IsEditing())
                    {
                        await grid2.SaveChangesAsync();
                    }
                    // ToArray takes a snapshot; removing items from the list while enumerating it
                    // directly would throw. Rows with a null or 0 stok_id are dropped, so repeated
                    // presses leave at most one blank new row.
                    var emptyRecords = ReceteDetDataSource.Where(p1 => (p1.stok_id.GetValueOrDefault() == 0)).ToArray();
                    foreach (var t1 in emptyRecords)
                    {
                        ReceteDetDataSource.Remove(t1);
                    }
                    await grid2.StartEditNewRowAsync();
                    grid2.EndUpdate();

                }
            }
        }
        /// <summary>
        /// One picked item fills the row being edited. With several items, the first fills that row
        /// and each further item becomes a new row appended to ReceteMamulDataSource.
        /// </summary>
        protected virtual async Task MamulSelectboxListSelected(List<StokMamulResultModel> list, ReceteMamulModel model)
        {
            if (list.Count == 1)
            {
                await MamulSelectboxSelected(model, list.First());
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var selected = new ReceteMamulModel();

                    // The maxima are recomputed on every pass, after the previous Add, so appended
                    // rows get consecutive numbers. Example: rows with sira_no 1,2 and
                    // islem_sirasi 1,3 give the next new row sira_no 3 and islem_sirasi 4, and the
                    // one after that 4 and 5.
                    int maxx = 0;
                    int maxx2 = 0;

                    // Max throws on an empty sequence, so the count check keeps 0 as the start and
                    // the first row gets 1.
                    if (ReceteMamulDataSource.Count > 0)
                    {
                        maxx = ReceteMamulDataSource.Max(p1 => p1.sira_no);
                    }
                    maxx++;
                    if (ReceteMamulDataSource.Count > 0)
                    {
                        // A null islem_sirasi counts as 1 when finding the maximum.
                        maxx2 = ReceteMamulDataSource.Max(p1 => p1.islem_sirasi.GetValueOrDefault(1));
                    }
                    maxx2++;
                    selected.sira_no = maxx;
                    selected.islem_sirasi = maxx2;
                    // For the first item the numbers just computed are dropped, because the
                    // existing model keeps its own sira_no and islem_sirasi.
                    if (i == 0)
                    {
                        selected = model;
                    }
                    else
                    {
                        // The row is added before it is filled; MamulSelectboxSelected then fills
                        // the same object, which the list already holds.
                        ReceteMamulDataSource.Add(selected);
                    }
                    await MamulSelectboxSelected(selected, list[i]);
                }
                grid?.Reload();
                grid?.RefreshGrid();
            }
        }
        protected virtual async Task SarfSelectboxSelected(ReceteDetModel model, StokYariMamulResultModel e)
        {
            model.stok_id = e.id;
            model.stok_kod = e.kod;
            model.stok_adi = e.adi;
            model.stok_birim = e.birim;
            // With no purchase currency, doviz_id becomes 0 and birim_maliyet is taken straight
            // from alis_fiyat; with one, alis_fiyat is converted at the currency's rate below.
            model.doviz_id = e.alis_fiyat_kur_id ?? 0;
            model.stok_birim_miktari = 1;
            model.doviz_kur = 1;
            model.birim_maliyet = e.alis_fiyat;
            // The currency is fetched even when doviz_id is 0; doviz_adi then takes whatever code
            // comes back, or "".
            var result = Api.Send<DovizResultModel>(EndPoints.DovizGet, ("id", model.doviz_id.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    model.doviz_adi = result.Response.ICERIK?.kod ?? "";
                    // Conversion needs both a currency id and a non-zero mbsatis rate. Example:
                    // alis_fiyat 10 with mbsatis 30 gives doviz_kur 30 and birim_maliyet 300.
                    if (model.doviz_id != 0 && (result.Response.ICERIK?.mbsatis ?? 0) != 0)
                    {
                        model.doviz_kur = result.Response.ICERIK?.mbsatis;
                        model.birim_maliyet = e.alis_fiyat * model.doviz_kur;
                    }
                }
            }
            await ChangedRowField(model, "stok_birim");

            // Despite its name, miktar holds tutar divided by miktar, the price of one unit.
            // Dividing that by the rate gives the unit price in the currency, which is multiplied
            // back by the quantity for doviz_toplami.
            var miktar = model.tutar / model.miktar;
            var dovizBirim = miktar / model.doviz_kur;

            // A null rate counts as 1. Continuing the example, 300 / 30 gives back the original
            // 10.
            model.doviz_birim_fiyati = (decimal)((model.birim_maliyet ?? 0) / (model.doviz_kur ?? 1));
            model.doviz_toplami = model.miktar * dovizBirim;
            CalcReceteMamul();
            // CalcMamulMaliyet reads ModelObject.genel_toplam, and it runs last here after
            // CalcReceteMamul.
            CalcMamulMaliyet();
        }
        /// <summary>
        /// Same fan-out as MamulSelectboxListSelected, but for ReceteDetDataSource rows; only
        /// sira_no is numbered, as maximum + 1.
        /// </summary>
        protected virtual async Task SarfSelectboxListSelected(List<StokYariMamulResultModel> list, ReceteDetModel model)
        {
            if (list.Count == 1)
            {
                await SarfSelectboxSelected(model, list.First());
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var selected = new ReceteDetModel();
                    int maxx = 0;
                    if (ReceteDetDataSource.Count > 0)
                    {
                        maxx = ReceteDetDataSource.Max(p1 => p1.sira_no);
                    }
                    maxx++;
                    selected.sira_no = maxx;
                    if (i == 0)
                    {
                        selected = model;
                    }
                    else
                    {
                        ReceteDetDataSource.Add(selected);
                    }
                    await SarfSelectboxSelected(selected, list[i]);
                }
                grid2?.Reload();
                grid2?.RefreshGrid();
            }
        }

        /// <summary>
        /// Each row with a non-zero maliyet_dagilim_orani gets that percentage of
        /// ModelObject.genel_toplam. Rows whose rate is 0 or null keep their values. Example:
        /// genel_toplam 1000, rate 25, stok_birim_miktari 5 gives tutar 250 and birim_maliyeti 50.
        /// With no rate set, doviz_tutari is 250, doviz_birim_fiyati 50 and fiyat 250.
        /// </summary>
        protected virtual void CalcMamulMaliyet()
        {
            foreach (var item in ReceteMamulDataSource)
            {
                var maliyetOrani = item.maliyet_dagilim_orani;
                if (maliyetOrani.GetValueOrDefault() != 0)
                {
                    maliyetOrani = (item.maliyet_dagilim_orani ?? 0) / 100;
                    item.birim_maliyeti = (ModelObject.genel_toplam * maliyetOrani) / (item.stok_birim_miktari);
                    item.tutar = ModelObject.genel_toplam * maliyetOrani; ;
                    // A missing or zero rate is stored as 1 so that the division for fiyat below
                    // cannot hit zero.
                    if (item.doviz_kuru == null || item.doviz_kuru == 0)
                    {
                        item.doviz_kuru = 1;
                    }
                    item.doviz_tutari = item.tutar * item.doviz_kuru;
                    // A zero or null stok_birim_miktari gives 0 here instead of dividing.
                    item.doviz_birim_fiyati = (item.stok_birim_miktari ?? 0) == 0 ? 0 : (decimal)((item.doviz_tutari ?? 0) / item.stok_birim_miktari);
                    item.fiyat = item.doviz_tutari / item.doviz_kuru;
                }
            }
        }

        /// <summary>
        /// Moves the selected operation one place up by swapping operasyon_sira with the row just
        /// before it. Example: rows 1,2,3 with row 3 selected leave the old row 2 at 3 and the
        /// selected row at 2.
        /// </summary>
        protected virtual async Task OperasyonUp()
        {
            if (grid3 != null)
            {
                var secilen = grid3.SelectedDataItem as ReceteRotaYonetimiModel;
                if (secilen == null)
                {
                    Toast?.ShowError(Localizer["lütfenbiroperasyonseçiniz"]);
                    return;
                }
                // The first operation cannot move up, so nothing changes.
                if (secilen.operasyon_sira == 1)
                {
                    return;
                }
                var count = secilen.operasyon_sira;
                (RotaYonetimiDataSource.Where(p1 => p1.operasyon_sira == (count - 1)).FirstOrDefault() ?? new()).operasyon_sira = count;
                secilen.operasyon_sira = count - 1;
                // Sorting descending and then ascending leaves grid3 sorted ascending by
                // operasyon_sira using the swapped values.
                grid3.SortBy(nameof(secilen.operasyon_sira), GridColumnSortOrder.Descending);
                grid3.SortBy(nameof(secilen.operasyon_sira), GridColumnSortOrder.Ascending);
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Moves the selected operation one place down, swapping operasyon_sira with the row just
        /// after it.
        /// </summary>
        protected virtual async Task OperasyonDown()
        {
            if (grid3 != null)
            {
                var secilen = grid3.SelectedDataItem as ReceteRotaYonetimiModel;
                if (secilen == null)
                {
                    Toast?.ShowError(Localizer["lütfenbiroperasyonseçiniz"]);
                    return;
                }
                // The highest operasyon_sira, or 1 when all are null. The last operation cannot
                // move down.
                var max = RotaYonetimiDataSource.Max(p1 => p1.operasyon_sira) ?? 1;
                if (secilen.operasyon_sira >= max)
                {
                    return;
                }
                var count = secilen.operasyon_sira;
                (RotaYonetimiDataSource.Where(p1 => p1.operasyon_sira == (count + 1)).FirstOrDefault() ?? new()).operasyon_sira = count;
                secilen.operasyon_sira = count + 1;
                grid3.SortBy(nameof(secilen.operasyon_sira), GridColumnSortOrder.Descending);
                grid3.SortBy(nameof(secilen.operasyon_sira), GridColumnSortOrder.Ascending);
                await InvokeAsync(StateHasChanged);
            }
        }
        protected virtual async Task OperasyonDelete()
        {
            if (grid3 != null)
            {
                var selected = grid3.SelectedDataItem as ReceteRotaYonetimiModel;
                if (selected == null)
                {
                    Toast?.ShowError(Localizer["lütfenbiroperasyonseçiniz"]);
                    return;
                }
                // Removes the row only after a YES answer. The rows left keep their operasyon_sira
                // values, and none are renumbered here.
                var dr = await MessageBox?.ShowQuestion(Localizer["silmekistediğineeminsiniz"], "Soru");
                if (dr == DialogResult.YES)
                {
                    RotaYonetimiDataSource.Remove(selected);
                }
                await InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// Adds an operation to the end of the route. It needs a rota_id that is not 0, because the
        /// new row copies that rota_id.
        /// </summary>
        protected virtual async Task OperasyonAdd()
        {
            if (grid3 != null)
            {
                if (ModelObject.rota_id.GetValueOrDefault() == 0)
                {
                    Toast?.ShowError(Localizer["lütfenilköncebirrotaseçiniz"]);
                    return;
                }
                // A null result from the selector adds nothing, but the grid is still reloaded.
                var op = await operasyonSelectBox?.SelectFromList();
                // Max over nullable values returns null on an empty list, so the first operation
                // gets 0 + 1 = 1. Otherwise it gets the highest operasyon_sira + 1.
                var maxic = RotaYonetimiDataSource.Max(p1 => p1.operasyon_sira).GetValueOrDefault() + 1;
                grid3.BeginUpdate();
                if (op != null)
                {
                    RotaYonetimiDataSource.Add(new()
                    {
                        rota_id = ModelObject.rota_id,
                        operasyon_id = op.id,
                        istasyon_id = op.istasyon_id,
                        operasyon_sira = maxic,
                    });
                }
                grid3.EndUpdate();
                grid3.Reload();
                await InvokeAsync(StateHasChanged);
            }

        }
        /// <summary>
        /// Closes this page through the current tab layout. When no layout is found, nothing
        /// happens.
        /// </summary>
        protected virtual async Task ClickedBackBotton()
        {
            TabPageLayout drawer = TabPageManager.GetTabLayout();
            if (drawer != null)
            {
                await drawer.ClosePage(this, true);
            }

        }
        #endregion MethodSection

        /// <summary>
        /// Sets the tab title and assigns FooterFragment, which the tab layout renders with a Save
        /// button, an optional info button and a close button.
        /// </summary>
        protected override void OnInitialized()
        {
            Title = Localizer["recetekayit"];
            FooterFragment = (context) => builder =>
            {
                const string buttonCss = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

                // The sequence numbers are fixed literals, so Blazor's diffing matches each
                // element across renders, including the conditional info button.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex mt-2 py-2 align-items-center");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "TooltipText", Localizer["kaydet"].Value);
                builder.AddAttribute(4, "CssClass", buttonCss);
                builder.AddAttribute(5, "IconCssClass", "fas fa-save fs-4");
                builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedSaveButton));
                builder.CloseComponent();

                // The info button appears only once the record has a kayit_kullanici. The check
                // runs on each render of the footer.
                if (ModelObject.kayit_kullanici.HasValue)
                {
                    builder.OpenComponent<QuavinexTooltipButton>(7);
                    builder.AddAttribute(8, "TooltipText", "");
                    builder.AddAttribute(9, "CssClass", buttonCss);
                    builder.AddAttribute(10, "IconCssClass", "fas fa-circle-info fs-4");
                    // The lambda reads ModelObject when it is clicked, so KayitBilgisi gets the
                    // current audit users, dates and times.
                    builder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { KayitBilgisi?.Init(ModelObject.kayit_kullanici, ModelObject.degistiren_kullanici, ModelObject.kayit_tarihi, ModelObject.kayit_saati, ModelObject.degistirilme_tarihi, ModelObject.degistirilme_saati); }));
                    builder.CloseComponent();
                }

                builder.OpenComponent<QuavinexTooltipButton>(12);
                builder.AddAttribute(13, "TooltipText", "");
                builder.AddAttribute(14, "CssClass", buttonCss);
                builder.AddAttribute(15, "IconCssClass", "fas fa-times fs-4");
                // Closes the page the same way as ClickedBackBotton.
                builder.AddAttribute(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                    {
                        await layout.ClosePage(this, true);
                    }
                })));
                builder.CloseComponent();

                builder.CloseElement();
            };
            base.OnInitialized();

        }


        #region TabLayoutPage

        /// <summary>
        /// ITabLayoutPage members that TabLayoutManager uses to host the page. SinglePage is always
        /// false.
        /// </summary>
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// Backed by the _footerFragment field, which OnInitialized fills.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        public bool FromPopup { get; set; }
        public void Dispose() { }
        #endregion

    }



}
