/*
 * Runs the purchase waybill page. OnInitialized builds the line grid's columns, whose edits call
 * KalemHesapla. OnCreatingPage then reads the tab parameters, loads a stored waybill with its
 * supplier and lines or numbers a new one, and subscribes the F2 shortcut. KalemHesapla computes
 * one line's discounts, taxes and totals from its quantity, price and rates, and ends by calling
 * ToplamHesapla, which sums the lines into the page's total properties. Grid events, keys and
 * context menu actions change IrsaliyeDetDataSource and rerun both calculations. The header
 * handlers copy supplier, warehouse and project choices onto the document and its lines.
 */
using System.Net;
using System.Reflection;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatinAlma.İrsaliye
{
    /// <summary>
    /// The purchase waybill's opening by id, the line and total calculation, the grid's keys,
    /// line events and context menu, the pickers' lists and the header's handlers, as on the
    /// sales waybill, the purchase invoice and the purchase order.
    /// </summary>
    public partial class AlisIrsaliyesiYeni
    {
        protected override void OnInitialized()
        {
            editContext = new EditContext(Irsaliye);
            var builder = new GridColumnsBuilder();
            int colIndex = 0;
            // The sira column shows the line number that FaturaSiraDuzelt assigns, and the user
            // cannot edit it.
            builder.AddReadOnlyColumn(Localizer["sira"], "sira", colIndex++).MinWidth(60).Width("60px").Format("D");
            builder.AddPageSelectBoxColumn<StokModel, Client.Pages.Stok.StokAra>(Localizer["stokkodu"], "sid", colIndex++)
                .MinWidth(120)
                .OnSelected((objRow, objModel) =>
                {
                    // A picked stock is applied with the row's current quantity, or with 1 when
                    // that quantity is 0 or negative.
                    if (objRow is AlisIrsaliyesiDetayModel row && objModel is StokModel stok)
                        StokBulCallBack(stok, row, row.sbrmmik <= 0 ? 1 : row.sbrmmik);
                })
                .CustomTextGetAction((val) => StokGet(val: val))
                .ModernPageSelectBoxCustomGet((val) => StokGet(id: val))
                .ModernPageSelectBoxTextField<StokModel>(val => val.kod)
                .ValueField("sid")
                .ModernPageSelectBoxGridColumns(ModernSelectBoxGridColumns.Stok())
                .ModernPageSelectBoxDevExtremeDataSource(modernSelectBoxGridDataSources.Stok());
            builder.AddTextColumn(Localizer["stokadi"], "sadi", colIndex++).MinWidth(160).DisplayOnly();
            // Edits to quantity, unit price, VAT rate and discount rate each recompute the line at
            // once through KalemHesapla.
            builder.AddDoubleColumn(Localizer["imiktar"], "sbrmmik", colIndex++).MinWidth(100).NumberFormat(2)
                .OnChange(objRow => { if (objRow is AlisIrsaliyesiDetayModel row) KalemHesapla(row); });
            builder.AddDoubleColumn(Localizer["ibirimfiyat"], "sbrmfiy", colIndex++).MinWidth(120).NumberFormat(2)
                .OnChange(objRow => { if (objRow is AlisIrsaliyesiDetayModel row) KalemHesapla(row); });
            // MaxValue(100) caps the VAT and discount rate columns at 100.
            builder.AddDoubleColumn(Localizer["kdv"], "skdvo", colIndex++).MinWidth(80).MaxValue(100)
                .OnChange(objRow => { if (objRow is AlisIrsaliyesiDetayModel row) KalemHesapla(row); });
            builder.AddDoubleColumn(Localizer["isk"], "sisko", colIndex++).MinWidth(80).MaxValue(100)
                .OnChange(objRow => { if (objRow is AlisIrsaliyesiDetayModel row) KalemHesapla(row); });
            builder.AddTextColumn(Localizer["satiraciklamasi"], "sack", colIndex++).MinWidth(150);
            builder.AddDoubleColumn(Localizer["tutar"], "stutar", colIndex++).MinWidth(120).NumberFormat(KBS).DisplayOnly().AlignRight();
            builder.AddDoubleColumn(Localizer["kdvtutari"], "tut_kdv", colIndex++).MinWidth(120).NumberFormat(KBS).DisplayOnly().AlignRight();
            builder.AddDoubleColumn(Localizer["satirtutari"], "tut_top", colIndex++).MinWidth(130).NumberFormat(KBS).DisplayOnly().AlignRight();
            FaturaGridColumns = builder.Build();
            base.OnInitialized();
        }

        /// <summary>
        /// Loads the waybill named by the "id" and "tur" parameters with its lines; without an id
        /// the page is a new waybill of type "tur" (40 when none is given). "lock" opens it locked.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // A null parameter dictionary becomes an empty one, so the lookups below never run on
            // null.
            GUID = e.GUID;
            Parent = e.Parent;
            PageParameters = e.Parameters ?? new();
            _cariDataSource = modernSelectBoxGridDataSources.Cari();
            _ambarDataSource = modernSelectBoxGridDataSources.Ambar();
            _personelDataSource = modernSelectBoxGridDataSources.Personel();

            // A missing or non-numeric id or tur leaves 0. The lines below read an id of 0 as a
            // new waybill and a tur of 0 as no type given.
            int.TryParse(PageParameters.GetValueOrDefault("id")?.ToString(), out int id);
            int.TryParse(PageParameters.GetValueOrDefault("tur")?.ToString(), out int tur);
            // The type comes from the tur parameter if it is positive, else from a type already on
            // Irsaliye, else 40. For example, a fresh page with no tur gets 40.
            Irsaliye.a_tur = tur > 0 ? tur : (Irsaliye.a_tur > 0 ? Irsaliye.a_tur : 40);
            // An existing date is kept; only a null date becomes now.
            Irsaliye.a_tarih ??= DateTime.Now;

            // GetMaxId is asked about the chosen type with fp "P". MaxId keeps its empty model
            // when the call fails.
            var maxId = Api.Send<MaxIdModel>(EndPoints.GetMaxId, ("id", Irsaliye.a_tur.ToString()), ("fp", "P"));
            if (maxId.Status == HttpStatusCode.OK && maxId.Response?.ICERIK != null)
                MaxId = maxId.Response.ICERIK;

            if (id > 0)
            {
                var istek = new List<FaturaBilgiRequestModel>() { new FaturaBilgiRequestModel() { fatura_id = id, fatura_tur = Irsaliye.a_tur } };
                var sonuc = Api.Send<FaturaBilgiModel>(EndPoints.GetIrsaliyeBilgi, istek);
                if (sonuc.Status == HttpStatusCode.OK && sonuc.Response?.ICERIK?.faturaList?.Count > 0)
                {
                    // Only the first waybill returned is used, and a null irsaliyeSevkBilgi
                    // becomes a new object.
                    Irsaliye = sonuc.Response.ICERIK.faturaList.First();
                    Irsaliye.irsaliyeSevkBilgi ??= new();
                    // The EditContext made in OnInitialized still wraps the replaced object, so a
                    // new one is built around the loaded waybill.
                    editContext = new EditContext(Irsaliye);
                    var cari = Api.Send<CariModel>(EndPoints.CariGet, new { id = Irsaliye.a_cari_id });
                    if (cari.Status == HttpStatusCode.OK && cari.Response?.ICERIK != null)
                        IrsaliyeCari = cari.Response.ICERIK;
                    // An a_kesin of 1 marks an approved waybill, and through BelgeOnay it also
                    // sets the lock.
                    BelgeOnay = Irsaliye.a_kesin == 1;
                    var detay = Api.Send<List<AlisIrsaliyesiDetayModel>>(EndPoints.GetAlisIrsaliyesiDetay, new { a_id = Irsaliye.a_id, a_tur = Irsaliye.a_tur });
                    if (detay.Status == HttpStatusCode.OK && detay.Response?.ICERIK != null)
                    {
                        IrsaliyeDetDataSource = detay.Response.ICERIK;
                        // Every loaded line is recomputed, and each KalemHesapla call also reruns
                        // ToplamHesapla.
                        IrsaliyeDetDataSource.ForEach(KalemHesapla);
                    }
                }
                else
                    Toast?.ShowError(Localizer["irsaliyebilgilerineerisilemedi"]);
            }
            else
            {
                // A new waybill takes its transaction and document numbers as the purchase request does.
                Irsaliye.a_kod = ApiManager.GetFaturaKod(Api, Irsaliye.a_tur);
                // BelgeNoGetir is started without being awaited, so the page carries on while the
                // document number is fetched.
                _ = BelgeNoGetir();
            }
            // Only a boxed true counts here; a string "true" or any other value leaves the page
            // unlocked.
            if (PageParameters.GetValueOrDefault("lock") is true)
                BelgeKilit = true;
            // The totals are computed even when there are no lines, which sets every total to 0.
            ToplamHesapla();
            SetFooterButtons();
            // Removing the handler before adding it keeps a single subscription if OnCreatingPage
            // runs again on the same page.
            ShortcutManager.Pressed -= PressedKey;
            ShortcutManager.Pressed += PressedKey;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// F2 saves the waybill and keeps the tab open.
        /// </summary>
        private async void PressedKey(object sender, ShortcutEventArgs e)
        {
            // The key is ignored while BelgeKilit is true.
            if (e.Key == "F2" && !BelgeKilit)
                await FaturaKaydet(false);
        }

        protected virtual void FaturaSiraDuzelt(AlisIrsaliyesiDetayModel? row = null)
        {
            int sira = 1;
            foreach (var item in IrsaliyeDetDataSource)
            {
                item.sira = sira;
                item.sirano = sira++;
            }
            if (row != null && !IrsaliyeDetDataSource.Contains(row))
            {
                row.sira = sira;
                row.sirano = sira;
            }
        }

        /// <summary>
        /// val asks for the stock code and id asks for the StokModel; val wins when both are given.
        /// A null or 0 id, like a failed call, returns an empty string for a code request and null
        /// for a model request.
        /// </summary>
        protected virtual dynamic StokGet(int? val = null, int? id = null)
        {
            var stokId = val ?? id;
            if (stokId is null or 0)
                return val != null ? "" : null;
            var sonuc = Api.Send<StokModel>(EndPoints.StokGet, ("id", stokId.ToString()));
            var stok = sonuc.Status == HttpStatusCode.OK ? sonuc.Response?.ICERIK : null;
            if (val != null)
                return stok?.kod ?? "";
            return stok;
        }

        /// <summary>
        /// Worked example, before Kurus: 10 units at 5, with a 10% discount and 20% VAT, give
        /// stutar 50 and tut_isk 5. The VAT is 9 on the net of 45, so tut_top is 54, sataratop is
        /// 45 and netbrmfiyat is 4.5.
        /// </summary>
        protected virtual void KalemHesapla(AlisIrsaliyesiDetayModel row)
        {
            // Rows without a positive stock id are left untouched.
            if (row.sid > 0)
            {
                double iskonto = 0, iskOran = 0, stuta = 0, gsiskt = 0, otvt = 0, tout = 0, ktutartop = 0, ktuttop = 0, mktut = 0, tevOran = 0;
                // A zero rate or multiplier is set to 1, so the divisions below never divide by
                // zero.
                if (row.sdovkur == 0)
                    row.sdovkur = 1;
                if (row.sbrmcarp == 0)
                    row.sbrmcarp = 1;
                // smik is the quantity in the base unit and sfiyat is the base-unit price. With
                // multiplier 12, 2 units at 24 give smik 24 and sfiyat 2.
                row.smik = row.sbrmmik * row.sbrmcarp;
                row.sfiyat = row.sbrmfiy / row.sbrmcarp;
                row.sbrmfiy = Extensions.Kurus(row.sbrmfiy, BASAMAK);
                iskOran = row.sisko;
                gsiskt = row.a_gsisko;
                stuta = row.smik * row.sfiyat;
                // ktutartop keeps the gross as computed before Kurus, and the VAT base below uses
                // it.
                ktutartop = stuta;
                stuta = Extensions.Kurus(stuta, KBS);
                // A nonzero a_indirim is a discount amount, turned into the line's percentage.
                if (row.a_indirim != 0 && stuta != 0)
                {
                    // For example, an a_indirim of 5 on a gross of 50 gives 10%. a_indirim is then
                    // cleared so that the next call does not convert the amount again.
                    iskOran = row.a_indirim / (stuta / 100);
                    row.a_indirim = 0;
                    row.sisko = iskOran;
                }

                iskonto = Extensions.Kurus(stuta / 100 * iskOran, KBS);
                tout = stuta - iskonto;
                // Each extra discount applies to what is left after the previous ones.
                foreach (var ek in new[] { row.sisko1, row.sisko2, row.sisko3, row.sisko4, row.sisko5 })
                {
                    // With a gross of 100, a 10% discount followed by sisko1 at 5% gives 10 +
                    // 90/100*5 = 14.5 in total.
                    iskonto = Extensions.Kurus(iskonto + tout / 100 * ek, KBS);
                    tout = stuta - iskonto;
                }

                // a_gsisko is the general discount percentage on what the line discounts leave.
                gsiskt = gsiskt != 0 ? Extensions.Kurus(tout / 100 * gsiskt, 2) : 0;
                row.a_gsiskt = gsiskt;
                // otvy is applied as a percentage of the gross left after all discounts.
                otvt = Extensions.Kurus((stuta - (iskonto + gsiskt)) / 100 * row.otvy, KBS);

                // The otvy amount joins the gross before VAT, so VAT is charged on it too.
                stuta += otvt;
                ktutartop += otvt;
                ktuttop = Extensions.Kurus((ktutartop - (iskonto + gsiskt)) / 100 * row.skdvo, KBS);
                // The line total is the gross plus VAT, minus all discounts.
                mktut = (stuta + ktuttop) - (iskonto + gsiskt);
                // The withheld part of the VAT is taken off the line total.
                tevOran = ktuttop / 100 * row.a_kdvtevora;
                // For example, a VAT of 9 with a_kdvtevora 50 withholds 4.5, so tut_top falls from
                // 54 to 49.5.
                mktut -= tevOran;
                row.stutar = stuta;
                row.tut_kdv = ktuttop;
                row.tut_isk = iskonto + gsiskt;
                row.tut_top = mktut;
                row.otvt = otvt;
                row.a_kdvtevtut = tevOran;
                // sdovtut is the line total in the row's own currency, divided by sdovkur.
                row.sdovtut = Extensions.Kurus(mktut / row.sdovkur, KBS);
                row.sdovtutharic = row.smik > 0 ? Extensions.Kurus(row.sbrmfiy / row.sdovkur, BRF_BASAMAK) : 0;
                row.sataratop = mktut - ktuttop;
                // A zero quantity gives a net unit price of 0 instead of dividing by zero.
                row.netbrmfiyat = row.sbrmmik == 0 ? 0 : (mktut - ktuttop) / row.sbrmmik;
                StateHasChanged();
                ToplamHesapla(row);
            }
        }

        /// <summary>
        /// Sums the lines' tut_kdv, tut_isk, tut_top, otvt, a_gsiskt, a_kdvtevtut and a_stpjtut and
        /// writes the page totals. Only lines whose sid is 0 are skipped; a null sid is not equal
        /// to 0, so those lines are summed.
        /// </summary>
        protected virtual void ToplamHesapla(AlisIrsaliyesiDetayModel currentRow = null)
        {
            double kdvtoplam = 0, iskontotop = 0, toplamTutar = 0, otvtop = 0, gisktoplam = 0, kdvtevtoplam = 0, stopajtoplam = 0;
            // The list is copied, so swapping in the edited row never changes
            // IrsaliyeDetDataSource.
            var forHesap = IrsaliyeDetDataSource.ToList();
            // While a row is being edited, the edited copy replaces the stored row with the same
            // sira, or is appended if new, so the totals show values not yet saved.
            if (IrsaliyeGrid != null && currentRow != null && (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing()))
            {
                forHesap.RemoveAll(l => l.sira == currentRow.sira);
                forHesap.Add(currentRow);
            }
            foreach (var row in forHesap.Where(p => p.sid != 0))
            {
                kdvtoplam += row.tut_kdv;
                iskontotop += row.tut_isk;
                toplamTutar += row.tut_top;
                otvtop += row.otvt;
                gisktoplam += row.a_gsiskt;
                kdvtevtoplam += row.a_kdvtevtut;
                stopajtoplam += row.a_stpjtut;
            }
            // Withheld VAT is added back because each line's tut_top had it subtracted.
            double aratop = toplamTutar - kdvtoplam - otvtop + kdvtevtoplam;

            tevkifattutari = Extensions.Kurus(kdvtevtoplam, KBS);
            kdvtoplami = Extensions.Kurus(kdvtoplam, KBS);
            geneltoplam = Extensions.Kurus(toplamTutar, KBS);
            otvtoplami = Extensions.Kurus(otvtop, KBS);
            aratoplam = Extensions.Kurus(aratop, KBS);
            // The line discounts are the total discounts minus the general discount share.
            kiskontotoplam = Extensions.Kurus(iskontotop - gisktoplam, KBS);
            giskontotoplam = Extensions.Kurus(gisktoplam, KBS);
            // toplam is the gross before discounts, that is the net plus all discounts; in the
            // example, 45 + 5 = 50.
            toplam = Extensions.Kurus(iskontotop + aratop, KBS);
            // A missing or zero a_dkur counts as 1, which makes doviztop equal to geneltoplam.
            doviztop = geneltoplam / (Irsaliye.a_dkur is null or 0 ? 1 : Irsaliye.a_dkur.Value);
            stopajtoplami = Extensions.Kurus(stopajtoplam, KBS);
            genelvergitoplam = 0;
            StateHasChanged();
        }

        /// <summary>
        /// The general discount: type 1 a percentage (at most 100) on every line, types 2 and 3 an
        /// amount spread as the percentage it makes of the net (type 3: of the net with VAT).
        /// </summary>
        protected virtual void GenelIskontoUygula(double val, int isktur)
        {
            // Every line's general rate is cleared and the line recomputed first, so the amount
            // cases below measure the lines without any earlier general discount.
            Irsaliye.a_giskonto = val;
            foreach (var row in IrsaliyeDetDataSource)
            {
                row.a_gsisko = 0;
                KalemHesapla(row);
            }
            double toplamNet = 0, toplamKdv = 0, toplamIsko = 0, iskrat = 0;
            if (isktur == 1)
            {
                // A percentage above 100 is stored and applied as 100.
                if (val > 100)
                {
                    Irsaliye.a_giskonto = 100;
                    val = 100;
                }
                iskrat = val;
            }
            if (isktur == 2 || isktur == 3)
            {
                foreach (var row in IrsaliyeDetDataSource)
                {
                    toplamNet += row.stutar;
                    toplamKdv += row.tut_kdv;
                    toplamIsko += row.tut_isk;
                }
                // The rate is the amount as a percentage of the lines' net after line discounts.
                // For example, 10 on a net of 200 gives 5%.
                if (toplamNet > 0 && isktur == 2)
                    iskrat = val * 100 / (toplamNet - toplamIsko);
                // Type 3 divides by the net plus VAT instead, so the same 10 against a net of 200
                // and VAT of 40 gives about 4.17%.
                if (toplamNet > 0 && isktur == 3)
                    iskrat = val * 100 / (toplamNet + toplamKdv - toplamIsko);
            }
            // A zero or negative rate, which includes an empty grid for types 2 and 3, leaves
            // every line without a general discount.
            if (iskrat > 0)
            {
                foreach (var row in IrsaliyeDetDataSource)
                {
                    row.a_gsisko = iskrat;
                    KalemHesapla(row);
                }
            }
            StateHasChanged();
        }

        protected virtual void CariBilgisiDoldur()
        {
            // Without a selected supplier the document fields are left unchanged.
            if (IrsaliyeCari == null || !IrsaliyeCari.id.HasValue)
                return;
            // Each supplier field is trimmed, and a null source field writes null over the
            // document's value.
            Irsaliye.a_fcari = IrsaliyeCari.adi?.Trim();
            Irsaliye.a_fadres1 = IrsaliyeCari.fadres1?.Trim();
            Irsaliye.a_fadres2 = IrsaliyeCari.fadres2?.Trim();
            Irsaliye.a_fvno = IrsaliyeCari.vn?.Trim();
            Irsaliye.a_fvda = IrsaliyeCari.vd?.Trim();
            Irsaliye.a_femail = IrsaliyeCari.femail?.Trim();
            Irsaliye.a_ftel = IrsaliyeCari.ftel?.Trim();
            Irsaliye.a_fsehir = IrsaliyeCari.fsehir?.Trim();
            Irsaliye.a_filce = IrsaliyeCari.filce?.Trim();
            Irsaliye.a_ilgili = IrsaliyeCari.ilgili?.Trim();
            Irsaliye.a_fpkod = IrsaliyeCari.fpkod?.Trim();
            InvokeAsync(StateHasChanged);
        }

        protected virtual void CariBilgisiDoldur(CariAdresModel adres)
        {
            // a_sira 0 means no address was chosen.
            if (adres.a_sira != 0)
            {
                Irsaliye.a_fcari = adres.a_unvan?.Trim();
                Irsaliye.a_ftel = adres.a_tel?.Trim();
                Irsaliye.a_femail = adres.a_email?.Trim();
                Irsaliye.a_fvda = adres.a_vdaire?.Trim();
                // The tax number comes from a_vnosu, or from a_tckn when a_vnosu is empty or
                // blank.
                Irsaliye.a_fvno = string.IsNullOrEmpty(adres.a_vnosu?.Trim()) ? adres.a_tckn?.Trim() : adres.a_vnosu?.Trim();
                Irsaliye.a_fsehir = adres.a_sehirad?.Trim();
                Irsaliye.a_filce = adres.a_ilcead?.Trim();
                Irsaliye.a_ilgili = adres.a_ilgili?.Trim();
                Irsaliye.a_fpkod = adres.a_pkod?.Trim();
                InvokeAsync(StateHasChanged);
            }
        }

        /// <summary>
        /// The numbering template for the type, supplier, branch and warehouse gives the document
        /// number; on any failure the current number is kept.
        /// </summary>
        protected virtual async Task BelgeNoGetir()
        {
            var sonuc = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo,
                ("tur", Irsaliye.a_tur.ToString()),
                ("fp", "p"),
                ("cari", IrsaliyeCari.id.ToString()),
                ("sube", IrsaliyeSube.id.ToString()),
                ("depo", IrsaliyeAmbar.id.ToString()));
            if (sonuc.Status == HttpStatusCode.OK && sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.TAMAM) && sonuc.Response.ICERIK != null)
            {
                Irsaliye.a_bno = sonuc.Response.ICERIK.numara;
                NumSablon = sonuc.Response.ICERIK.id ?? 0;
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                    // The edit context is told that a_bno changed and is then revalidated, so the
                    // validation messages follow the new number.
                    editContext.NotifyFieldChanged(FieldIdentifier.Create(() => Irsaliye.a_bno));
                    editContext.Validate();
                });
            }
        }

        protected virtual List<CariAdresModel> GetCariAdresList()
        {
            // Without a supplier, or when any call fails, the result is an empty list rather than
            // null.
            if (IrsaliyeCari?.id == null)
                return [];
            var sonuc = Api.Send<List<CariAdresModel>>(EndPoints.CariAdresGetList, ("cariId", IrsaliyeCari.id.ToString()));
            return sonuc.Status == HttpStatusCode.OK ? sonuc.Response?.ICERIK ?? [] : [];
        }

        protected virtual CariAdresModel GetCariAdres(int sira)
        {
            // Without a supplier, or when the call returns no content, an empty model comes back
            // instead of null.
            if (IrsaliyeCari?.id == null)
                return new CariAdresModel();
            var sonuc = Api.Send<CariAdresModel>(EndPoints.CariAdresGet, ("cariId", IrsaliyeCari.id.ToString()), ("sira", sira.ToString()));
            return sonuc.Response?.ICERIK ?? new CariAdresModel();
        }

        protected virtual List<GruplarModel> SelectBox_GetOzelKodList(int gruptur)
        {
            // A null response gives an empty list.
            var sonuc = Api.Send<List<GruplarModel>>(EndPoints.OzelKodGetList, ("gruptur", gruptur.ToString()));
            return sonuc.Response?.ICERIK ?? new List<GruplarModel>();
        }

        /// <summary>
        /// A project picked on the header is written to every line when the user agrees.
        /// </summary>
        protected virtual async Task MasterProjeChanged(SelectBoxSelectingEventArgs<ProjeModel> e)
        {
            // No question is asked when the project is cleared or there are no lines.
            if (e.Model == null || IrsaliyeDetDataSource.Count == 0)
                return;
            if (await MessageBox.ShowQuestion(Localizer["satirlarinprojebilgisiguncellensinmi"], "Soru") == DialogResult.Yes)
                foreach (var satir in IrsaliyeDetDataSource)
                    satir.proje = int.TryParse(e.Model.id, out var proje) ? proje : null;
        }

        /// <summary>
        /// The chosen warehouse becomes the waybill's and is also written to lines that have none.
        /// </summary>
        protected virtual void Ambar_SelectedItemChanged(AmbarModel ambar)
        {
            // Clearing the picker leaves an empty model, so the lines below can still read
            // IrsaliyeAmbar.
            IrsaliyeAmbar = ambar ?? new();
            Irsaliye.a_ambar_id = ambar?.id;
            // Lines that already have a warehouse keep it.
            foreach (var satir in IrsaliyeDetDataSource.Where(s => s.a_ambar_id is null or 0))
            {
                satir.a_ambar_id = IrsaliyeAmbar.id;
                satir.a_ambar_adi = IrsaliyeAmbar.adi;
            }
        }

        /// <summary>
        /// The order lines picked in the order-link dialog (order id, type and line number) are
        /// added as waybill lines, carrying the order's stock, quantity left, price and rates.
        /// </summary>
        protected virtual async Task SiparisAktar_Submit(List<(int, int, int)> secilenler)
        {
            // The picks are grouped by order id and type, so each order is fetched once no matter
            // how many of its lines are picked.
            foreach (var siparis in secilenler.GroupBy(s => (s.Item1, s.Item2)))
            {
                var sonuc = Api.Send<List<AlinanSiparisDetayResultModel>>(EndPoints.GetAlinanSiparisDetay, new { id = siparis.Key.Item1, sip_tur = siparis.Key.Item2 });
                // A failed order is reported and skipped, and the other orders are still added.
                if (sonuc.Status != HttpStatusCode.OK || sonuc.Response?.ICERIK == null)
                {
                    Toast?.ShowError(Localizer["siparisbilgilerineerisilmedi"]);
                    continue;
                }
                // Only returned lines whose Sira matches a picked line number are added.
                foreach (var satir in sonuc.Response.ICERIK.Where(s => siparis.Any(p => p.Item3 == s.Sira)))
                {
                    // The quantity is what remains on the order when Kalan is positive, otherwise
                    // the full line quantity. A zero multiplier becomes 1, and the waybill's
                    // current warehouse is used.
                    var row = new AlisIrsaliyesiDetayModel
                    {
                        sid = satir.StokId,
                        skod = satir.SKod,
                        sadi = satir.StokAdi,
                        sack = satir.SatirAciklama,
                        sbrm = satir.SatirBirim,
                        sbrmcarp = satir.SatirBirimCarpan == 0 ? 1 : satir.SatirBirimCarpan,
                        sbrmmik = satir.Kalan > 0 ? satir.Kalan : satir.SatirBirimMiktar,
                        sbrmfiy = satir.SatirBirimFiyat,
                        skdvo = satir.Kdv,
                        sisko = satir.Isk,
                        sisko1 = satir.Isk1,
                        sisko2 = satir.Isk2,
                        sisko3 = satir.Isk3,
                        sisko4 = satir.Isk4,
                        sisko5 = satir.Isk5,
                        sdovtur = satir.DovTur,
                        sdovadi = satir.DovAdi,
                        sdovkur = satir.DovKur,
                        s_sip_id = siparis.Key.Item1,
                        a_ambar_id = IrsaliyeAmbar.id,
                        a_ambar_adi = IrsaliyeAmbar.adi
                    };
                    // Numbering the row before adding it gives it the next sira after the existing
                    // lines.
                    FaturaSiraDuzelt(row);
                    IrsaliyeDetDataSource.Add(row);
                    KalemHesapla(row);
                }
            }
            IrsaliyeGrid?.Reload();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Insert (or Shift+Enter) saves the line in edit and starts a new one; blank lines, whose
        /// id is null or 0, are dropped first.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, YGrid<TList> grid, string idPropertyName, Type idType)
        {
            // The keys are ignored on a locked waybill or when the grid has not rendered yet.
            if (BelgeKilit || grid == null)
                return;
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                // A row in edit is saved before the blank lines are removed and a new row begins.
                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();
                BosSatirlariSil(dataSource, idPropertyName);
                await grid.StartEditNewRowAsync();
            }
        }

        /// <summary>
        /// This overload does the same for GridView grids such as TahsilatGrid.
        /// </summary>
        protected virtual async Task Grid_KeyUp<TList>(KeyboardEventArgs e, List<TList> dataSource, GridView grid, string idPropertyName, Type idType)
        {
            if (BelgeKilit || grid == null)
                return;
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid.IsEditingNewRow() || grid.IsEditing())
                    await grid.SaveChangesAsync();
                BosSatirlariSil(dataSource, idPropertyName);
                await grid.StartEditNewRowAsync();
            }
        }

        private static void BosSatirlariSil<TList>(List<TList> dataSource, string idPropertyName)
        {
            // The id property is found by name, ignoring case, and nothing is removed if no
            // property matches. For example, with sid, rows whose sid is null or 0 are dropped.
            var idProperty = typeof(TList).GetProperty(idPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (idProperty is not null)
                dataSource.RemoveAll(p => idProperty.GetValue(p) == null || Convert.ToInt64(idProperty.GetValue(p)) == 0);
        }

        protected virtual void OnGridCustomizeEditModel(GridCustomizeEditModelEventArgs e)
        {
            // A new row gets the next line number before the user edits it.
            if (e.IsNew && e.EditModel is AlisIrsaliyesiDetayModel satir)
                FaturaSiraDuzelt(satir);
        }

        protected virtual void OnGridEditModelSaving(GridEditModelSavingEventArgs e)
        {
            if (e.EditModel is AlisIrsaliyesiDetayModel satir)
            {
                // A new row joins the list only once, even if saving fires again for the same
                // object.
                if (e.IsNew && !IrsaliyeDetDataSource.Contains(satir))
                    IrsaliyeDetDataSource.Add(satir);
                KalemHesapla(satir);
                // The totals are refreshed here even for a row without a stock id, where
                // KalemHesapla skips them.
                ToplamHesapla(satir);
            }
        }

        /// <summary>
        /// Payment lines: a new line is appended, an edited one replaces its row.
        /// </summary>
        protected virtual async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            var satir = (ReceteDetModel)e.EditModel;
            // An edited line whose original row is no longer in the list is not added.
            if (e.IsNew)
                TahsilatDataSource.Add(satir);
            else if (e.DataItem is ReceteDetModel eski && TahsilatDataSource.IndexOf(eski) is var index and >= 0)
                TahsilatDataSource[index] = satir;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// For example, clicking index 1 among three lines inserts at 2, so the new row gets sira 3
        /// and the old third row becomes 4. Math.Min puts an index past the end at the end.
        /// </summary>
        protected virtual async Task Grid_ContextMenu_ArayaSatirEkle(int index)
        {
            // Pending edits are saved before the list shifts under the grid.
            if (IrsaliyeGrid != null)
                await IrsaliyeGrid.SaveChangesAsync();
            // The new row goes right after the clicked row; its sira is fixed by FaturaSiraDuzelt.
            IrsaliyeDetDataSource.Insert(Math.Min(index + 1, IrsaliyeDetDataSource.Count), new AlisIrsaliyesiDetayModel());
            FaturaSiraDuzelt(null);
            IrsaliyeGrid?.Reload();
            StateHasChanged();
        }

        protected virtual async Task Grid_ContextMenu_TumSatirlariSec()
        {
            if (IrsaliyeGrid != null)
                await IrsaliyeGrid.SelectAllAsync();
        }

        protected virtual async Task Grid_ContextMenu_TumSatirlariBirak()
        {
            if (IrsaliyeGrid != null)
                await IrsaliyeGrid.DeselectAllAsync();
        }

        /// <summary>
        /// Selected lines are removed; stored ones are kept in IrsaliyeSilinenler.
        /// </summary>
        protected virtual void Grid_ContextMenu_SecilenleriSil()
        {
            // With no grid or no selection nothing is removed, and the lines are only renumbered
            // and the totals recomputed.
            var secilenler = IrsaliyeGrid?.GetSelectedDatas<AlisIrsaliyesiDetayModel>() ?? [];
            foreach (var satir in secilenler)
            {
                // Only lines that have a stock id, on a waybill with a nonzero a_id, are recorded;
                // new blank lines are simply removed.
                if (satir.sid.HasValue && Irsaliye.a_id != 0)
                    IrsaliyeSilinenler.Add(satir);
                IrsaliyeDetDataSource.Remove(satir);
            }
            FaturaSiraDuzelt(null);
            IrsaliyeGrid?.Reload();
            ToplamHesapla();
        }

        /// <summary>
        /// The chosen personnel is written to the selected lines, or to the focused line when none
        /// is selected.
        /// </summary>
        protected virtual void Grid_ContextMenu_PersonelAtaClick()
        {
            var secilenler = IrsaliyeGrid?.GetSelectedDatas<AlisIrsaliyesiDetayModel>() ?? [];
            if (secilenler.Count == 0 && IrsaliyeGrid?.GetFocusedDataItem() is AlisIrsaliyesiDetayModel odakli)
                secilenler.Add(odakli);
            foreach (var satir in secilenler)
            {
                // The current Personel model is copied as it is, and the lines are not recomputed.
                satir.per_id = Personel.a_id;
                satir.per_ad = Personel.a_adi;
            }
        }

        protected virtual void Grid_ContextMenu_FiyatGuncelle(int tur)
        {
            var secilenler = IrsaliyeGrid?.GetSelectedDatas<AlisIrsaliyesiDetayModel>() ?? [];
            // Only selected lines count here; there is no fallback to the focused row.
            if (secilenler.Count == 0)
                return;
            // A line without a stock id is sent as 0.
            var stokIds = secilenler.Select(l => l.sid ?? 0).ToList();
            var sonuc = Api.Send<List<StokFiyatListesi>>(EndPoints.FaturaFiyatGuncelle, new FaturaFiyatGuncelleRequest() { tur = tur, stok = stokIds });
            // Any failure leaves every line unchanged and shows no message.
            if (sonuc.Status != HttpStatusCode.OK || sonuc.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.TAMAM))
                return;
            foreach (var satir in secilenler)
            {
                // Each selected line is updated with the price of its own stock.
                var stokFiyat = sonuc.Response.ICERIK?.FirstOrDefault(l => l.stok_id == (satir.sid ?? 0));
                if (satir != null && stokFiyat != null)
                {
                    double fiyat = stokFiyat.fiyat;
                    // "D" prices include VAT and are reduced to net.
                    if (stokFiyat.kdvdh == "D")
                        fiyat /= 1 + (satir.skdvo / 100);
                    satir.sdovtur = stokFiyat.doviz_id ?? 0;
                    // Missing currency data falls back to id 0, "TRY" and a rate of 1.
                    satir.sdovadi = stokFiyat.doviz_adi ?? "TRY";
                    satir.sdovkur = stokFiyat.doviz_kur ?? 1;
                    satir.sdovtutharic = fiyat;
                    // The local unit price is the net foreign price times the rate; for example,
                    // 100 at rate 30 gives 3000.
                    satir.sbrmfiy = fiyat * satir.sdovkur;
                    KalemHesapla(satir);
                }
            }
        }

        /// <summary>
        /// The chosen field of the clicked row is copied to every line. "kdvekle"/"kdvcikar" add
        /// VAT to or take it out of the unit price of the selected lines (every line when at most
        /// one is selected).
        /// </summary>
        protected virtual async Task Grid_ContextMenu_DegeriYay(string deger, int visibleIndex)
        {
            // A row in edit is saved first, so its values are the ones copied and recomputed.
            if (IrsaliyeGrid != null && (IrsaliyeGrid.IsEditingNewRow() || IrsaliyeGrid.IsEditing()))
                await IrsaliyeGrid.SaveChangesAsync();

            if (deger == "kdvekle" || deger == "kdvcikar")
            {
                var secilenler = IrsaliyeGrid?.GetSelectedDatas<AlisIrsaliyesiDetayModel>() ?? [];
                // A single selected line counts as no selection, so every line changes.
                var satirlar = secilenler.Count > 1 ? secilenler : IrsaliyeDetDataSource;
                foreach (var item in satirlar)
                {
                    // For example, 100 at 20% becomes 120 with kdvekle, and 120 becomes 100 with
                    // kdvcikar. Using either one again compounds.
                    item.sbrmfiy = deger == "kdvekle" ? item.sbrmfiy + item.sbrmfiy / 100 * item.skdvo : item.sbrmfiy / ((100 + item.skdvo) / 100);
                    KalemHesapla(item);
                }
            }
            else if (IrsaliyeGrid?.GetDataItem(visibleIndex) is AlisIrsaliyesiDetayModel kaynak)
            {
                // The clicked row is itself among the targets, so it is recomputed too. An unknown
                // deger changes no field but still recomputes every line.
                foreach (var item in IrsaliyeDetDataSource)
                {
                    switch (deger)
                    {
                        case "miktar": item.sbrmmik = kaynak.sbrmmik; break;
                        case "brmfiy": item.sbrmfiy = kaynak.sbrmfiy; break;
                        case "kdv": item.skdvo = kaynak.skdvo; break;
                        case "isk":
                            item.sisko = kaynak.sisko;
                            item.sisko1 = kaynak.sisko1;
                            item.sisko2 = kaynak.sisko2;
                            item.sisko3 = kaynak.sisko3;
                            item.sisko4 = kaynak.sisko4;
                            item.sisko5 = kaynak.sisko5;
                            break;
                        case "ack": item.sack = kaynak.sack; break;
                        case "dbrmfiy":
                            item.sdovtutharic = kaynak.sdovtutharic;
                            // dbrmfiy copies the foreign unit price and converts it with each
                            // line's own rate.
                            item.sbrmfiy = kaynak.sdovtutharic * item.sdovkur;
                            break;
                        case "dkur": item.sdovkur = kaynak.sdovkur; break;
                    }
                    KalemHesapla(item);
                }
            }
            // The totals are refreshed once, after all the lines.
            ToplamHesapla();
        }

        protected virtual void EkNotlarAc()
        {
            // Notes are tied to a stored document.
            if (Irsaliye.a_id != 0 && Irsaliye.a_tur != 0)
                EkNotlar?.Init(Irsaliye.a_id, Irsaliye.a_tur);
            else
                Toast?.ShowError(Localizer["belgeyikaydediniz"]);
        }
    }
}
