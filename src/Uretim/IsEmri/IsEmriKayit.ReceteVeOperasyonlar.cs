/*
 * Work order entry logic shared by the grids, the recipe picker and the route tools. The state is
 * four data sources: products, materials, route operations and planned products. They are shown
 * through grid to grid6, and the aliases below give those fields the names the view binds to.
 * Every editing action returns early in PreviewMode, so a previewed order is never changed here.
 * After each delete or move, operasyon_sira is renumbered to position plus one. Disposing the page
 * starts KilitDelete without waiting for it.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.Uretim.IsEmri
{
    /// <summary>
    /// The work order entry's grid references and templates the code-built page
    /// (IsEmriKayit.Gorunum.cs) names, the recipe fill, the route operation buttons, the planning
    /// footers and the cleanup. Its address is the one the page itself and the order
    /// management's link go to (/uretimemri/kayit).
    /// </summary>
    [Client.Components.Attributes.TabPage("Üretim Emri", "/uretimemri/kayit")]
    [Route("/uretimemri/kayit")]
    public partial class IsEmriKayit
    {
        public Guid GUID { get; set; }

        /// <summary>
        /// A list page opened from one of the page's pickers hands its row back here; the pickers
        /// registered their callbacks in PageSelectBox_PopupSelectFunctions.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Each registered callback receives the row in registration order. The list is then
            // cleared, so a later selection does not reach an earlier picker's callbacks.
            foreach (var item in PageSelectBox_PopupSelectFunctions)
            {
                await item.Invoke(data);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Drops pending callbacks without invoking them; there is no await, so it completes
        /// synchronously.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// The footer (FooterType SaveCancel) starts the save and closes the tab.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["kaydet"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Save));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddComponentParameter(8, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(10, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The layout is looked up at click time; with none found the close button does
                    // nothing.
                    var layout = TabPageManager.GetTabLayout();
                    if (layout != null)
                        await layout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };
            await base.OnInitializedAsync();
        }

        /// <summary>
        /// Follows Title; virtual so a derived page can show other text.
        /// </summary>
        protected virtual string TabText => Title;

        /// <summary>
        /// Each alias reads and writes the matching grid field, so the view's names and the code's
        /// grid to grid6 refer to the same instance.
        /// </summary>
        GridView UretimMamulGrid { get => grid; set => grid = value; }
        GridView UretimDetayGrid { get => grid2; set => grid2 = value; }
        GridView RotaYonetimiGrid { get => grid3; set => grid3 = value; }
        GridView UretimMamulPlanlamaGrid { get => grid4; set => grid4 = value; }
        GridView UretimDetayPlanlamaGrid { get => grid5; set => grid5 = value; }
        GridView ErpFisleriGrid { get => grid6; set => grid6 = value; }

        /// <summary>
        /// Same aliasing for the message box, toast, record info and product tree references.
        /// </summary>
        MessageBox messageBox { get => MessageBox; set => MessageBox = value; }
        ToastProvider toastProvider { get => Toast; set => Toast = value; }
        Client.Pages.SatisDagitim.Components.KayitBilgisi kayitBilgisi { get => KayitBilgisi; set => KayitBilgisi = value; }
        UrunAgaci urunAgaci { get => UrunAgaci; set => UrunAgaci = value; }

        /// <summary>
        /// Both production layouts share UretimKolonlari, and both slip grids share FisKolonlari.
        /// </summary>
        RenderFragment YalinUretimGridColumns => UretimKolonlari;
        RenderFragment ParcaliUretimGridColumns => UretimKolonlari;
        RenderFragment ErpFisleriGridColumns => FisKolonlari;
        RenderFragment TedarikFisleriGridColumns => FisKolonlari;

        /// <summary>
        /// A new MamulCellEditTemplate is made for each edited cell, holding the page and that
        /// cell's context; its BuildMamulCellEditor renders the editor.
        /// </summary>
        RenderFragment<GridDataColumnCellEditTemplateContext> UretimMamulGridCellEditTemplate =>
            context => new MamulCellEditTemplate(this, context).BuildMamulCellEditor;

        RenderFragment UretimMamulGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 513, context, ChangeEditRowMamul);

        RenderFragment UretimDetayGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 902, context, ChangeEditRowDetay);

        /// <summary>
        /// The route grid opens the row on grid3 directly, without the re-render the product and
        /// material handlers add.
        /// </summary>
        RenderFragment RotaYonetimiGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 2880, context, (index, fieldName) => grid3.StartEditRowAsync(index, fieldName));

        /// <summary>
        /// Passing no handler keeps planned-product cells read-only.
        /// </summary>
        RenderFragment UretimMamulPlanlamaGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 2159, context, null);

        /// <summary>
        /// The text of a grid cell, right-aligned where the column is; a click opens the row for
        /// editing at that column (display-only grids pass no handler).
        /// </summary>
        private void HucreMetni(RenderTreeBuilder builder, int sequence, GridDataColumnCellDisplayTemplateContext context, Func<int, string, Task> duzenle)
        {
            string fieldName = context.DataColumn.FieldName;
            // The grid's own alignment class for the column decides the flex alignment:
            // "dxbl-align-right" maps to justify-content-end, anything else to none. If the grid
            // is not a GridView, the cast yields null and the text stays left-aligned.
            string hizalama = (context.Grid as GridView)?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
            // The region scopes the inner sequence numbers, so 0 to 6 can repeat for every grid
            // that uses this helper.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            // tabindex -1 lets the span take focus from script while keeping it out of the tab
            // order.
            builder.AddAttribute(2, "tabindex", "-1");
            // In PreviewMode, or with no handler, no click is attached and the cell only displays.
            if (duzenle != null && !PreviewMode)
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => duzenle(context.VisibleIndex, fieldName)));
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", $"align-items-center d-flex h-100 w-100 {hizalama}");
            builder.AddContent(6, context.DisplayText);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Material cells go through the same helper with no click handler.
        /// </summary>
        private void RenderMaterialCellDisplay(RenderTreeBuilder builder, GridDataColumnCellDisplayTemplateContext context) =>
            HucreMetni(builder, 2346, context, null);

        private async Task ChangeEditRowMamul(int visibleIndex, string fieldName)
        {
            await grid.StartEditRowAsync(visibleIndex, fieldName);
            // Re-renders so the cell shows its editor right after the click.
            StateHasChanged();
        }

        private async Task ChangeEditRowDetay(int visibleIndex, string fieldName)
        {
            await grid2.StartEditRowAsync(visibleIndex, fieldName);
            StateHasChanged();
        }

        protected virtual void MakineSelected(UretimEmriRotaYonetimiModel model, List<MakineModel> makineList)
        {
            // An empty selection clears the row's machines.
            model.makineler = makineList.Select(l => new UretimEmriRotaYonetimiMakineModel()
            {
                makine_adi = l.adi,
                makine_id = l.id
            }).ToList();
            StateHasChanged();
        }

        /// <summary>
        /// A chosen recipe fills the order: its products and materials become the order's lines,
        /// its route the order's operations. With sor, lines already entered are only replaced
        /// after a Yes.
        /// </summary>
        protected virtual async Task OnSelectingRecete(SelectBoxSelectingEventArgs<ReceteModel> e, bool sor)
        {
            // Preview mode or a cleared picker (null model) changes nothing.
            if (PreviewMode || e.Model == null) { return; }
            // The question is asked only with sor set and rows already in either grid; any answer
            // but Yes sets e.Cancel and leaves the lines untouched.
            if (sor && (UretimMamulDataSource.Count > 0 || UretimDetayDataSource.Count > 0))
            {
                DialogResult? cevap = await MessageBox?.ShowQuestion(Localizer["recetesatirlarimevcutsatirlarinyerinegecsinmi"].Value, "Soru");
                if (cevap != DialogResult.Yes) { e.Cancel = true; return; }
            }

            // The full recipe is fetched by id; the picker's model supplies only the id.
            var result = Api.Send<ReceteModel>(EndPoints.ReceteGet, ("id", e.Model.id.ToString()));
            // Success here is HTTP 200 with a recipe body; DURUM is not checked.
            if (result.Status != System.Net.HttpStatusCode.OK || result.Response?.ICERIK == null)
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfensonradantekrardeneiniz"]);
                return;
            }
            ReceteModel recete = result.Response.ICERIK;
            // selectedRecete and recete_id change only after the fetch succeeded.
            selectedRecete = recete;
            ModelObject.recete_id = recete.id;

            // Each recipe product becomes a new order line, and a null list gives an empty grid.
            // Some names differ: miktar_orani maps to miktar_oran, ambar to ambar_id, and
            // doviz_kuru to doviz_kur.
            UretimMamulDataSource = (recete.recete_mamul ?? new()).Select(p => new UretimEmriMamulModel
            {
                sira_no = p.sira_no,
                tur = p.tur,
                stok_id = p.stok_id,
                stok_kod = p.stok_kod,
                stok_adi = p.stok_adi,
                stok_birim = p.stok_birim,
                stok_birim_carpani = p.stok_birim_carpani,
                stok_birim_miktari = p.stok_birim_miktari,
                stok_birim_fiyati = p.stok_birim_fiyati,
                miktar = p.miktar,
                miktar_oran = p.miktar_orani,
                maliyet_dagilim_orani = p.maliyet_dagilim_orani,
                ambar_id = p.ambar,
                islem_sirasi = p.islem_sirasi,
                eni = p.eni,
                boyu = p.boyu,
                yukseklik = p.yukseklik,
                miktar_metrekare = p.miktar_metrekare,
                miktar_metrekup = p.miktar_metrekup,
                doviz_id = p.doviz_id,
                doviz_adi = p.doviz_adi,
                doviz_kur = p.doviz_kuru,
                fiyat = p.fiyat,
                tutar = p.tutar
            }).ToList();

            // Materials map the same way, with birim_maliyet going into birim_fiyati and
            // fire_yuzde into fire_orani.
            UretimDetayDataSource = (recete.recete_detay ?? new()).Select(p => new UretimEmriDetayModel
            {
                sira_no = p.sira_no,
                tur = p.tur,
                stok_id = p.stok_id,
                stok_kod = p.stok_kod,
                stok_adi = p.stok_adi,
                stok_birim = p.stok_birim,
                stok_birim_miktari = p.stok_birim_miktari,
                stok_birim_fiyati = p.stok_birim_fiyati,
                miktar = p.miktar,
                birim_fiyati = p.birim_maliyet,
                ambar_id = p.ambar,
                doviz_adi = p.doviz_adi,
                doviz_kur = p.doviz_kur,
                fire_orani = p.fire_yuzde,
                fire_miktar = p.fire_miktar,
                operasyon_list = p.operasyon_list,
                aciklama = p.aciklama,
                tutar = p.tutar
            }).ToList();

            // The route is loaded only when the recipe names one; otherwise the current operations
            // stay.
            if (recete.rota_id != null)
                SetRotaYonetimList(recete.rota_id.Value);

            // CalcUretimMamul runs before CalcMamulMaliyet, and both grids reload afterwards to
            // show the replaced lists.
            CalcUretimMamul();
            CalcMamulMaliyet();
            grid?.Reload();
            grid2?.Reload();
            StateHasChanged();
        }

        protected virtual void PlanDurumuDegisti(short planDurumu)
        {
            ModelObject.plan_durumu = planDurumu;
        }

        /// <summary>
        /// A new operation goes to the end of the route, starting at the shift start of today,
        /// and opens for editing.
        /// </summary>
        protected virtual async Task OperasyonAdd(MouseEventArgs e)
        {
            if (PreviewMode) { return; }
            // MesaiBaslangicSaati is added as hours to today's midnight; a value of 8 gives 08:00
            // today. Start and end are equal and sure is 0 until edited.
            DateTime baslangic = DateTime.Today.AddHours(MesaiBaslangicSaati);
            RotaYonetimiDataSource.Add(new UretimEmriRotaYonetimiModel
            {
                rota_id = ModelObject.rota_id ?? 0,
                operasyon_sira = (RotaYonetimiDataSource.Max(p => p.operasyon_sira) ?? 0) + 1,
                baslangic_tarih = baslangic,
                bitis_tarih = baslangic,
                sure = 0
            });
            grid3?.Reload();
            if (grid3 != null)
                await grid3.StartEditRowAsync(RotaYonetimiDataSource.Count - 1);
        }

        protected virtual void OperasyonDelete(MouseEventArgs e)
        {
            if (PreviewMode) { return; }
            // Only the focused row is removed; with no focused operation nothing happens.
            if (grid3?.GetFocusedDataItem() is UretimEmriRotaYonetimiModel secili)
            {
                RotaYonetimiDataSource.Remove(secili);
                // Renumbering closes the gap: deleting the second of 1, 2, 3 leaves 1, 2.
                SiraNumaralariniYenile();
                grid3.Reload();
            }
        }

        protected virtual void OperasyonUp(MouseEventArgs e) => OperasyonTasi(-1);

        protected virtual void OperasyonDown(MouseEventArgs e) => OperasyonTasi(1);

        /// <summary>
        /// Swaps the focused operation with its neighbour and renumbers the route.
        /// </summary>
        private void OperasyonTasi(int yon)
        {
            if (PreviewMode) { return; }
            if (grid3?.GetFocusedDataItem() is not UretimEmriRotaYonetimiModel secili) { return; }
            // yon is -1 for up and +1 for down; moves past either end are ignored. Example: moving
            // index 0 up gives hedef -1 and returns.
            int index = RotaYonetimiDataSource.IndexOf(secili);
            int hedef = index + yon;
            if (index < 0 || hedef < 0 || hedef >= RotaYonetimiDataSource.Count) { return; }
            RotaYonetimiDataSource[index] = RotaYonetimiDataSource[hedef];
            RotaYonetimiDataSource[hedef] = secili;
            SiraNumaralariniYenile();
            grid3.Reload();
            // Focus follows the moved operation; the task is not awaited.
            _ = grid3.SetFocusedDataItemAsync(secili);
        }

        private void SiraNumaralariniYenile()
        {
            for (int i = 0; i < RotaYonetimiDataSource.Count; i++)
                RotaYonetimiDataSource[i].operasyon_sira = i + 1;
        }

        protected virtual Task OperasyonChangeDurum(DurumModel<int> durum)
        {
            // A null status leaves GenelOperasyonDurum as it was but still re-renders.
            if (durum != null)
                GenelOperasyonDurum = durum.Value;
            StateHasChanged();
            return Task.CompletedTask;
        }

        /// <summary>
        /// A footer total over the planned products: "sum" adds the field's values.
        /// </summary>
        protected virtual double GetSummaryJustAlter(GridDataColumnCellDisplayTemplateContext context, string summaryType, string fieldName)
        {
            // Values are converted to double. Any summaryType other than "sum" returns the last
            // value, or 0 when there are none. Example: 2.5 and 4 sum to 6.5.
            var degerler = PlanlamaDegerleri(fieldName).Select(p => Convert.ToDouble(p));
            return summaryType == "sum" ? degerler.Sum() : degerler.LastOrDefault();
        }

        /// <summary>
        /// The unit shown beside a footer total: the field's value when every planned product has
        /// the same one, else empty.
        /// </summary>
        protected virtual string GetSummaryJustAlter2(GridDataColumnCellDisplayTemplateContext context, string summaryType, string fieldName)
        {
            // Values are compared as strings after empty ones are dropped: "kg", "kg" gives "kg",
            // while "kg", "adet" gives an empty string.
            var degerler = PlanlamaDegerleri(fieldName).Select(p => p.ToString()).Where(p => !string.IsNullOrEmpty(p)).Distinct().ToList();
            return degerler.Count == 1 ? degerler[0] : "";
        }

        private IEnumerable<object> PlanlamaDegerleri(string fieldName)
        {
            // The field is looked up by name on the planned-product type. An unknown name yields
            // no values, so the total becomes 0 and the unit empty.
            var ozellik = typeof(UretimEmriPlanlamaMamulModel).GetProperty(fieldName);
            if (ozellik == null)
                return Enumerable.Empty<object>();
            // Nulls are skipped before summing or comparing.
            return UretimMamulPlanlamaDataSource.Select(p => ozellik.GetValue(p)).Where(p => p != null);
        }

        public void Dispose()
        {
            // Dispose is synchronous, so KilitDelete is started and its task discarded.
            _ = KilitDelete();
        }

        private sealed partial class MamulCellEditTemplate
        {
            /// <summary>
            /// Outer wraps the page, giving the nested editor access to it.
            /// </summary>
            private readonly Kapsayan Outer;
            private readonly GridDataColumnCellEditTemplateContext context;

            internal MamulCellEditTemplate(IsEmriKayit page, GridDataColumnCellEditTemplateContext context)
            {
                Outer = new Kapsayan(page);
                this.context = context;
            }

            /// <summary>
            /// A positional record whose only member is the page.
            /// </summary>
            private sealed record Kapsayan(IsEmriKayit Page);
        }
    }
}
