/*
 * Code-behind for a tabbed new-record page that holds one offer header (Teklif), its detail rows
 * (TeklifDetDataSource) and the related lookup models bound to the form. The warehouse check and
 * price-list handler change the header and rows in place and show errors through Toast. When the
 * user asks for it, a price-list change re-prices every row through Api.Send and recalculates each
 * one with KalemHesapla. Both grid handlers commit any open TeklifGrid edit first, so the row
 * being typed in is already in TeklifDetDataSource before the rows are read or moved.
 */
using System.Text.Json;
using Client.Components.Attributes;
using Client.Components.Interface;
using Client.Components.Models;
using ClosedXML.Excel;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components.Forms;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Diger;
using QUAVINEXModels.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DevExpress.Blazor.Internal;
using Microsoft.AspNetCore.Components;
using DevExpress.Data.Filtering;
namespace Client.Pages.SatisDagitim.Teklifler
{
    public partial class VerilenTeklifYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Değişkenler

        /// <summary>
        /// Each tab key is produced by Extensions.GenerateGuid when the component instance is
        /// created, so the six tabs of one page instance use separate keys.
        /// </summary>
        protected string TabGuid_Teklif = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Detay = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Cari = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Firma = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_BelgeBag = Utilities.Extensions.GenerateGuid();
        protected string TabGuid_Sevkiyat = Utilities.Extensions.GenerateGuid();

        protected Dictionary<int, string> BagliBelgeler_BelgeListesi { get; set; } =
            new Dictionary<int, string>();

        protected int? BagliBelgeler_SeciliBelge { get; set; } = 11;


        protected string BelgeKapatMesaj { get; set; } = "";

        protected List<ReceteDetModel> RevizyonDataSource = new List<ReceteDetModel>();

        private string TextValue = "";
        private DateTime DateTimeValue = DateTime.Now;

        protected TeklifBilgiMasterModel Teklif = new TeklifBilgiMasterModel();
        protected List<VerilenTeklifDetayResultModel> TeklifDetDataSource = new List<VerilenTeklifDetayResultModel>();
        protected List<VerilenTeklifDetayResultModel> TeklifSilinenler = new List<VerilenTeklifDetayResultModel>();
        /*Select Boxlara dışarıdan SelectPopup Funcționlarını ekler*/
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
        protected CariModel TeklifCari = new CariModel();
        protected AmbarModel TeklifAmbar = new AmbarModel();
        protected SubeModel TeklifSube = new SubeModel();
        protected MaxIdModel MaxId = new MaxIdModel();
        protected DovizResultModel Doviz = new DovizResultModel();
        protected List<DovizResultModel> DovizList = new List<DovizResultModel>();
        protected PersonelModel Personel = new PersonelModel();
        protected FaturaTurModel FaturaTur = new FaturaTurModel();
        protected CariAdresModel CariAdres = new CariAdresModel();
        protected FListemModel TeklifFiyatListesi = new FListemModel();
        protected List<TevkifatModel> TevkifatList = new List<TevkifatModel>();
        protected TevkifatModel Tevkifat = new TevkifatModel();
        protected int BRF_BASAMAK = 2;
        protected int BASAMAK = 2;
        protected int KBS = 2;

        protected List<ZorunluAlanlarModel> ZorunluAlanlarData { get; set; } = new List<ZorunluAlanlarModel>();
        protected int GenelIskontoTur { get; set; } = 1;
        protected List<int> InvalidTabs { get; set; } = new List<int>();

        #endregion
        /* ITabLayoutPage Üyeleri Start */
        public string Title { get; set; } = "Verilen Teklifler Yeni Kayıt";
        public string Id { get; set; } = "satisdagitim_teklifler_verilentekliflerpage";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.SaveCancel;
        List<GridColumnConfig> FaturaGridColumns { get; set; } = new List<GridColumnConfig>();

        /* ITabLayoutPage Üyeleri End */

        private void AmbarCikisKontrol(AmbarModel ambar)
        {
            // A null argument also passes this test, because ambar?.id is then null and null != 0
            // is true. The inner check then fails, so the warehouse is reset to a new AmbarModel.
            // An argument whose id is 0 changes nothing.
            if (ambar?.id != 0)
            {
                // A warehouse whose cikis is 0 is rejected: an error toast is shown and both the
                // header's a_ambar_id and TeklifAmbar are cleared, so no earlier choice is kept.
                if (ambar != null && ambar.cikis == 0)
                {
                    Toast?.ShowError(Localizer["secildendepodancikisyapilamaz"]);
                    Teklif.a_ambar_id = null;
                    TeklifAmbar = new AmbarModel();
                    return;
                }

                TeklifAmbar = ambar ?? new AmbarModel();
                Teklif.a_ambar_id = TeklifAmbar.id;
            }
        }

