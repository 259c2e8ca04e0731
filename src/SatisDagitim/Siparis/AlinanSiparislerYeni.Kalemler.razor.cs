/*
 * Handles line-item work on the received-order page: opening linked documents, deleting and
 * renumbering lines, copying customer data onto the header, fetching a document number, spreading
 * values across lines, and recalculating amounts. Most grid entry points first save any pending
 * grid edit so that edited values are in SiparisDetDataSource. KalemHesapla works out one line's
 * amounts and then calls ToplamHesapla, which sums all lines into the page's total fields. Sira is
 * the stable key for a line, used to match saved lines and to find the row being edited. Sirano is
 * only the displayed position and is rewritten on renumbering.
 */
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari;
using Client.Pages.SatinAlma.Siparis;
using Client.Pages.SatinAlma.Teklifler;
using Client.Pages.SatisDagitim.Fatura;
using Client.Pages.SatisDagitim.İrsaliye;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Base;
using QUAVINEXModels.Models.Results;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net;
using DevExpress.XtraPrinting.Native;
using DevExpress.Blazor.Reporting.Models;
namespace Client.Pages.SatisDagitim.Siparis
{
    public partial class AlinanSiparislerYeni : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region butonlar
        /// <summary>
        /// Reads the linked-document row at the grid index and opens the page for its belge_tur in
        /// a new tab, passing the type and document id. A type outside every branch opens nothing,
        /// and nothing opens if no tab layout is available.
        /// </summary>
        protected virtual async Task BagliBelgeGrid_ContextMenu_BelgeyeGitClick(int index)
        {
            // With a null grid or an empty slot the cast gives null, and the check below skips all
            // navigation.
            SiparisBagliBelgeList entitiy = (SiparisBagliBelgeList)BagliBelgeGrid?.GetDataItem(index)!;
            if (entitiy != null)
            {
                int tur = entitiy.belge_tur;
                int Fisid = entitiy.belge_id;

                // Single types pass a fixed tur to their page, while the grouped branches below
                // forward the row's own tur.
                if (tur == 38)//ALINAN TEKLIF
                {
                    TabPageLayout? tabLayout = this.TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.OpenPage<AlinanTekliflerYeni>(("tur", 38), ("id", Fisid));
                    }
                }
                else if (tur == 39)//VERİLEN TEKLİF
                {
                    TabPageLayout? tabLayout = this.TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.OpenPage<Client.Pages.SatisDagitim.Teklifler.VerilenTeklifYeni>(("tur", 39), ("id", Fisid));
                    }
                }
                else if (tur == 33)//ALINAN SİPARİS
                {
                    TabPageLayout? tabLayout = this.TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.OpenPage<AlinanSiparislerYeni>(("tur", 33), ("id", Fisid));
                    }
                }
                else if (tur == 34)//VERİLEN SİPARİS
                {
                    TabPageLayout? tabLayout = this.TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.OpenPage<VerilenSiparislerYeni>(("tur", 34), ("id", Fisid));
                    }
                }
                else if (tur == 43 || tur == 40 || tur == 41 || tur == 94 || tur == 95 || tur == 69)//Teslimat/dağıtım irsaliyeleri //SATIŞ İADE İRSALİYESİ//Perakende Satiş iade//İRSALİYELİ SATIŞ FATURASI//Perakende fatura//Sarf fiş//Sarf iade fiş
                {
                    TabPageLayout? tabLayout = this.TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // One dispatch-note page serves every type in this group, so the real tur
                        // is forwarded for it to load the matching variant.
                        await tabLayout.OpenPage<SatisIrsaliyesiYeni>(("tur", tur), ("id", Fisid));
                    }
                }
                else if (tur == 10 || tur == 11 || tur == 14 || tur == 17 || tur == 18 || tur == 20 || tur == 12 || tur == 13 || tur == 16)//PERAKENDE FATURASI//FATURALI SATIŞ//İHRACAT KAYITLI SATIŞ//Teshilat Faturasi//İRSALİYESİZ SATIŞ//Satis iade İrsaliyesiz//İRSALİYESİZ SATIŞ İADE//İRSALİYELİ SATIŞ İADE//KONSINYE SATIŞ İADE FATURASI
                {
                    TabPageLayout? tabLayout = this.TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // One sales-invoice page serves all nine types listed, and it receives the
                        // row's own tur.
                        await tabLayout.OpenPage<SatisFaturasiYeni>(("tur", tur), ("id", Fisid));
                    }
                }

            }
        }
        /// <summary>
        /// Does nothing while BelgeKilit is set. A pending edit is saved first so that the index
        /// points at committed data. AboneSatiriSilinebilirMi can refuse the deletion, and then the
        /// row stays.
        /// </summary>
        protected virtual async void DeleteSiparisDet(int index)
        {
            if (BelgeKilit)
            {
                return;
            }

            if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
            {
                await SiparisGrid?.SaveChangesAsync()!;
            }
            AlinanSiparisDetayResultModel silinecek = (AlinanSiparisDetayResultModel)SiparisGrid.GetDataItem(index)!;
            var CheckAbone = await AboneSatiriSilinebilirMi(silinecek);
            if (!CheckAbone) { return; }
            // A line whose Sira matches an a_sira in the loaded siparisSatirlari already exists in
            // the saved order. It is queued in SiparisSilinenler so the save can remove it, and
            // the remaining lines are renumbered.
            if (this.Siparis.siparisSatirlari.Where(f => f.a_sira == silinecek.Sira).Any())//Fiş kaydedilmemişse silineceğe atmaya gerek yok
            {
                SiparisSilinenler.Add(silinecek);
                SiparisDetDataSource.Remove(silinecek);
                SiparisSiraDuzelt(null);
            }
            else
            {
                SiparisDetDataSource.Remove(silinecek);
            }
            // The removed row is deselected because the add-VAT and remove-VAT actions act on the
            // grid's selected rows.
            SiparisGrid.DeselectDataItem(silinecek);
            await SiparisGrid.DeselectAllAsync();
            ToplamHesapla();
        }
        protected virtual void SiparisSiraDuzelt(AlinanSiparisDetayResultModel? row)
        {
            int sirano = 1;
            foreach (AlinanSiparisDetayResultModel item in SiparisDetDataSource)
            {
                item.Sirano = sirano++;
            }

            if (row != null)
            {
                row.Sirano = sirano++;
            }
        }
        #endregion
        #region firma
        /// <summary>
        /// Runs in the background and does not wait for completion. It asks the numerator endpoint
        /// for the next number for the document type, customer, branch and warehouse. Only an OK
        /// status together with a DURUM equal to the approval message sets a_bno and NumSablon,
        /// which falls back to 0 when no id comes back. Any other outcome leaves the number
        /// unchanged.
        /// </summary>
        protected virtual void BelgeNoGetir()
        {
            Task.Run(async () =>
            {
                // SiparisCari, SiparisSube and SiparisAmbar are dereferenced here, so they must be
                // set before this call.
                var numaratorResult = Api.Send<NumaratorGetModel>(EndPoints.NumaratorGetNo, ("tur", this.Siparis.a_tur.ToString()),
                   ("fp", "p"),
                   ("cari", SiparisCari.id.ToString()),
                   ("sube", SiparisSube.id.ToString()),
                   ("depo", SiparisAmbar.id.ToString()));
                if (numaratorResult.Status == HttpStatusCode.OK)
                {
                    var numaratorsonuc = numaratorResult.Response;
                    if (numaratorsonuc?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ONAY))
                    {
                        this.Siparis.a_bno = numaratorsonuc?.ICERIK?.numara;
                        NumSablon = numaratorsonuc?.ICERIK?.id ?? 0;
                        // The UI update is marshalled back through InvokeAsync because this code
                        // runs inside Task.Run. Notifying the a_bno field before Validate clears a
                        // stale validation message for it.
                        await InvokeAsync(() =>
                        {
                            StateHasChanged();
                            editContext.NotifyFieldChanged(FieldIdentifier.Create(() => this.Siparis.a_bno));
                            this.editContext.Validate();

                        });
                    }
                }
            });
        }

        /// <summary>
        /// Copies the chosen customer's id, name, address, tax and contact fields onto the order
        /// header. A null model leaves SiparisCari as an empty CariModel and nulls these fields.
        /// SiparisCari is set before BelgeNoGetir because the number request reads its id.
        /// </summary>
        protected virtual async void CariSelected(SelectBoxSelectingEventArgs<CariModel> cari)
        {
            this.SiparisCari = cari.Model ?? new CariModel();
            this.Siparis.a_cari_id = cari.Model?.id;
            this.Siparis.a_fcari = cari.Model?.adi;
            this.Siparis.a_fadres1 = cari.Model?.fadres1;
            this.Siparis.a_fadres2 = cari.Model?.fadres2;
            this.Siparis.a_fvno = cari.Model?.vn;
            this.Siparis.a_fvda = cari.Model?.vd;
            this.Siparis.a_femail = cari.Model?.femail;
            this.Siparis.a_ftel = cari.Model?.ftel;
            this.Siparis.a_fsehir = cari.Model?.fsehir;
            this.Siparis.a_filce = cari.Model?.filce;
            this.Siparis.a_ilgili = cari.Model?.ilgili;
            this.Siparis.a_fpkod = cari.Model?.fpkod;
            BelgeNoGetir();
            StateHasChanged();
        }

        /// <summary>
        /// Fills the same header fields from the current SiparisCari. Unlike CariSelected, it does
        /// not set a_cari_id or request a new number.
        /// </summary>
        protected virtual void CariBilgisiDoldur()
        {
            this.Siparis.a_fcari = SiparisCari.adi;
            this.Siparis.a_fadres1 = SiparisCari.fadres1;
            this.Siparis.a_fadres2 = SiparisCari.fadres2;
            this.Siparis.a_fvno = SiparisCari.vn;
            this.Siparis.a_fvda = SiparisCari.vd;
            this.Siparis.a_femail = SiparisCari.femail;
            this.Siparis.a_ftel = SiparisCari.ftel;
            this.Siparis.a_fsehir = SiparisCari.fsehir;
            this.Siparis.a_filce = SiparisCari.filce;
            this.Siparis.a_ilgili = SiparisCari.ilgili;
            this.Siparis.a_fpkod = SiparisCari.fpkod;
            StateHasChanged();
        }
        /// <summary>
        /// F3 in the customer box triggers the selection button.
        /// </summary>
        protected virtual async Task Cari_OnKeyUp(KeyboardEventArgs key)
        {
            if (key.Key == "F3")
            {
                cariSecimi?.TriggerButtonClick();
            }
        }
        /// <summary>
        /// After a Yes answer, applies the selected Tevkifat to lines that already have a positive
        /// KdvTevora and recalculates them. Lines with zero withholding keep it. pay is multiplied
        /// by 10 to get the percent that KalemHesapla uses: pay 7 gives 70, so 70% of the line's
        /// VAT is withheld. A null pay sets 0.
        /// </summary>
        protected virtual async Task MasterTevkifatSelected()
        {
            var LogOutResult = await MessageBox?.ShowQuestion("uygunfişsatırlarınatevkifattanımlanıyordevametmekistiyormusunuz", "Soru")!;
            if (LogOutResult == DialogResult.Yes)
            {
                if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
                {
                    await SiparisGrid?.SaveChangesAsync()!;
                }

                foreach (AlinanSiparisDetayResultModel item in SiparisDetDataSource)
                {
                    if (item.KdvTevora > 0)
                    {
                        item.KdvTevora = Tevkifat.pay * 10 ?? 0;
                        KalemHesapla(item);
                    }
                }
                ToplamHesapla();
            }

        }
        #endregion
        #region grid

        /// <summary>
        /// Copies one field group, chosen by deger, from the row at visibleIndex onto every line,
        /// then recalculates each line. "isk" copies all six discount rates. An unknown key copies
        /// nothing but still recalculates every line. If the row is not found, the copy loop is
        /// skipped, while the VAT actions below and the total still run.
        /// </summary>
        protected virtual async Task Grid_ContextMenu_DegeriYay(string deger, int visibleIndex)
        {
            if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
            {
                await SiparisGrid?.SaveChangesAsync()!;
            }


            var row = SiparisGrid?.GetDataItem(visibleIndex) as AlinanSiparisDetayResultModel;
            if (row != null)
            {
                foreach (var item in SiparisDetDataSource)
                {
                    switch (deger)
                    {
                        case "miktar":
                            item.SatirBirimMiktar = row.SatirBirimMiktar;
                            break;
                        case "brmfiy":
                            item.SatirBirimFiyat = row.SatirBirimFiyat;
                            break;
                        case "kdv":
                            item.Kdv = row.Kdv;
                            break;
                        case "isk":
                            item.Isk = row.Isk;
                            item.Isk1 = row.Isk1;
                            item.Isk2 = row.Isk2;
                            item.Isk3 = row.Isk3;
                            item.Isk4 = row.Isk4;
                            item.Isk5 = row.Isk5;
                            break;
                        case "ack":
                            item.SatirAciklama = row.SatirAciklama;
                            break;
                        case "dbrmfiy":
                            item.DovTutHarcik = row.DovTutHarcik;
                            break;
                        case "dkur":
                            item.DovKur = row.DovKur;
                            break;
                    }
                    KalemHesapla(item);
                }
            }

            // Adds or removes VAT inside the unit price. When more than one row is selected only
            // those rows change; with none or one selected, every line changes.
            if (deger == "kdvekle" || deger == "kdvcikar")
            {
                var mariaList = SiparisGrid?.GetSelectedDatas<AlinanSiparisDetayResultModel>() ?? [];
                bool mariadur = mariaList.Count > 1;

                switch (deger)
                {
                    case "kdvekle":
                        if (mariadur)
                        {
                            mariaList.ForEach(item =>
                            {
                                double kdv = item.Kdv;
                                double brmfiyat = item.SatirBirimFiyat;

                                // Adding VAT: a price of 100 with Kdv 20 gives 100/100*20 = 20, so
                                // the new price is 120.
                                double kdvTutar = (brmfiyat / 100) * kdv;
                                brmfiyat += kdvTutar;
                                item.SatirBirimFiyat = brmfiyat;
                                KalemHesapla(item);
                            });
                        }
                        else
                        {
                            foreach (var item in SiparisDetDataSource)
                            {
                                double kdv = item.Kdv;
                                double brmfiyat = item.SatirBirimFiyat;
                                double kdvTutar = (brmfiyat / 100) * kdv;

                                brmfiyat = brmfiyat + kdvTutar;
                                item.SatirBirimFiyat = brmfiyat;
                                KalemHesapla(item);
                            }
                        }
                        break;

                    case "kdvcikar":
                        if (mariadur)
                        {
                            mariaList.ForEach(item =>
                            {
                                double kdv = item.Kdv;
                                double brmfiyat = item.SatirBirimFiyat;
                                // Removing VAT divides by 1 + Kdv/100: a price of 120 with Kdv 20
                                // gives 120/1.2 = 100. This reverses the add step.
                                double brutTutar = 1 + (kdv / 100);

                                brmfiyat = brmfiyat / brutTutar;
                                item.SatirBirimFiyat = brmfiyat;
                                KalemHesapla(item);
                            });
                        }
                        else
                        {
                            foreach (var item in SiparisDetDataSource)
                            {
                                double kdv = item.Kdv;
                                double brmfiyat = item.SatirBirimFiyat;
                                double brutTutar = 1 + (kdv / 100);

                                brmfiyat = brmfiyat / brutTutar;
                                item.SatirBirimFiyat = brmfiyat;
                                KalemHesapla(item);
                            }
                        }
                        break;
                }
            }
            ToplamHesapla();
        }

        /// <summary>
        /// Reacts to a column edit, and every path except the early return ends in KalemHesapla. A
        /// unit change loads the stock's units and, if the typed unit is among them, takes its
        /// multiplier and sale price. Mik and Tutar set here are recomputed by KalemHesapla from
        /// quantity, multiplier and price.
        /// </summary>
        protected virtual async Task ChangeRowField(AlinanSiparisDetayResultModel row, string fieldName)
        {
            if (fieldName == "SatirBirim")
            {
                if (!row.StokId.HasValue) return;

                var adetBirimler = GetBirimler(row.StokId).ToList();

                if (adetBirimler.Any(l => l.a_1birim == row.SatirBirim))
                {
                    var birim = adetBirimler.First(l => l.a_1birim == row.SatirBirim);
                    row.SatirBirim = birim.a_1birim ?? "";
                    row.SatirBirimCarpan = Convert.ToDouble(birim.a_1brmcar);
                    row.SatirBirimFiyat = birim.a_sfiyat;
                    row.SatirBirimMiktar = row.SatirBirimMiktar;
                    row.Mik = row.SatirBirimFiyat * row.SatirBirimCarpan;
                    row.Tutar = row.SatirBirimFiyat * row.SatirBirimMiktar;
                    StateHasChanged();
                }
            }
            else if (fieldName == "DovTutHarcik")
            {
                double kur = row.DovKur;
                double dvTut = row.DovTut;

                // The foreign unit price times the rate gives the local unit price. KalemHesapla
                // then derives DovTutHarcik back from that price.
                row.SatirBirimFiyat = (row.DovTutHarcik * kur);
            }
            else if (fieldName == "IskTut")
            {
                // Turns a typed discount amount into a percent of the gross: IskTut 15 on Tutar
                // 200 gives 7.5. The value is capped at 100. With Tutar 0 the double division
                // gives a non-finite value, which the cap turns into 100 when positive.
                double iskTrc = row.IskTut / row.Tutar * 100;
                if (iskTrc > 100)
                {
                    iskTrc = 100;
                }
                row.Isk = iskTrc;
            }
            KalemHesapla(row);
        }
        /// <summary>
        /// Fills a line from the stock card (code, name, price, unit, VAT and discount rates) and
        /// from the order header (personnel, type, warehouse). "AnaBirim" matches no branch in
        /// ChangeRowField, so the call only recalculates the line. BrmFiy set here is later
        /// recomputed from SatirBirimFiyat and SatirBirimCarpan.
        /// </summary>
        protected virtual async Task StokSelected(AlinanSiparisDetayResultModel row, StokModel stok)
        {
            row.StokId = stok.id;
            row.StokAdi = stok.adi;
            row.SKod = stok.kod;
            row.BrmFiy = stok.a_sfiyat.GetValueOrDefault();
            row.SatirAciklama = stok.a_aadi;
            row.SatirBirim = stok.a_birim;
            row.Barkod = stok.a_barkod;
            row.GonderimTip = stok.a_gtipno;
            row.Kdv = stok.a_sakdvor.GetValueOrDefault();
            row.Isk = stok.a_sisk.GetValueOrDefault();
            row.Tutar = row.BrmFiy;
            row.PersonelId = this.Siparis.a_personel ?? 0;
            row.Tur = this.Siparis.a_tur;
            row.DepoId = this.Siparis.a_ambar_id ?? 0;
            row.AAadi = stok.a_aadi;
            row.AAcik = stok.a_acik;
            StateHasChanged();
            await ChangeRowField(row, "AnaBirim");
        }
        /// <summary>
        /// Adds the picked stocks, using the edited row's quantity for each, or 1 when that
        /// quantity is zero or negative. A single stock fills the edited row. With several, the
        /// first fills the edited row and each further stock gets a new row appended before
        /// KalemEkle fills it. The lines are then renumbered and the grid reloaded, which also
        /// happens for an empty list.
        /// </summary>
        protected virtual void StokSelected(List<StokModel> list, AlinanSiparisDetayResultModel model)
        {
            if (list.Count == 1)
            {
                KalemEkle(model, list.First(), model.SatirBirimMiktar <= 0 ? 1 : model.SatirBirimMiktar);
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {

                    AlinanSiparisDetayResultModel row = new AlinanSiparisDetayResultModel();
                    int sonKalemNo = 0;
                    int sira = 0;
                    if (SiparisDetDataSource.Count > 0)
                    {
                        // The maxima are recomputed each pass because rows are added inside the
                        // loop. For example, if the largest Sira is 5, the added rows get 6, 7 and
                        // so on. On the first pass the numbers are discarded because the edited
                        // row replaces the new one.
                        sonKalemNo = SiparisDetDataSource.Select(p1 => p1.Sirano).Max();
                    }
                    sonKalemNo++;

                    if (SiparisDetDataSource.Count > 0)
                    {
                        sira = SiparisDetDataSource.Select(p1 => p1.Sira).Max();
                    }
                    sira++;
                    row.Sira = sira;
                    row.Sirano = sonKalemNo;
                    if (i == 0)
                    {
                        row = model;
                    }
                    else
                    {
                        SiparisDetDataSource.Add(row);
                    }
                    KalemEkle(row, list[i], model.SatirBirimMiktar <= 0 ? 1 : model.SatirBirimMiktar);
                }
                SiparisSiraDuzelt(null);
                SiparisGrid?.Reload();
                SiparisGrid?.RefreshGrid();
            }


        }
        /// <summary>
        /// Works out one line's amounts and then refreshes the document totals. Only lines with a
        /// positive StokId are touched. A zero DovKur is set to 1 so that the foreign-currency
        /// divisions below have a divisor.
        /// </summary>
        protected virtual void KalemHesapla(AlinanSiparisDetayResultModel row)
        {

            if (row.StokId > 0)
            {
                double BirSatirdakiToplamTutar = 0;
                double tutarHesap = 0;
                double BirSatirdakiSkontoTutar = 0;
                double isk3 = 0;
                double indirim = 0;
                double gsisko = 0;
                double KdvTevora = 0;
                double BirSatirkiTutar = 0;
                double BirSatirdakiKdvTutar = 0;
                double BirSatirdakiAraToplam = 0;
                double BirSatirdakiNetTutar = 0;
                if (row.StokId == 0)
                {
                    row.Tutar = 0;
                    row.TutKdv = 0;
                    row.TutIsk = 0;
                    row.TutTop = 0;
                    row.Mik = 0;
                    row.BrmFiy = 0;
                    row.Kdv = 0;
                    row.Isk = 0;
                    row.SatirBirimMiktar = 0;
                    row.SatirBirimCarpan = 0;
                    row.SatirBirimFiyat = 0;
                    row.Indirim = 0;
                    row.DovTur = 0;
                    row.DovTut = 0;
                    row.DovKur = 0;
                }

                if (row.DovKur == 0)
                {
                    row.DovKur = 1;
                }

                // Quantity and price move from the line unit to the base unit: 2 boxes with
                // multiplier 12 at 240 per box give Mik 24 and BrmFiy 20.
                row.Mik = row.SatirBirimMiktar * row.SatirBirimCarpan;
                row.BrmFiy = row.SatirBirimFiyat / row.SatirBirimCarpan;
                row.SatirBirimFiyat = row.SatirBirimFiyat.Kurus(BASAMAK);

                var miktar = row.Mik;
                double brmfiyat = row.BrmFiy;
                var saKdv = row.Kdv;
                var sIsk = row.Isk;
                var sIsk1 = row.Isk1;
                var sIsk2 = row.Isk2;
                var sIsk3 = row.Isk3;
                var sIsk4 = row.Isk4;
                var sIsk5 = row.Isk5;
                indirim = row.Indirim;
                gsisko = row.GsIsko;
                KdvTevora = row.KdvTevora;




                // For type 54 the entered prices include VAT, so the base price is reduced by 1 +
                // Kdv/100, for example 120 at 20% to 100. tutarHesap keeps that factor for the
                // discount branch below.
                if (this.Siparis.a_tur == 54)
                {
                    tutarHesap = 1 + (saKdv / 100);
                    brmfiyat = (brmfiyat / tutarHesap);
                }
                else
                {
                    brmfiyat = brmfiyat;
                }

                BirSatirdakiToplamTutar = (miktar * brmfiyat);
                BirSatirdakiAraToplam = BirSatirdakiToplamTutar;
                BirSatirdakiToplamTutar = BirSatirdakiToplamTutar.Kurus(KBS);

                // With no Indirim amount, Isk is applied as a percent of the gross. An Indirim
                // amount is instead turned into a percent (Indirim 20 on gross 200 gives 10) and
                // stored in Isk. Indirim is then cleared so that later recalculations use the
                // percent.
                if (indirim == 0)
                {
                    BirSatirdakiSkontoTutar = (BirSatirdakiToplamTutar / 100) * sIsk;
                    BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(2);
                    BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;
                }
                else
                {
                    if (this.Siparis.a_tur == 54)
                    {
                        sIsk = indirim / ((BirSatirdakiToplamTutar * tutarHesap) / 100);
                    }
                    else
                    {
                        sIsk = indirim / (BirSatirdakiToplamTutar / 100);
                    }

                    BirSatirdakiSkontoTutar = (BirSatirdakiToplamTutar / 100) * sIsk;
                    BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(KBS);
                    BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;
                    row.Indirim = 0;
                    row.Isk = sIsk;
                }
                // Isk1 to Isk5 cascade, each applied to the net left after the earlier discounts.
                // With gross 100, Isk 10 and Isk1 10, the discount becomes 10 + 9 = 19 and the net
                // 81.
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar + (BirSatirdakiNetTutar / 100 * sIsk1);
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(KBS);
                BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar + (BirSatirdakiNetTutar / 100 * sIsk2);
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(KBS);
                BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar + (BirSatirdakiNetTutar / 100 * sIsk3);
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(KBS);
                BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar + (BirSatirdakiNetTutar / 100 * sIsk4);
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(KBS);
                BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar + (BirSatirdakiNetTutar / 100 * sIsk5);
                BirSatirdakiSkontoTutar = BirSatirdakiSkontoTutar.Kurus(KBS);
                BirSatirdakiNetTutar = BirSatirdakiToplamTutar - BirSatirdakiSkontoTutar;

                // GsIsko is a further rate on the net after the cascade, and its amount is kept
                // separately in GsIskt.
                if (gsisko != 0)
                {
                    isk3 = (BirSatirdakiNetTutar) / 100 * gsisko;
                    isk3 = isk3.Kurus(KBS);
                    row.GsIskt = isk3;
                }
                else
                {
                    isk3 = 0;
                    row.GsIskt = isk3;
                }

                BirSatirdakiNetTutar = BirSatirdakiToplamTutar - (BirSatirdakiSkontoTutar + isk3);

                // VAT is charged on the unrounded gross minus all discounts. Continuing the
                // example with amounts already at whole cents: (100 - 19)/100*20 = 16.2.
                BirSatirkiTutar = ((BirSatirdakiAraToplam - (BirSatirdakiSkontoTutar + isk3)) / 100) * saKdv;
                BirSatirkiTutar = BirSatirkiTutar.Kurus(KBS);

                // The total is gross + VAT - discounts = 97.2, and the net is 81. KdvTevora
                // percent of the VAT is withheld and taken off the total: at 50 that is 8.1,
                // leaving TutTop 89.1.
                tutarHesap = BirSatirdakiToplamTutar + BirSatirkiTutar - (BirSatirdakiSkontoTutar + isk3);

                BirSatirdakiNetTutar = tutarHesap - BirSatirkiTutar;
                BirSatirdakiKdvTutar = BirSatirkiTutar / 100 * KdvTevora;
                tutarHesap = tutarHesap - BirSatirdakiKdvTutar;
                row.Tutar = BirSatirdakiToplamTutar;
                row.KdvTut = BirSatirkiTutar;
                row.IskTut = BirSatirdakiSkontoTutar + isk3;
                row.TutTop = tutarHesap;
                // The foreign unit price uses BRF_BASAMAK digits when that is set, otherwise
                // BASAMAK.
                if (BRF_BASAMAK != 0)
                {
                    row.DovTutHarcik = (row.SatirBirimFiyat / row.DovKur).Kurus(BRF_BASAMAK);
                }
                else
                {
                    row.DovTutHarcik = (row.SatirBirimFiyat / row.DovKur).Kurus(BASAMAK);
                }
                row.DovTut = tutarHesap / row.DovKur;
                row.DovTut = row.DovTut.Kurus(KBS);

                // The VAT-inclusive unit price and the net per line unit are zeroed for a zero
                // quantity, and the latter also avoids a division by zero.
                if (miktar == 0)
                {
                    row.SbrmFykdv = 0;
                }
                else
                {
                    row.SbrmFykdv = (row.SatirBirimFiyat * (1 + row.Kdv / 100)).Kurus(BASAMAK);
                }
                row.Sataratop = BirSatirdakiNetTutar;
                row.NetBrmFiyat = row.SatirBirimMiktar == 0 ? 0 : BirSatirdakiNetTutar / row.SatirBirimMiktar;
                row.KdvTevtut = BirSatirdakiKdvTutar;
                row.DovTutHarcikTop = ((tutarHesap - BirSatirkiTutar) / row.DovKur);
                StateHasChanged();
                // The row is passed along so that the totals see its values even while it is still
                // being edited.
                ToplamHesapla(row);
            }
        }
        /// <summary>
        /// Sums all lines into the page's total fields. During an edit, currentRow replaces the
        /// line with the same Sira in a copy of the list, or is appended if new, because the grid
        /// may not have written it back yet. Lines with StokId 0 are skipped.
        /// </summary>
        protected virtual void ToplamHesapla(AlinanSiparisDetayResultModel? currentRow = null)
        {
            double kdvToplami = 0;
            double genelIsko = 0;
            double genelIskoOrani = 0;
            double KdvTevkifat = 0;
            double geneltoplam = 0;
            double aratoplam = 0;

            List<AlinanSiparisDetayResultModel> useList = SiparisDetDataSource.ToList();
            if (SiparisGrid.IsEditingNewRow() || SiparisGrid.IsEditing())
            {
                if (currentRow != null && useList.Where(l => l.Sira == currentRow.Sira).Any())
                {
                    useList.Remove(useList.Where(l => l.Sira == currentRow.Sira).First());
                    useList = useList.Append(currentRow).ToList();
                }
                else if (currentRow != null)
                {
                    useList = useList.Append(currentRow).ToList();
                }
            }

            foreach (var item in useList)
            {
                if (item.StokId != 0)
                {
                    kdvToplami += item.KdvTut;
                    genelIskoOrani += item.IskTut;
                    geneltoplam += item.TutTop;
                    // Kalan, the quantity still open (Mik minus Kapamik), is written onto each
                    // summed line here.
                    item.Kalan = item.Mik - item.Kapamik;
                    genelIsko += item.GsIskt;
                    KdvTevkifat += item.KdvTevtut;
                }
            }

            // TutTop already has the withholding taken off, so adding it back after removing VAT
            // gives the net. In the example, 89.1 - 16.2 + 8.1 = 81.
            aratoplam = geneltoplam - kdvToplami + KdvTevkifat;
            genelIskoOrani = genelIskoOrani.Kurus(KBS);
            kdvToplami = kdvToplami.Kurus(KBS);
            geneltoplam = geneltoplam.Kurus(KBS);
            aratoplam = aratoplam.Kurus(KBS);
            KdvTevkifat = KdvTevkifat.Kurus(KBS);

            // toplam adds all discounts back to the net (81 + 19 = 100). kiskontotoplam is the
            // line discounts without the general discount.
            this.toplam = aratoplam + genelIskoOrani;
            this.kiskontotoplam = genelIskoOrani - genelIsko;
            this.giskontotoplam = genelIsko;
            this.aratoplam = aratoplam;
            this.kdvtoplami = kdvToplami;
            this.tevkifattutari = KdvTevkifat;
            this.geneltoplam = geneltoplam;
            // A null a_dkur counts as rate 1, so the foreign total then equals the grand total.
            this.doviztop = this.geneltoplam / this.Siparis.a_dkur.GetValueOrDefault(1);

            StateHasChanged();
        }
        /// <summary>
        /// Fetches the units and multipliers for a stock, waiting for the API result. A null
        /// stokId, a non-OK status or a non-approval DURUM gives an empty list, and ChangeRowField
        /// then leaves the line's unit fields as they are.
        /// </summary>
        protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
        {
            if (stokId.HasValue)
            {
                var result = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", stokId.ToString() ?? ""));
                if (result.Status == HttpStatusCode.OK)
                {
                    var results = result.Response;
                    if (results?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ONAY))
                    {
                        return results?.ICERIK?.ToList() ?? [];
                    }
                }
            }
            return [];
        }
        #endregion
    }
}
