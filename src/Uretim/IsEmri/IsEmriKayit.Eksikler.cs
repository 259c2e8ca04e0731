using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Interface;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.Uretim.IsEmri
{
    /// <summary>
    /// The members of the work order entry that its pieces call but no piece declares: the grid
    /// references and templates the code-built page (IsEmriKayit.2.cs) names, the route operation
    /// buttons, the planning footers and the cleanup.
    /// </summary>
    public partial class IsEmriKayit
    {
        public Guid GUID { get; set; }

        protected virtual string TabText => Title;

        GridView UretimMamulGrid { get => grid; set => grid = value; }
        GridView UretimDetayGrid { get => grid2; set => grid2 = value; }
        GridView RotaYonetimiGrid { get => grid3; set => grid3 = value; }
        GridView UretimMamulPlanlamaGrid { get => grid4; set => grid4 = value; }
        GridView UretimDetayPlanlamaGrid { get => grid5; set => grid5 = value; }
        GridView ErpFisleriGrid { get => grid6; set => grid6 = value; }

        MessageBox messageBox { get => MessageBox; set => MessageBox = value; }
        ToastProvider toastProvider { get => Toast; set => Toast = value; }
        Client.Pages.SatisDagitim.Components.KayitBilgisi kayitBilgisi { get => KayitBilgisi; set => KayitBilgisi = value; }
        UrunAgaci urunAgaci { get => UrunAgaci; set => UrunAgaci = value; }

        RenderFragment YalinUretimGridColumns => UretimKolonlari;
        RenderFragment ParcaliUretimGridColumns => UretimKolonlari;
        RenderFragment ErpFisleriGridColumns => FisKolonlari;
        RenderFragment TedarikFisleriGridColumns => FisKolonlari;

        RenderFragment<GridDataColumnCellEditTemplateContext> UretimMamulGridCellEditTemplate =>
            context => new MamulCellEditTemplate(this, context).BuildMamulCellEditor;

        RenderFragment UretimMamulGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 513, context, ChangeEditRowMamul);

        RenderFragment UretimDetayGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 902, context, ChangeEditRowDetay);

        RenderFragment RotaYonetimiGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 2880, context, (index, fieldName) => grid3.StartEditRowAsync(index, fieldName));

        RenderFragment UretimMamulPlanlamaGridCellDisplayTemplate(GridDataColumnCellDisplayTemplateContext context) =>
            builder => HucreMetni(builder, 2159, context, null);

        /// <summary>
        /// The text of a grid cell, right-aligned where the column is; a click opens the row for
        /// editing at that column (display-only grids pass no handler).
        /// </summary>
        private void HucreMetni(RenderTreeBuilder builder, int sequence, GridDataColumnCellDisplayTemplateContext context, Func<int, string, Task> duzenle)
        {
            string fieldName = context.DataColumn.FieldName;
            string hizalama = (context.Grid as GridView)?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "d-block fs-6 h-100 ps-1 w-100");
            builder.AddAttribute(2, "tabindex", "-1");
            if (duzenle != null && !PreviewMode)
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => duzenle(context.VisibleIndex, fieldName)));
            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", $"align-items-center d-flex h-100 w-100 {hizalama}");
            builder.AddContent(6, context.DisplayText);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private async Task ChangeEditRowMamul(int visibleIndex, string fieldName)
        {
            await grid.StartEditRowAsync(visibleIndex, fieldName);
            StateHasChanged();
        }

        private async Task ChangeEditRowDetay(int visibleIndex, string fieldName)
        {
            await grid2.StartEditRowAsync(visibleIndex, fieldName);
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
            if (grid3?.GetFocusedDataItem() is UretimEmriRotaYonetimiModel secili)
            {
                RotaYonetimiDataSource.Remove(secili);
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
            int index = RotaYonetimiDataSource.IndexOf(secili);
            int hedef = index + yon;
            if (index < 0 || hedef < 0 || hedef >= RotaYonetimiDataSource.Count) { return; }
            RotaYonetimiDataSource[index] = RotaYonetimiDataSource[hedef];
            RotaYonetimiDataSource[hedef] = secili;
            SiraNumaralariniYenile();
            grid3.Reload();
            _ = grid3.SetFocusedDataItemAsync(secili);
        }

        private void SiraNumaralariniYenile()
        {
            for (int i = 0; i < RotaYonetimiDataSource.Count; i++)
                RotaYonetimiDataSource[i].operasyon_sira = i + 1;
        }

        protected virtual Task OperasyonChangeDurum(DurumModel<int> durum)
        {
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
            var degerler = PlanlamaDegerleri(fieldName).Select(p => Convert.ToDouble(p));
            return summaryType == "sum" ? degerler.Sum() : degerler.LastOrDefault();
        }

        /// <summary>
        /// The unit shown beside a footer total: the field's value when every planned product has
        /// the same one, else empty.
        /// </summary>
        protected virtual string GetSummaryJustAlter2(GridDataColumnCellDisplayTemplateContext context, string summaryType, string fieldName)
        {
            var degerler = PlanlamaDegerleri(fieldName).Select(p => p.ToString()).Where(p => !string.IsNullOrEmpty(p)).Distinct().ToList();
            return degerler.Count == 1 ? degerler[0] : "";
        }

        private IEnumerable<object> PlanlamaDegerleri(string fieldName)
        {
            var ozellik = typeof(UretimEmriPlanlamaMamulModel).GetProperty(fieldName);
            if (ozellik == null)
                return Enumerable.Empty<object>();
            return UretimMamulPlanlamaDataSource.Select(p => ozellik.GetValue(p)).Where(p => p != null);
        }

        public void Dispose()
        {
            _ = KilitDelete();
        }

        private sealed partial class MamulCellEditTemplate
        {
            private readonly Kapsayan Outer;
            private readonly GridDataColumnCellEditTemplateContext context;

            internal MamulCellEditTemplate(IsEmriKayit page, GridDataColumnCellEditTemplateContext context)
            {
                Outer = new Kapsayan(page);
                this.context = context;
            }

            private sealed record Kapsayan(IsEmriKayit Page);
        }
    }
}
