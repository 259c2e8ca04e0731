using System.Reflection;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.SatisDagitim.Teklifler
{
    /// <summary>
    /// The quote's tab page members, footer and grid handlers, as on the sales order and dispatch
    /// note pages, which have the same members.
    /// </summary>
    public partial class VerilenTeklifYeni
    {
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Set by the tab layout; approving the quote reopens the page with them (TeklifOnayla).
        /// </summary>
        public Guid GUID { get; set; }
        public Client.Components.Interface.ITabLayoutPage Parent { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        /// <summary>
        /// Tabs of the older required-field check, the quote's tab (which holds the lines) first:
        /// the tab whose field is missing is flagged.
        /// </summary>
        private List<TabDurumu> _tabs;
        protected List<TabDurumu> Tabs => _tabs ??= new() { new() { page = TabGuid_Teklif } };

        protected string VerilenTeklifler => TabGuid_Teklif;

        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// The row picked in a popup list goes to the pickers that opened it (the account and line
        /// pickers), as on the quote list.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions.ToList())
            {
                await func(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        protected class TabDurumu
        {
            public string page { get; set; }
            public bool isNonValid { get; set; }
        }

        /// <summary>
        /// A stock picked by id (the grid's picker) comes back as the record, one asked for by text
        /// as its code.
        /// </summary>
        protected virtual dynamic StokGet(int? val = null, int? id = null)
        {
            var stokId = val ?? id;
            if (stokId is null or 0)
                return val != null ? "" : null;
            var sonuc = Api.Send<StokModel>(EndPoints.StokGet, ("id", stokId.ToString()));
            var stok = sonuc.Status == System.Net.HttpStatusCode.OK ? sonuc.Response?.ICERIK : null;
            if (val != null)
                return stok?.kod ?? "";
            return stok;
        }

        /// <summary>
        /// Insert (or Shift+Enter) saves the line in edit and starts a new one; blank lines, whose id
        /// is null or 0, are dropped first.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, Client.Components.Grid.YGrid<TList> grid, string idPropertyName, Type type)
        {
            if (BelgeKilit || grid == null)
                return;
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();

                var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
                if (idProperty is not null)
                    dataSource.RemoveAll(p => idProperty.GetValue(p) == null || idProperty.GetValue(p)?.Equals(0) == true);

                await grid.StartEditNewRowAsync();
            }
        }

        protected virtual async Task HandleGridKeyDown(KeyboardEventArgs e)
        {
            shouldPreventDefault = e.Key == "Insert";
            if (shouldPreventDefault)
                await Grid_KeyUp(e, TeklifDetDataSource, TeklifGrid, "sid", typeof(int?));
        }

        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew && e.EditModel is VerilenTeklifDetayResultModel satir)
            {
                // A new line takes the next sira, as StokSelected numbers the lines it adds; the
                // totals tell the edited line from the others by it.
                satir.sira = TeklifDetDataSource.Count > 0 ? TeklifDetDataSource.Max(p => p.sira) + 1 : 1;
                TeklifSiraDuzelt(satir);
            }
        }

        protected virtual void OnGridEditModelSaving(GridEditModelSavingEventArgs e)
        {
            if (e.EditModel is VerilenTeklifDetayResultModel satir)
            {
                KalemHesapla(satir);
                ToplamHesapla(satir);
            }
        }

        protected virtual async Task OnGridContextMenu(RowContextMenuArgs e)
        {
            await Task.CompletedTask;
            GridHelper.AddCustomItem(e, Localizer["sil"], () =>
            {
                DeleteTeklifDet(e.VisibleIndex);
                ToplamHesapla();
            }, "fas fa-x", !BelgeKilit);
        }

        /// <summary>
        /// A project picked on the header is written to every line when the user agrees.
        /// </summary>
        protected virtual async Task MasterProjeChanged(SelectBoxSelectingEventArgs<ProjeModel> e)
        {
            if (e.Model == null)
                return;
            if (await MessageBox.ShowQuestion(Localizer["satirlarinprojebilgisiguncellensinmi"], "Soru") == DialogResult.Yes)
            {
                foreach (var satir in TeklifDetDataSource)
                {
                    satir.proje = e.Model.id;
                    satir.proje_aciklama = e.Model.aciklama;
                    satir.proje_kod = e.Model.kod;
                }
            }
        }

        protected virtual List<GruplarModel> SelectBox_GetOzelKodList(int gruptur)
        {
            var sonuc = Api.Send<List<GruplarModel>>(EndPoints.OzelKodGetList, ("gruptur", gruptur.ToString()));
            return sonuc.Response?.ICERIK ?? new List<GruplarModel>();
        }

        /// <summary>
        /// A quote is a sale, so the list's unit sales price goes to the line in edit.
        /// </summary>
        protected virtual void FiyatListesiPopup_Selected(StokFiyatListeKayitlariDetayModel fiyat)
        {
            if (fiyat != null && TeklifGrid?.GetEditContext()?.Model is VerilenTeklifDetayResultModel satir)
            {
                satir.sbrmfiy = fiyat.BrSatFiyat;
                KalemHesapla(satir);
            }
        }

        protected virtual void DovizBilgisiPopup_Selected((DovizResultModel doviz, double kur, double tutar, double dovizliTutar) secim)
        {
            if (TeklifGrid?.GetEditContext()?.Model is VerilenTeklifDetayResultModel satir)
            {
                satir.sdovtur = secim.doviz?.did ?? 0;
                satir.sdovkur = secim.kur;
                satir.sbrmfiy = secim.tutar;
                KalemHesapla(satir);
            }
        }

        /// <summary>
        /// A line without a unit multiplier counts one base unit per unit.
        /// </summary>
        protected virtual void BirimKontrol(VerilenTeklifDetayResultModel row)
        {
            if (row.sbrmcarp == 0)
                row.sbrmcarp = 1;
        }

        /// <summary>
        /// Recomputes the line before it is sent, so the discounts it carries match its amounts.
        /// </summary>
        protected virtual void IskDuzenle(VerilenTeklifDetayResultModel row, string tur)
        {
            KalemHesapla(row);
        }

        /// <summary>
        /// Maps a required-field row's control name to the quote's property and the tab that holds
        /// it. Names not listed give null and their rows are skipped.
        /// </summary>
        private (string, Type, int)? ZorunluAlanlar_R1InputToModelProp(string obje)
        {
            switch (obje)
            {
                case "BirimAdi": return ("d_birim", typeof(string), 0);
                default: return null;
            }
        }

        protected virtual async void SetFooterButtons()
        {
            FooterFragment = context => __builder =>
            {
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                if (!_belgeKullanimda)
                {
                    __builder.OpenComponent<QuavinexTooltipButton>(10);
                    __builder.AddComponentParameter(11, "TooltipText", (string)(BelgeOnay ? Localizer["onaylibelgekaydedilemez"] : Localizer["kaydet"]));
                    __builder.AddComponentParameter(12, "Enabled", !BelgeOnay);
                    __builder.AddComponentParameter(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2");
                    __builder.AddComponentParameter(14, "IconCssClass", "fas fa-save fs-4");
                    __builder.AddComponentParameter(15, "Permission", "SatisDagitim.VerilenTeklifler.Duzenle");
                    __builder.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await TeklifKaydet(false); }));
                    __builder.CloseComponent();

                    __builder.OpenComponent<QuavinexTooltipButton>(17);
                    __builder.AddComponentParameter(18, "TooltipText", (string)(BelgeOnay ? Localizer["onayiptal"] : Localizer["onayla"]));
                    __builder.AddComponentParameter(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2");
                    __builder.AddComponentParameter(20, "IconCssClass", BelgeOnay ? "fas fa-lock-open fs-4" : "fas fa-check fs-4");
                    __builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, TeklifOnayla));
                    __builder.CloseComponent();

                    var donusumler = new (int seq, string metin, BELGE_TURLERI tur)[]
                    {
                        (20, "siparisolustur", BELGE_TURLERI.STS_ALINAN_SIPARIS),
                        (30, "irsaliyeolustur", BELGE_TURLERI.STS_IRSALIYE),
                        (40, "faturaolustur", BELGE_TURLERI.STS_FATURA)
                    };
                    foreach (var d in donusumler)
                    {
                        __builder.OpenComponent<QuavinexTooltipButton>(d.seq);
                        __builder.AddComponentParameter(d.seq + 1, "TooltipText", (string)Localizer[d.metin]);
                        __builder.AddComponentParameter(d.seq + 2, "CssClass", "h-35px btn btn-light-primary hover-elevate-up me-2 p-2");
                        __builder.AddComponentParameter(d.seq + 3, "Text", (string)Localizer[d.metin]);
                        __builder.AddComponentParameter(d.seq + 4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { await BelgeEvrakiOlustur((int)d.tur); }));
                        __builder.CloseComponent();
                    }
                }

                // The revisions of a saved quote (a withdrawn approval stores one) open as the order's do.
                if (Teklif.a_id != 0)
                {
                    __builder.OpenComponent<QuavinexTooltipButton>(45);
                    __builder.AddComponentParameter(46, "TooltipText", (string)Localizer["revizyonlar"]);
                    __builder.AddComponentParameter(47, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2 p-2");
                    __builder.AddComponentParameter(48, "IconCssClass", "fas fa-history fs-4");
                    __builder.AddComponentParameter(49, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                    {
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null) await layout.OpenPage<TeklifRevizyonDetay>(("id", Teklif.a_id), ("tur", Teklif.a_tur));
                    }));
                    __builder.CloseComponent();
                }

                __builder.OpenComponent<QuavinexTooltipButton>(50);
                __builder.AddComponentParameter(51, "TooltipText", (string)Localizer["kapat"]);
                __builder.AddComponentParameter(52, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(53, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(54, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabPageLayout = TabPageManager.GetTabLayout();
                    if (tabPageLayout != null) await tabPageLayout.ClosePage(this, true);
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
            };
            var parent = TabPageManager.GetTabLayout();
            if (parent != null) await parent.RefreshPage(this);
        }

        /// <summary>
        /// Releases the document lock of a saved quote.
        /// </summary>
        public void Dispose()
        {
            ShortcutManager.Pressed -= PressedKey;
            if (Teklif.a_id != 0)
                ApiManager.BelgeKilitKaldir(Api, "TEKLIFLER", Convert.ToInt32(Teklif.a_tur), Convert.ToInt32(Teklif.a_id));
        }
    }
}
