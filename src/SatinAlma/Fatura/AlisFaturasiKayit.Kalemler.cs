/*
 * Keeps the purchase invoice's line amounts and header totals in step with the grid and the header
 * pickers. Every change to a line ends in KalemHesapla: quantity, price or rates, a picked price
 * or currency, merged lines or linked lines. KalemHesapla recomputes the line and then calls
 * ToplamHesapla, so the header totals include the line even while it is still in edit.
 * ToplamHesapla sums the lines that have a stock (sid > 0) and adds the VAT rounding difference
 * from KDV_Yuvarlama_Farki. FaturaDetDataSource holds the lines and AFat the header; BelgeKilit
 * stops the context menu and the Insert key from changing anything.
 */
using System.Net;
using System.Reflection;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Pages.Stok;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using static Client.Utilities.GridHelper;

namespace Client.Pages.SatinAlma.Fatura
{
    /// <summary>
    /// The purchase invoice's line and total calculations, the grid's columns, keys and events,
    /// the header pickers' handlers and the pickers' lists, as on the sales waybill and the
    /// purchase order.
    /// </summary>
    public partial class AlisFaturasiKayit
    {
        /// <summary>
        /// Visible decides whether the price update item is added to a line's context menu; Enabled
        /// is passed along with that item.
        /// </summary>
        protected (bool Visible, bool Enabled) FiyatGunceleButton;

        /// <summary>
        /// The supplier and warehouse the invoice starts with (its own, or the user's warehouse for a
        /// new one), as the checks before the save read them (AFatCari.kod, AFatAmbar.kod): loaded
        /// as the copy screen loads them.
        /// </summary>
        protected virtual void CariVeAmbarYukle()
        {
            // A null or zero id leaves AFatCari as it was, and so does a reply without a positive
            // id.
            if ((AFat.a_cari_id ?? 0) != 0)
            {
                var cari = Api.Send<CariModel>(EndPoints.CariGet, new { id = AFat.a_cari_id });
                if (cari.Status == HttpStatusCode.OK && cari.Response?.ICERIK?.id > 0)
                    AFatCari = cari.Response.ICERIK;
            }
            if ((AFat.a_ambar_id ?? 0) != 0)
            {
                var ambar = Api.Send<AmbarModel>(EndPoints.AmbarGet, new { id = AFat.a_ambar_id });
                if (ambar.Status == HttpStatusCode.OK && ambar.Response?.ICERIK?.id > 0)
                    AFatAmbar = ambar.Response.ICERIK;
            }
        }

        protected void CariAraGridDatasourceLoad() => _cariDataSource = modernSelectBoxGridDataSources.Cari();
        protected void AmbarGridDatasourceLoad() => _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
        protected void PersonelGridDatasourceLoad() => _personelDataSource = modernSelectBoxGridDataSources.Personel();

        protected void InitializeColumnConfigs()
        {
            var columns = new GridColumnsBuilder();
            var order = 0;

            // order++ numbers the columns 0 to 10 in the order they are added.
            columns.AddReadOnlyColumn(Localizer["sira"], nameof(AlisFaturasiDetayModel.sira), order++).MinWidth(60).Width("60px").Format("D");

            // The code column and the name column both pick a stock and store its id in sid.
            // Either way, StokSecildiEvent gets the line's quantity, or 1 when that is zero or
            // negative.
            columns
                .AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokkodu"], nameof(AlisFaturasiDetayModel.skod), order++)
                .MinWidth(120)
                .OnSelected((objRow, objModel) =>
                {
                    if (objRow is AlisFaturasiDetayModel satir && objModel is StokModel stok)
                        StokSecildiEvent(stok, satir, satir.sbrmmik <= 0 ? 1 : satir.sbrmmik);
                })
                .ModernPageSelectBoxTextField<StokModel>(val => val.kod)
                .ValueField(nameof(AlisFaturasiDetayModel.sid))
                .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());

            columns
                .AddPageSelectBoxColumn<StokModel, StokAra>(Localizer["stokadi"], nameof(AlisFaturasiDetayModel.sadi), order++)
                .MinWidth(160)
                .OnSelected((objRow, objModel) =>
                {
                    if (objRow is AlisFaturasiDetayModel satir && objModel is StokModel stok)
                        StokSecildiEvent(stok, satir, satir.sbrmmik <= 0 ? 1 : satir.sbrmmik);
                })
                .ModernPageSelectBoxTextField<StokModel>(val => val.adi)
                .ValueField(nameof(AlisFaturasiDetayModel.sid))
                .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());