        /// <summary>
        /// The chosen list is stored at once. Rows are re-priced only when rows exist and the user
        /// answers Yes; answering No keeps the current row prices.
        /// </summary>
        async Task FiyatListesiChanged(SelectBoxSelectingEventArgs<FListemModel> flistem)
        {
            TeklifFiyatListesi = flistem.Model ?? new FListemModel();
            if (TeklifDetDataSource.Count > 0)
            {
                var selectedOption = await MessageBox?.ShowQuestion(
                    "Satırlara seçilen fiyat bilgisi uygulansın mı?", "Soru");
                if (selectedOption == DialogResult.Yes)
                {
                    // Committing the open edit first puts the edited row's values into
                    // TeklifDetDataSource before the loop reads them, so that row is priced with
                    // its latest stock.
                    if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing())
                    {
                        await TeklifGrid?.SaveChangesAsync();
                    }

                    foreach (var teklifdet in TeklifDetDataSource)
                    {
                        // The call is synchronous and is made once per row. The row's stock id and
                        // code are combined with the header's type, list, branch and date, plus
                        // the current customer. The date is sent as dd.MM.yyyy, or null when
                        // a_tarih is empty.
                        var result = Api.Send<FaturaKalemFiyatGetirModel>(EndPoints.GetBelgeKalemFiyat,
                            ("sid", teklifdet.sid.ToString()),
                            ("skod", teklifdet.skod.ToString()), ("alSat", "SAT"), ("tur", Teklif.a_tur.ToString()),
                            ("flistId", Teklif.a_fl_id.ToString()), ("cariId", TeklifCari.id.ToString()),
                            ("cariKod", TeklifCari.kod), ("subeId", Teklif.a_sube_id.ToString()),
                            ("islTarih", Teklif.a_tarih?.ToString("dd.MM.yyyy")));

                        // The first missing response ends the whole handler. Rows handled before
                        // it keep their new prices, later rows stay unchanged, and StateHasChanged
                        // is not called.
                        if (result.Response == null || result.Response.ICERIK == null)
                        {
                            Toast?.ShowError(Localizer["stokkalemfiyatbilgisigetirilirkenbirhataolustu"]);
                            return;
                        }

                        // The returned price and the six discounts RET_Isk1 to RET_Isk6 fill
                        // sbrmfiy and sisko to sisko5 in order. KalemHesapla is then called on the
                        // row with these values.
                        teklifdet.sbrmfiy = result.Response.ICERIK.RET_Fiyat;
                        teklifdet.sisko = result.Response.ICERIK.RET_Isk1;
                        teklifdet.sisko1 = result.Response.ICERIK.RET_Isk2;
                        teklifdet.sisko2 = result.Response.ICERIK.RET_Isk3;
                        teklifdet.sisko3 = result.Response.ICERIK.RET_Isk4;
                        teklifdet.sisko4 = result.Response.ICERIK.RET_Isk5;
                        teklifdet.sisko5 = result.Response.ICERIK.RET_Isk6;
                        KalemHesapla(teklifdet);
                    }

                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// BeginUpdate here and EndUpdate in the finally block always come as a pair, even when an
        /// awaited step throws.
        /// </summary>
        async Task TeklifGridInsertClicked()
        {
            TeklifGrid?.BeginUpdate();
            try
            {
                // This is 0 when no row is being edited or the edited model is null.
                var currentSira = ((VerilenTeklifDetayResultModel)TeklifGrid?.GetEditContext().Model)?.sira ?? 0;
                if (TeklifGrid.IsEditingNewRow() || TeklifGrid.IsEditing())
                {
                    await TeklifGrid?.SaveChangesAsync();
                }

                StateHasChanged();

                // This handles pressing Insert on the last row. Example: the edited row has sira 3
                // and the highest sira is 3, so a row with sira 4 is opened for editing if one
                // exists; otherwise a synthetic Insert key goes to Grid_KeyUp.
                if (currentSira == TeklifDetDataSource.Max(l => l.sira))
                {
                    var any = TeklifDetDataSource.Where(l => l.sira == currentSira + 1);
                    if (any.Any())
                    {
                        TeklifGrid?.StartEditDataItemAsync(any.First());
                    }
                    else
                    {
                        await Grid_KeyUp(new KeyboardEventArgs() { Key = "Insert" }, TeklifDetDataSource, TeklifGrid, "sid", typeof(int?));
                    }
                }
                else
                {
                    // When the edited row is not the last one, the synthetic Insert key is sent
                    // directly. Grid_KeyUp receives the data source, the grid, the "sid" column
                    // name and its int? type.
                    await Grid_KeyUp(new KeyboardEventArgs() { Key = "Insert" }, TeklifDetDataSource, TeklifGrid, "sid", typeof(int?));
                }
            }
            finally
            {
                TeklifGrid?.EndUpdate();
            }
        }
    }
}
