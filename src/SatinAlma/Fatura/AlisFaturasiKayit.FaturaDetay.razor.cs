/*
 * Manages the detail lines of a purchase invoice page. It loads the lines from the API and derives
 * their amounts. It deletes lines, recording deleted saved lines in AFatSilinenler, and renumbers
 * them. It runs the grid's context-menu actions: inserting a row, refreshing prices, copying one
 * row's values to all rows, adding or removing VAT, and selecting rows. It also opens the extra
 * notes. FaturaDetDataSource is the list behind FaturaGrid, and AFat.faturaSatirlari holds the
 * invoice's stored lines, matched to grid lines by sira. Deletion, insertion and value copying
 * first commit any pending grid edit, recalculate changed lines with KalemHesapla, and refresh
 * totals with ToplamHesapla.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Interface;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using DevExpress.Data.Summaries;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.SatinAlma.Fatura
{
    public partial class AlisFaturasiKayit : ComponentBase, Components.Interface.ITabLayoutPage
    {
        #region Veri Yukleme

        protected virtual void GetFaturaDetay()
        {
            // A new invoice has no stored lines: the copy turns the loaded invoice into one (a_id 0) at
            // its first render, which may come before the page's creation ends here.
            if (AFat.a_id == 0) return;
            // Lines are fetched by the invoice's a_id and a_tur. A non-OK status, a DURUM other
            // than the success message, or a null ICERIK all end at the error toast below.
            var result = Api.Send<List<AlisFaturasiDetayModel>>(EndPoints.GetAlisFaturasiDetay, new { f_no = AFat.a_id, f_tip = AFat.a_tur });
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage<NUMARATOR>(NUMARATOR.Success) && result.Response.ICERIK != null)
                {
                    // The fetched list replaces the grid's data, and each line is then completed
                    // in place.
                    FaturaDetDataSource = result.Response.ICERIK;
                    FaturaDetDataSource.ForEach(async item =>
                    {
                        //Tutar  Sorgu
                        item.stutar = item.smik * item.sfiyat;
                        //Döviz Tutar ariç
                        item.sdovtutharic = item.sdovtut / (1 + item.skdvo / 100) / item.smik;
                        // This uses sdovtut as stored, before the currency switch below may
                        // overwrite it. Example: sdovtut 118, skdvo 18 and smik 2 give 118 / 1.18
                        // / 2 = 50, which Kurus then rounds with KBS.
                        item.sdovtutharic = item.sdovtutharic.Kurus(KBS);
                        // An empty sabirim falls back to sbrm with a multiplier of 1, so the
                        // line's unit is its base unit.
                        if (item.sabirim != "")
                        {
                            item.sabirim = item.sabirim.Trim();
                        }
                        else
                        {
                            item.sabirim = item.sbrm.Trim();
                            item.sbrmcarp = 1;
                        }
                        // A zero quantity zeroes the VAT-inclusive unit price and the net unit
                        // price. Otherwise sbrmfykdv is sbrmfiy times 1 + skdvo/100.
                        if (item.smik == 0)
                        {
                            item.sbrmfykdv = 0;
                        }
                        else
                        {
                            item.sbrmfykdv = item.sbrmfiy * (1 + item.skdvo / 100);
                        }
                        if (item.smik == 0)
                        {
                            item.a_brmnetfiy = 0;
                        }

                        // doviz tipine göre
                        switch (item.sdovtur)
                        {
                            // Currency type 0 is the local currency. The currency amount equals
                            // the line total at a rate of 1, and the name comes from Doviz when it
                            // is loaded.
                            case 0:
                                item.sdovadi = Doviz?.kod ?? "";
                                item.sdovtut = item.stutar;
                                item.sdovkur = 1;
                                break;

                            default:
                                if (item.sdovkur == 0)
                                {
                                    item.sdovkur = 1;
                                }
                                if (item.sdovtut == 0)
                                {
                                    // A missing currency amount is derived from the local total.
                                    // Example: stutar 300 at rate 30 gives 10.
                                    item.sdovtut = item.stutar / item.sdovkur;
                                }
                                break;
                        }

                        // Recalculation and re-rendering are queued on the component's dispatcher.
                        // Their tasks are discarded, so they run after this loop and not inside
                        // it.
                        _ = InvokeAsync(() => KalemHesapla(item));
                        _ = InvokeAsync(StateHasChanged);
                    });
                    // Success returns here, so the error toast is reached only by the failure
                    // paths.
                    return;
                }
            }
            Toast?.ShowError(Localizer["faturadetaybilgilerineerisilemedi"]);
        }

        protected virtual async void DeleteFatDet(int index)
        {
            if (BelgeKilit)
            {
                return;
            }

            // A row still in edit mode is saved first, so the item read at the index reflects the
            // committed edit.
            if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
            {
                await FaturaGrid?.SaveChangesAsync();
            }

            var item = (AlisFaturasiDetayModel)FaturaGrid.GetDataItem(index);

            // A line whose sira matches a stored invoice line is a saved line. It is removed only
            // if its itur is nonzero and equals the invoice type, or its sid is 0. Any other saved
            // line stays and an error is shown.
            if (AFat.faturaSatirlari.Where(f => f.a_sira == item.sira).Any())
            {
                bool tur = false;
                if (item.itur != 0 && AFat.a_tur == item.itur)
                {
                    tur = true;
                }
                else if (item.sid == 0) // irsaliya olmadan eklenmiş
                {
                    tur = true;
                }
                else
                {
                    tur = false;
                }

                if (tur)
                {
                    AFatSilinenler.Add(item);
                    FaturaDetDataSource.Remove(item);
                    FaturaSiraDuzelt(null);
                }
                else
                {
                    Toast?.ShowError(Localizer["bagliirsaliyesatirlarisilinemez"]);
                }
            }
            else
            {
                FaturaDetDataSource.Remove(item);
            }
            // Totals are recomputed even when the deletion was refused.
            ToplamHesapla();
        }

        /// <summary>
        /// Same rules as the index overload, but takes the line itself. It also clears the grid
        /// selection, since the removed item may have been selected.
        /// Grid_ContextMenu_SecilenleriSil calls it once per selected line.
        /// </summary>
        protected virtual async void DeleteFatDet(AlisFaturasiDetayModel item)
        {
            if (BelgeKilit)
            {
                return;
            }
            if (FaturaGrid?.IsEditing() ?? false)
            {
                await FaturaGrid.SaveChangesAsync();
            }

            if (AFat.faturaSatirlari.Where(f => f.a_sira == item.sira).Any())
            {
                bool tur = false;
                if (item.itur != 0 && AFat.a_tur == item.itur)
                {
                    tur = true;
                }
                else if (item.sid == 0) // irsaliye olmadan eklenmiş olan
                {
                    tur = true;
                }
                else
                {
                    tur = false;
                }

                if (tur)
                {
                    AFatSilinenler.Add(item);
                    FaturaDetDataSource.Remove(item);
                    FaturaSiraDuzelt(null);
                }
                else
                {
                    Toast?.ShowError(Localizer["bagliirsaliyesatirlarisilinemez"]);
                }
            }
            else
            {
                FaturaDetDataSource.Remove(item);
            }
            FaturaGrid.DeselectDataItem(item);
            await FaturaGrid.DeselectAllAsync();
            ToplamHesapla();
        }

        /// <summary>
        /// Renumbers the display order sirano as 1..n in list order, leaving sira untouched because
        /// sira ties lines to stored rows. A row given here that is not in the list gets n+1.
        /// Example: three lines become 1, 2 and 3, and the row becomes 4.
        /// </summary>
        protected virtual void FaturaSiraDuzelt(AlisFaturasiDetayModel? row = null)
        {
            int sira = 1;
            foreach (var item in FaturaDetDataSource)
            {
                item.sirano = sira++;
            }
            if (row != null)
            {
                row.sirano = sira++;
            }
        }

        #endregion

        #region Grid-FaturaDet
        protected async virtual Task Grid_ContextMenu_ArayaSatirEkle(int index)
        {
            if (FaturaGrid != null)
            {
                // Pending edits are committed first so the insert position still points at the
                // clicked row.
                await FaturaGrid.SaveChangesAsync();
            }

            // The new row goes right after the clicked row. Taking sira as max + 1 over current and
            // deleted lines keeps it unique and unmatched by any saved line, so deleting it later
            // needs no delivery-note check.
            // The list must not be empty, because Max throws on an empty sequence.
            FaturaDetDataSource.Insert(index + 1, new AlisFaturasiDetayModel { sira = FaturaDetDataSource.Concat(AFatSilinenler).Max(l => l.sira) + 1 });
            // Display numbers are redone so the inserted row and every row after it get
            // consecutive sirano values.
            FaturaSiraDuzelt(null);
            FaturaGrid?.Reload();
            StateHasChanged();
        }

        protected virtual void Grid_ContextMenu_FiyatGuncelle(int tur)
        {
            // Only selected lines are repriced. With no selection nothing is sent.
            var selected = FaturaGrid?.GetSelectedDatas<AlisFaturasiDetayModel>() ?? [];
            if (selected.Count > 0)
            {
                var ids = selected.Select(l => l.sid.GetValueOrDefault());
                FaturaFiyatGuncelleRequest request = new()
                {
                    tur = tur,
                    stok = ids.ToList()
                };
                // tur selects the price source on the server. A failed status or DURUM leaves
                // every line unchanged and shows no message.
                var result = Api.Send<List<StokFiyatListesi>>(EndPoints.FaturaFiyatGuncelle, request);
                if (result.Status == System.Net.HttpStatusCode.OK)
                {
                    if (result.Response?.DURUM == EnumsHelper.GetMessage<NUMARATOR>(NUMARATOR.Success))
                    {
                        foreach (var stok in selected)
                        {
                            // Each selected line is updated with the price of its own stock. A
                            // missing sid was sent as 0.
                            var fiyat = result.Response.ICERIK?.FirstOrDefault(l => l.stok_id == stok.sid.GetValueOrDefault());
                            if (stok != null && fiyat != null)
                            {
                                double tutar = fiyat.fiyat;
                                // A kdvdh of "D" makes the price be divided by 1 + skdvo/100
                                // before use.
                                if (fiyat.kdvdh == "D")
                                {
                                    tutar /= (1 + (stok.skdvo / 100));
                                }

                                // fiyat is non-null here, so these fallbacks apply only when the
                                // response fields themselves are null.
                                stok.sdovtur = fiyat?.doviz_id ?? 0;
                                stok.sdovadi = fiyat?.doviz_adi ?? "TRY";
                                stok.sdovkur = fiyat?.doviz_kur ?? 1;
                                stok.sdovtutharic = tutar;
                                // The local unit price is the currency price times the rate.
                                // Example: 10 at rate 30 gives 300.
                                stok.sbrmfiy = tutar * stok.sdovkur;
                                KalemHesapla(stok);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Removes the collection or delivery-note row shown at that visible index from its own
        /// list.
        /// </summary>
        protected virtual void DeleteTahsilatDet(int index)
        {
            TahsilatDataSource.Remove((ReceteDetModel)TahsilatGrid?.GetDataItem(index));
        }

        protected virtual void DeleteIrsaliyeDet(int index)
        {
            IrsaliyeDataSource.Remove((ReceteDetModel)IrsaliyeGrid?.GetDataItem(index));
        }

        protected virtual async Task Grid_ContextMenu_DegeriYay(string deger, int visibleIndex)
        {
            if (FaturaGrid.IsEditingNewRow() || FaturaGrid.IsEditing())
            {
                await FaturaGrid?.SaveChangesAsync();
            }

            // The row at visibleIndex is the source, and the chosen field group is copied into
            // every line, the source included. An unrecognised deger, such as kdvekle, copies
            // nothing but still recalculates each line.
            var selectedData = FaturaGrid?.GetDataItem(visibleIndex) as AlisFaturasiDetayModel;
            if (selectedData != null)
            {
                foreach (var item in FaturaDetDataSource)
                {
                    switch (deger)
                    {
                        case "miktar":
                            item.sbrmmik = selectedData.sbrmmik;
                            break;

                        case "brmfiy":
                            item.sbrmfiy = selectedData.sbrmfiy;
                            break;

                        case "kdv":
                            item.skdvo = selectedData.skdvo;
                            break;

                        // The discount case copies all six discount rates together.
                        case "isk":
                            item.sisko = selectedData.sisko;
                            item.sisko1 = selectedData.sisko1;
                            item.sisko2 = selectedData.sisko2;
                            item.sisko3 = selectedData.sisko3;
                            item.sisko4 = selectedData.sisko4;
                            item.sisko5 = selectedData.sisko5;
                            break;

                        case "ack":
                            item.sack = selectedData.sack;
                            break;

                        case "dbrmfiy":
                            item.sdovtutharic = selectedData.sdovtutharic;
                            break;

                        case "dkur":
                            item.sdovkur = selectedData.sdovkur;
                            break;
                    }

                    KalemHesapla(item);
                }
            }

            if (deger == "kdvekle" || deger == "kdvcikar")
            {
                var selectedRows = FaturaGrid?.GetSelectedDatas<AlisFaturasiDetayModel>() ?? [];
                // With more than one selected row, only those rows change. With one or none, the
                // change applies to every line.
                bool bChecked = selectedRows.Count > 1;
                switch (deger)
                {
                    case "kdvekle":
                        if (bChecked)
                        {
                            selectedRows.ForEach((item) =>
                            {
                                double fSKDV = item.skdvo;
                                double fFiyat = item.sbrmfiy;
                                // Adding VAT increases the unit price by its rate. Example: 100 at
                                // 18 becomes 100 + 18 = 118.
                                double fTutar1 = (fFiyat / 100) * fSKDV;
                                fFiyat += fTutar1;
                                item.sbrmfiy = fFiyat;
                                KalemHesapla(item);
                            });
                        }
                        else
                        {
                            foreach (var item in FaturaDetDataSource)
                            {
                                double fSKDV = item.skdvo;
                                double fFiyat = item.sbrmfiy;
                                double fTutar1 = (fFiyat / 100) * fSKDV;
                                fFiyat += fTutar1;
                                item.sbrmfiy = fFiyat;
                                KalemHesapla(item);
                            }
                        }
                        break;

                    case "kdvcikar":
                        if (bChecked)
                        {
                            selectedRows.ForEach((item) =>
                            {
                                double fSKDV = item.skdvo;
                                double fFiyat = item.sbrmfiy;
                                // Removing VAT divides by 1 + rate/100. Example: 118 at 18 becomes
                                // 118 / 1.18 = 100.
                                double fOran = (100 + fSKDV) / 100;
                                fFiyat /= fOran;
                                item.sbrmfiy = fFiyat;
                                KalemHesapla(item);
                            });
                        }
                        else
                        {
                            foreach (var item in FaturaDetDataSource)
                            {
                                double fSKDV = item.skdvo;
                                double fFiyat = item.sbrmfiy;
                                double fOran = (100 + fSKDV) / 100;
                                fFiyat /= fOran;
                                item.sbrmfiy = fFiyat;
                                KalemHesapla(item);
                            }
                        }
                        break;
                }
            }
            // Totals are refreshed once after every kind of change.
            ToplamHesapla();
        }

        protected async virtual Task Grid_ContextMenu_TumSatirlariSec()
        {
            if (FaturaGrid != null)
            {
                // Selecting all rows sets up the selected-rows actions such as deletion, repricing
                // and VAT changes.
                await FaturaGrid.SelectAllAsync();
            }
        }

        protected async virtual Task Grid_ContextMenu_TumSatirlariBirak()
        {
            if (FaturaGrid != null)
            {
                await FaturaGrid.DeselectAllAsync();
            }
        }

        protected virtual void Grid_ContextMenu_SecilenleriSil()
        {
            // Each selected line goes through the item overload, so the lock and the saved-line
            // rules apply to each line separately.
            if ((FaturaGrid?.GetSelectedDataItems()?.Count ?? 0) > 0)
            {
                var selected = FaturaGrid.GetSelectedDatas<AlisFaturasiDetayModel>();
                foreach (var item in selected)
                {
                    DeleteFatDet(item);
                }
            }
        }

        #endregion

        #region EkNotlar
        protected virtual void EkNotlarAc()
        {
            // Notes are tied to a stored invoice, so an invoice without a_id or a_tur gets the
            // error toast instead.
            if (AFat.a_id != 0 && AFat.a_tur != 0)
            {
                EkNotlar?.Init(AFat.a_id, AFat.a_tur);
            }
            else
                Toast?.ShowError(Localizer["belgeyikaydediniz"]);
        }
        #endregion


    }
}