            // Edits to quantity, unit price, VAT and discount each rerun KalemHesapla on the line.
            // VAT and discount are capped at 100.
            columns
                .AddDoubleColumn(Localizer["imiktar"], nameof(AlisFaturasiDetayModel.sbrmmik), order++)
                .MinWidth(100).NumberFormat(2)
                .OnChange(objRow =>
                {
                    if (objRow is AlisFaturasiDetayModel satir)
                        KalemHesapla(satir);
                });

            columns.AddReadOnlyColumn(Localizer["ibirim"], nameof(AlisFaturasiDetayModel.sabirim), order++).MinWidth(80);

            columns
                .AddDoubleColumn(Localizer["ibirimfiyat"], nameof(AlisFaturasiDetayModel.sbrmfiy), order++)
                .MinWidth(120).NumberFormat(BASAMAK)
                .OnChange(objRow =>
                {
                    if (objRow is AlisFaturasiDetayModel satir)
                        KalemHesapla(satir);
                });

            columns
                .AddDoubleColumn(Localizer["kdv"], nameof(AlisFaturasiDetayModel.skdvo), order++)
                .MinWidth(80)
                .OnChange(objRow =>
                {
                    if (objRow is AlisFaturasiDetayModel satir)
                        KalemHesapla(satir);
                })
                .MaxValue(100);

            columns
                .AddDoubleColumn(Localizer["isk"], nameof(AlisFaturasiDetayModel.sisko), order++)
                .MinWidth(80)
                .OnChange(objRow =>
                {
                    if (objRow is AlisFaturasiDetayModel satir)
                        KalemHesapla(satir);
                })
                .MaxValue(100);

            // Amount and total are never typed in; KalemHesapla writes them.
            columns.AddDoubleColumn(Localizer["tutar"], nameof(AlisFaturasiDetayModel.stutar), order++).DisplayOnly().AlignRight().MinWidth(120);
            columns.AddDoubleColumn(Localizer["toplam"], nameof(AlisFaturasiDetayModel.tut_top), order++).DisplayOnly().AlignRight().MinWidth(120);
            columns.AddTextColumn(Localizer["satiraciklamasi"], nameof(AlisFaturasiDetayModel.sack), order++).MinWidth(160);

            FaturaGridColumns = columns.Build();
        }

        /// <summary>
        /// A required-field row names an invoice property; it is checked on the invoice account tab
        /// (4) when it is one of the a_f* account fields, otherwise on the details tab (2). Names
        /// that are no property of the invoice give null and their rows are skipped.
        /// </summary>
        private (string ModelProp, int Tab)? ZorunluAlanlar_R1InputToModelProp(string obje)
        {
            if (string.IsNullOrWhiteSpace(obje) || typeof(FaturaBilgiMasterModel).GetProperty(obje) == null)
                return null;
            // a_fattur and a_fl_id start with a_f but are still checked on tab 2.
            return (obje, obje.StartsWith("a_f") && obje != "a_fattur" && obje != "a_fl_id" ? 4 : 2);
        }

        protected virtual List<GruplarModel> SelectBox_GetOzelKodList(int gruptur)
        {
            var sonuc = Api.Send<List<GruplarModel>>(EndPoints.OzelKodGetList, ("gruptur", gruptur.ToString()));
            // Any failure yields an empty list rather than null.
            return sonuc.Response?.ICERIK ?? new List<GruplarModel>();
        }

        protected virtual void FiyatListesiChanged(SelectBoxSelectingEventArgs<FListemModel> flistem)
        {
            // Clearing the picker leaves an empty FListemModel, never null.
            AFatFiyatListesi = flistem?.Model ?? new FListemModel();
        }

        /// <summary>
        /// A project picked on the header is written to every line when the user agrees.
        /// </summary>
        protected virtual async Task MasterProjeChanged(SelectBoxSelectingEventArgs<ProjeModel> e)
        {
            // Clearing the project changes no line.
            if (e.Model == null)
                return;
            // The project id is written to every line, blank ones included.
            if (await MessageBox.ShowQuestion(Localizer["satirlarinprojebilgisiguncellensinmi"], "Soru") == DialogResult.Yes)
                foreach (var satir in FaturaDetDataSource)
                    satir.proje = e.Model.id;
        }

        /// <summary>
        /// A purchase takes the list's unit buying price into the line in edit.
        /// </summary>
        protected virtual void FiyatListesiPopup_Selected(StokFiyatListeKayitlariDetayModel fiyat)
        {
            // Only the line in edit changes; a null BrAlFiyat sets its price to 0.
            if (fiyat != null && FaturaGrid?.GetEditContext()?.Model is AlisFaturasiDetayModel satir)
            {
                satir.sbrmfiy = fiyat.BrAlFiyat ?? 0;
                KalemHesapla(satir);
            }
        }

        protected virtual void DovizBilgisiPopup_Selected((DovizResultModel doviz, double kur, double tutar, double dovizliTutar) secim)
        {
            if (FaturaGrid?.GetEditContext()?.Model is AlisFaturasiDetayModel satir)
            {
                // With no currency picked, the type becomes 0 and the name null. The rate goes to
                // sdovkur and the amount becomes the unit price, which KalemHesapla then divides
                // by that rate for the currency amounts.
                satir.sdovtur = secim.doviz?.did ?? 0;
                satir.sdovadi = secim.doviz?.adi;
                satir.sdovkur = secim.kur;
                satir.sbrmfiy = secim.tutar;
                KalemHesapla(satir);
            }
        }

        /// <summary>
        /// The lines of the waybills chosen in the link popup are added to the invoice, which names
        /// their numbers as its waybills (a_irsaliye).
        /// </summary>
        protected virtual void FaturaIrsaliyeBagla_Submit(List<FaturaIrsaliyeModel> irsaliyeler)
        {
            foreach (var irsaliye in irsaliyeler)
            {
                var sonuc = Api.Send<List<AlisFaturasiDetayModel>>(EndPoints.GetFaturaIrsaliyeBaglaDetay, ("id", irsaliye.evrak_id.ToString()), ("tur", irsaliye.evrak_tur.ToString()));
                // A waybill whose lines fail to load is skipped, and its number is not added.
                if (sonuc.Status != HttpStatusCode.OK || sonuc.Response?.ICERIK == null)
                    continue;
                // Numbers are joined with commas: empty, then "A1" gives "A1", then "B2" gives
                // "A1,B2".
                AFat.a_irsaliye = string.IsNullOrEmpty(AFat.a_irsaliye) ? irsaliye.belge_no : AFat.a_irsaliye + "," + irsaliye.belge_no;
                foreach (var satir in sonuc.Response.ICERIK)
                {
                    // a_id is reset so the copied lines count as new invoice lines, not as saved
                    // ones.
                    satir.a_id = 0;
                    FaturaDetDataSource.Add(satir);
                    KalemHesapla(satir);
                }
            }
            // Renumbering and totals run once, after all the waybills.
            FaturaSiraDuzelt();
            ToplamHesapla();
            FaturaGrid?.Reload();
        }

        protected virtual void YuvarlamaChanged()
        {
            // Only the totals are recomputed; the lines stay as they are.
            ToplamHesapla();
        }

        /// <summary>
        /// Lines that already have a withholding rate get the one picked on the header.
        /// </summary>
        protected virtual async Task MasterTevkifatSelected()
        {
            // The header takes the picked withholding id, or 0 when none is picked, before the
            // question. A No keeps that id but changes no line.
            AFat.a_tevkifat_id1 = Tevkifat?.id ?? 0;
            var cevap = await MessageBox?.ShowQuestion("uygunfişsatırlarınatevkifattanımlanıyordevametmekistiyormusunuz", "Soru")!;
            if (cevap == DialogResult.Yes)
            {
                // The line in edit is saved first, so the loop also updates it.
                if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
                    await FaturaGrid.SaveChangesAsync();
                foreach (var satir in FaturaDetDataSource)
                {
                    if (satir.a_kdvtevora > 0)
                    {
                        // pay times ten, converted to an int, becomes the line's rate. With 18 of
                        // VAT on a line and a rate of 50, KalemHesapla withholds 9 and lowers the
                        // line total by 9.
                        satir.a_kdvtevora = Convert.ToInt32(Tevkifat.pay * 10 ?? 0);
                        KalemHesapla(satir);
                    }
                }
                ToplamHesapla();
            }
        }

        protected virtual async Task CariBilgisiDoldur()
        {
            // Without a picked supplier that has an id, nothing is copied.
            if (AFatCari == null || !AFatCari.id.HasValue)
                return;
            // Each field is copied trimmed; a null field on the supplier clears the matching
            // invoice field.
            AFat.a_fcari = AFatCari.adi?.Trim();
            AFat.a_fadres1 = AFatCari.fadres1?.Trim();
            AFat.a_fadres2 = AFatCari.fadres2?.Trim();
            AFat.a_fvno = AFatCari.vn?.Trim();
            AFat.a_fvda = AFatCari.vd?.Trim();
            AFat.a_femail = AFatCari.femail?.Trim();
            AFat.a_ftel = AFatCari.ftel?.Trim();
            AFat.a_fsehir = AFatCari.fsehir?.Trim();
            AFat.a_filce = AFatCari.filce?.Trim();
            AFat.a_ilgili = AFatCari.ilgili?.Trim();
            AFat.a_fpkod = AFatCari.fpkod?.Trim();
            await InvokeAsync(StateHasChanged);
        }

        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            // A new line goes to FaturaSiraDuzelt as soon as its edit begins; ToplamHesapla
            // matches an edited line to the stored ones by sira.
            if (e.IsNew && e.EditModel is AlisFaturasiDetayModel satir)
                FaturaSiraDuzelt(satir);
        }

        protected virtual void OnGridEditModelSaving(GridEditModelSavingEventArgs e)
        {
            // The line is recomputed before the grid stores it.
            if (e.EditModel is AlisFaturasiDetayModel satir)
                KalemHesapla(satir);
        }

        protected virtual void OnGridSelectedDataItemsChanged(IReadOnlyList<object> secilenler)
        {
            InvokeAsync(StateHasChanged);
        }

        protected virtual async Task OnGridContextMenu(RowContextMenuArgs e)
        {
            // A locked document gets no custom menu items.
            if (BelgeKilit)
                return;
            AddCustomItem(e, Localizer["arayasatirekle"], async () => await Grid_ContextMenu_ArayaSatirEkle(e.VisibleIndex), "fas fa-plus");
            IContextMenuItem degeriYay = AddCustomItem(e, Localizer["degeriyay"], "fas fa-list-check");
            // Grid_ContextMenu_DegeriYay gets a key for the field: miktar, brmfiy, kdv, isk or
            // ack.
            AddCustomItem(degeriYay, Localizer["miktar"], async () => await Grid_ContextMenu_DegeriYay("miktar", e.VisibleIndex));
            AddCustomItem(degeriYay, Localizer["brimfiyat"], async () => await Grid_ContextMenu_DegeriYay("brmfiy", e.VisibleIndex));
            AddCustomItem(degeriYay, Localizer["kdv"], async () => await Grid_ContextMenu_DegeriYay("kdv", e.VisibleIndex));
            AddCustomItem(degeriYay, Localizer["iskonto"], async () => await Grid_ContextMenu_DegeriYay("isk", e.VisibleIndex));
            AddCustomItem(degeriYay, Localizer["satiraciklamasi"], async () => await Grid_ContextMenu_DegeriYay("ack", e.VisibleIndex));
            AddCustomItem(e, Localizer["tumsatirlarisec"], async () => await Grid_ContextMenu_TumSatirlariSec(), "fas fa-check-double", beginGroup: true);
            AddCustomItem(e, Localizer["tumsatirlaribirak"], async () => await Grid_ContextMenu_TumSatirlariBirak(), "fas fa-xmark");
            AddCustomItem(e, Localizer["secilenlerisil"], () => Grid_ContextMenu_SecilenleriSil(), "fas fa-trash");
            AddCustomItem(e, Localizer["sil"], () => DeleteFatDet(e.VisibleIndex), "fas fa-x");
            // A saved invoice held by this user (FiyatGunceleButton, set when it opens) updates the
            // line's stock prices from its purchase price.
            if (FiyatGunceleButton.Visible && FaturaGrid?.GetDataItem(e.VisibleIndex) is AlisFaturasiDetayModel fiyatSatiri && fiyatSatiri.sid != null)
                AddCustomItem(e, Localizer["fiyatguncelle"], async () => await FiyatGuncelle.Init(fiyatSatiri.sid.Value, fiyatSatiri.sbrmfiy, fiyatSatiri.a_brmnetfiy), "fas fa-tags", FiyatGunceleButton.Enabled, true);
            await Task.CompletedTask;
        }

        protected virtual void Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            // A new row is added to IrsaliyeDataSource unless that same object is already in it.
            if (e.IsNew && e.EditModel is ReceteDetModel satir && !IrsaliyeDataSource.Contains(satir))
                IrsaliyeDataSource.Add(satir);
        }

        /// <summary>
        /// Insert saves the line in edit and starts a new one; blank lines, whose id is null or 0,
        /// are dropped first.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid, string idPropertyName, Type type)
        {
            // Only the Insert key acts, and never on a locked document or a missing grid.
            if (grid == null || BelgeKilit || e.Key != "Insert")
                return;
            // The row in edit is saved first. Then rows whose id property is null or the boxed int
            // 0 are removed, so a just-saved row without an id is dropped too.
            if (grid.IsEditing() || grid.IsEditingNewRow())
                await grid.SaveChangesAsync();
            // A name that is not a public instance property skips the cleanup, but a new row still
            // starts.
            var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public);
            if (idProperty != null)
                dataSource.RemoveAll(p => idProperty.GetValue(p) == null || idProperty.GetValue(p)?.Equals(0) == true);
            await grid.StartEditNewRowAsync();
        }

        protected virtual async Task GridKeyboard_NewRow()
        {
            if (FaturaGrid == null || BelgeKilit)
                return;
            if (FaturaGrid.IsEditing() || FaturaGrid.IsEditingNewRow())
                await FaturaGrid.SaveChangesAsync();
            // The same steps for the invoice grid: lines without a stock (sid null or 0) are
            // removed before a new line starts.
            FaturaDetDataSource.RemoveAll(p => p.sid == null || p.sid == 0);
            await FaturaGrid.StartEditNewRowAsync();
        }

        /// <summary>
        /// Ctrl+B: lines of the same stock, unit and unit price become one line with their
        /// quantities added.
        /// </summary>
        protected virtual void SatirBirlestir()
        {
            // Lines without a stock are never merged, and only groups of two or more lines are
            // touched.
            var gruplar = FaturaDetDataSource.Where(p => p.sid > 0)
                .GroupBy(p => (p.sid, p.sabirim, p.sbrmfiy))
                .Where(g => g.Count() > 1).ToList();
            foreach (var grup in gruplar)
            {
                // Example: three lines of one stock, unit and price, with quantities 1, 2 and 3,
                // become the first line with 6.
                var ilk = grup.First();
                foreach (var satir in grup.Skip(1).ToList())
                {
                    ilk.sbrmmik += satir.sbrmmik;
                    FaturaDetDataSource.Remove(satir);
                    // Merged lines that were already saved (a_id > 0) are kept in AFatSilinenler;
                    // unsaved ones are simply dropped.
                    if (satir.a_id > 0)
                        AFatSilinenler.Add(satir);
                }
                KalemHesapla(ilk);
            }
            // Renumbering and totals follow once every group is merged.
            FaturaSiraDuzelt();
            ToplamHesapla();
            FaturaGrid?.Reload();
        }

        protected virtual void KalemHesapla(AlisFaturasiDetayModel row)
        {
            // Lines without a stock are left untouched.
            if (row.sid > 0)
            {
                double iskonto = 0, iskOran, stuta, gsisko, gsiskt, ota, otvt = 0, tout, ktutartop, tevOran, a_kdvtevkalan, a_stpj, a_stpjtut, mktut, ktuttop, brmfix;
                // A zero rate or unit factor becomes 1, so the divisions below never divide by
                // zero.
                if (row.sdovkur == 0)
                    row.sdovkur = 1;
                if (row.sbrmcarp == 0)
                    row.sbrmcarp = 1;
                // Quantity and price are turned into the base unit: 2 boxes of 12 at 60 give smik
                // 24 and sfiyat 5. sbrmfiy is rounded only after sfiyat has been taken from it.
                row.smik = row.sbrmmik * row.sbrmcarp;
                row.sfiyat = row.sbrmfiy / row.sbrmcarp;
                row.sbrmfiy = Extensions.Kurus(row.sbrmfiy, BASAMAK);
                iskOran = row.sisko;
                ota = row.otvy;
                gsisko = row.a_indirim;
                gsiskt = row.a_gsisko;
                a_stpj = row.a_stpj;
                a_kdvtevkalan = row.a_kdvtevora;

                // ktutartop keeps the gross as computed, for the VAT base, while stuta is passed
                // through Extensions.Kurus with KBS.
                stuta = row.smik * row.sfiyat;
                ktutartop = stuta;
                stuta = Extensions.Kurus(stuta, KBS);
                // A nonzero a_indirim is a discount amount; it becomes the line's percentage.
                if (gsisko != 0 && stuta != 0)
                {
                    // Example: an a_indirim of 5 on a gross of 200 gives sisko 2.5. a_indirim is
                    // then cleared, so a later recalculation keeps the percentage instead of
                    // converting again.
                    iskOran = gsisko / (stuta / 100);
                    row.a_indirim = 0;
                    row.sisko = iskOran;
                }

                // Discounts chain: on a gross of 100, sisko 10 takes 10, and sisko1 10 takes 10%
                // of the remaining 90. So iskonto is 19 and tout 81.
                iskonto = Extensions.Kurus(stuta / 100 * iskOran, KBS);
                tout = stuta - iskonto;
                foreach (var ek in new[] { row.sisko1, row.sisko2, row.sisko3, row.sisko4, row.sisko5 })
                {
                    iskonto += tout / 100 * ek;
                    iskonto = Extensions.Kurus(iskonto, KBS);
                    tout = stuta - iskonto;
                }

                // The general discount rate in a_gsisko applies to what is left after the line
                // discounts; its amount is stored in a_gsiskt.
                gsiskt = gsiskt != 0 ? Extensions.Kurus(tout / 100 * gsiskt, 2) : 0;
                row.a_gsiskt = gsiskt;
                // Unless a_otvturu is "Fiyat", otvt is otvy percent of the discounted amount; with
                // "Fiyat" it stays 0 here.
                if (row.a_otvturu != "Fiyat")
                    otvt = Extensions.Kurus((stuta - (iskonto + gsiskt)) / 100 * ota, KBS);

                // a_stpj is a percentage of the discounted amount.
                a_stpjtut = Extensions.Kurus((stuta - (iskonto + gsiskt)) * (a_stpj / 100), KBS);
                row.a_stpjtut = a_stpjtut;

                stuta += otvt;
                ktutartop += otvt;
                // Worked line: 2 at 50 with sisko 10 and skdvo 20 gives stutar 100, iskonto 10,
                // VAT 18 and tut_top 108. With no withholding, netbrmfiyat is 45 and a_brmnetfiy
                // 54.
                ktuttop = Extensions.Kurus((ktutartop - (iskonto + gsiskt)) / 100 * row.skdvo, KBS);
                mktut = stuta + ktuttop - (iskonto + gsiskt);
                // a_kdvtevora is the percentage of the VAT that is withheld, and it is taken off
                // the line total.
                tevOran = ktuttop / 100 * a_kdvtevkalan;
                mktut -= tevOran;

                row.stutar = stuta;
                row.tut_kdv = ktuttop;
                row.tut_isk = iskonto + gsiskt;
                row.tut_top = mktut;
                row.otvt = otvt;
                row.sdovtut = Extensions.Kurus(mktut / row.sdovkur, KBS);
                // The unit price in currency is 0 for a line with no quantity.
                row.sdovtutharic = row.smik > 0 ? Extensions.Kurus(row.sbrmfiy / row.sdovkur, BRF_BASAMAK) : 0;
                row.sbrmfykdv = row.sbrmfiy * (1 + row.skdvo / 100);
                row.a_kdvtevtut = tevOran;
                // sataratop and netbrmfiyat leave out VAT, while a_brmnetfiy includes it. Both
                // per-unit prices are 0 when the quantity is 0.
                brmfix = mktut - ktuttop;
                row.sataratop = brmfix;
                row.netbrmfiyat = row.sbrmmik == 0 ? 0 : brmfix / row.sbrmmik;
                row.a_brmnetfiy = row.sbrmmik == 0 ? 0 : mktut / row.sbrmmik;
                row.dovtutharic_top = (mktut - ktuttop) / row.sdovkur;
                StateHasChanged();
                // Passing the row lets the totals use it while it is still in edit.
                ToplamHesapla(row);
            }
        }

        protected virtual void ToplamHesapla(AlisFaturasiDetayModel currentRow = null)
        {
            double kdvtoplam = 0, iskontotop = 0, toplam = 0, otvtop = 0, gisktoplam = 0, kdvtevtoplam = 0, stopajtoplam = 0, oivtop = 0;
            var forHesap = FaturaDetDataSource.ToList();
            // While a row is being edited, the edited copy stands for the stored row of the same
            // sira, so the totals show values not yet saved.
            if (currentRow != null && FaturaGrid != null && (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing()))
            {
                forHesap.RemoveAll(l => l.sira == currentRow.sira);
                forHesap.Add(currentRow);
            }
            foreach (var row in forHesap.Where(p => p.sid > 0))
            {
                kdvtoplam += row.tut_kdv;
                iskontotop += row.tut_isk;
                toplam += row.tut_top;
                otvtop += row.otvt;
                oivtop += row.oivt;
                gisktoplam += row.a_gsiskt;
                kdvtevtoplam += row.a_kdvtevtut;
                stopajtoplam += row.a_stpjtut;
            }

            // With the parameter at "0", the rounding difference is recomputed each time;
            // otherwise the stored a_kdvyuv is kept. Either way it is added to both the VAT and
            // the total.
            if (parametreler.GetKdvYuvarlamaFarki() == "0")
                AFat.a_kdvyuv = KDV_Yuvarlama_Farki();
            kdvtoplam += AFat.a_kdvyuv ?? 0;
            toplam += AFat.a_kdvyuv ?? 0;
            // The subtotal leaves out VAT but adds back the withheld part. A total of 99 with VAT
            // 18 and 9 withheld gives 90, and this.toplam adds the discounts back on top.
            var aratop = toplam - kdvtoplam + kdvtevtoplam;

            tevkifattutari = Extensions.Kurus(kdvtevtoplam, KBS);
            kdvtoplami = Extensions.Kurus(kdvtoplam, KBS);
            geneltoplam = Extensions.Kurus(toplam, KBS);
            otvtoplami = Extensions.Kurus(otvtop, KBS);
            oivtoplami = Extensions.Kurus(oivtop, KBS);
            aratoplam = Extensions.Kurus(aratop, KBS);
            // Line discounts only: the general discount is taken out of the discount sum.
            kiskontotoplam = Extensions.Kurus(iskontotop - gisktoplam, KBS);
            giskontotoplam = Extensions.Kurus(gisktoplam, KBS);
            this.toplam = Extensions.Kurus(iskontotop + aratop, KBS);
            // A null or zero exchange rate counts as 1.
            doviztop = geneltoplam / (AFat.a_dkur is null or 0 ? 1 : AFat.a_dkur.Value);
            stopajtoplami = Extensions.Kurus(stopajtoplam, KBS);
            genelvergitoplam = 0;
            StateHasChanged();
        }

        /// <summary>
        /// VAT computed once per rate on the summed net, less the sum of the lines' VAT: the
        /// rounding difference of the invoice. Example: three 0.33 lines at 20% give −0.01.
        /// </summary>
        public double KDV_Yuvarlama_Farki()
        {
            if (FaturaDetDataSource == null || FaturaDetDataSource.Count == 0)
                return 0;
            // One slot for each whole VAT rate from 0 to 100. skdvo, converted to an int, indexes
            // it, so it must stay in that range; the VAT column's maximum of 100 holds it from
            // above.
            var matrah = new double[101];
            double satirKdv = 0;
            foreach (var satir in FaturaDetDataSource)
            {
                // The base is the line amount, otvt included, less the line's discounts.
                matrah[Convert.ToInt32(satir.skdvo)] += satir.stutar - satir.tut_isk;
                satirKdv += satir.tut_kdv;
            }
            double kdv = 0;
            for (int i = 0; i <= 100; i++)
                kdv += matrah[i] * i / 100;
            // Both the summed VAT and the difference pass through Extensions.Kurus with 2 places.
            return Extensions.Kurus(Extensions.Kurus(kdv, 2) - satirKdv, 2);
        }
    }
}
