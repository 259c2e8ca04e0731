/*
 * Handles stock code entry and row deletion on the quote grid. When the skod cell loses focus or
 * its lookup value changes, the typed code is matched in StokCustomEditData and passed to
 * stok_func together with the page-level Miktar. SatirSil removes the selected rows after
 * confirmation and recomputes the totals. StokYeniRender recomputes the focused line's net price
 * and total, and FiyatAcKontrol can then open the stock card.
 */
using BYMModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok.StokKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using BYMModels.Enums;
using System.Linq;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni
{
    /// <summary>
    /// Runs only for the skod column and only in an unlocked document. A code that is not found
    /// passes null, which makes stok_func offer a new stock card.
    /// </summary>
    async Task Grid_StockBlur()
    {
        if (BelgeKilit)
            return;
        var act = TeklifGrid?.FocusedColumn;
        if (act?.FieldName == "skod")
        {
            StokModel? guncellenenModel = StokCustomEditData.FirstOrDefault(x => x.kod == act.GetEditorDisplayText());
            var model = TeklifGrid?.GetEditContext().Model as VerilenTeklifDetayResultModel;
            stok_func(guncellenenModel!, model!, Miktar);
        }
    }

    /// <summary>
    /// If the line has a customer code and a warehouse, Act becomes "_" plus the warehouse number,
    /// so sdepno 3 gives "_3". Without a customer code, Isle runs instead.
    /// </summary>
    private async Task Col_StockCustomEditDataChanged(Func<string?, Task> setValue)
    {
        var act = TeklifGrid?.FocusedColumn;
        var model = TeklifGrid?.GetEditContext().Model as VerilenTeklifDetayResultModel;
        if (model?.scari_kodu != null && model.scari_kodu != "")
        {
            if (model.sdepno != null)
            {
                Act = $"_{model.sdepno}";
            }
        }
        else
        {
            Isle();
        }

        if (act?.FieldName == "skod")
        {
            StokModel? guncellenenModel = StokCustomEditData.FirstOrDefault(x => x.kod == act.GetEditorDisplayText());
            // The matched code is written back to the cell before the line is filled; it is null
            // if the code is not found.
            await setValue(guncellenenModel?.kod);
            stok_func(guncellenenModel!, model!, Miktar);
        }
        else
        {
            // A change in any column other than skod goes to the delete confirmation for the
            // selected rows.
            await SatirSil();
        }
    }

    private async Task Grid_KontrolluSatirSil()
    {
        await SatirSil();
    }

    /// <summary>
    /// Selected items are removed straight from the data source rather than through the grid.
    /// Nothing changes if the grid is null or the answer is not Yes.
    /// </summary>
    private async Task SatirSil()
    {
        if (TeklifGrid != null)
        {
            var SelectedMessage = await MessageBox!.ShowQuestion(Localizer["satirisilinecektemininmisiniz"], "Soru");
            if (SelectedMessage == DialogResult.Yes)
            {
                var SelectedGridData = TeklifGrid?.GetSelectedDatas<VerilenTeklifDetayResultModel>();
                if (SelectedGridData != null)
                {
                    foreach (var item in SelectedGridData)
                    {
                        TeklifDetDataSource.Remove(item);
                    }

                    await ToplamHesapla(null);
                }
            }
        }
    }

    /// <summary>
    /// Stops silently when sid is null, or when sid is nonzero but skod is empty. A quantity of 0
    /// shows an error. Otherwise, with exactly one selected row or in cell edit mode, it posts the
    /// editor and sets sid to the id of the stock whose code matches in StokDataSource.
    /// </summary>
    void StokKodFiyatGetirTeklif()
    {
        if (TeklifGrid != null)
        {
            var selectedDatas = TeklifGrid.GetSelectedDatas<VerilenTeklifDetayResultModel>();
            var teklifmodel = TeklifGrid.GetEditContext().Model as VerilenTeklifDetayResultModel;
            if (teklifmodel?.sid == null)
            {
                return;
            }
            else if (teklifmodel.sid != 0 && teklifmodel.skod == "")
            {
                return;
            }
            else if (teklifmodel.smik == 0)
            {
                Toast?.ShowError(Localizer["belgekalemicinmiktarbelirleyiniz"]);
                return;
            }

            if (selectedDatas?.Count == 1 || TeklifGrid.GetEditMode() == GridEditMode.EditCell)
            {
                TeklifGrid.PostEditor();
                StateHasChanged();
                if (StokDataSource != null)
                {
                    var StokSettings = StokDataSource.FirstOrDefault(x => x.kod == teklifmodel!.skod);
                    AciklamaKontrol = false;
                    if (StokSettings != null)
                    {
                        // The editor update is started but not awaited.
                        _ = TeklifGrid.SetEditorValueAsync("sid", StokSettings.id);
                    }
                }
            }
        }
    }

    /// <summary>
    /// stipi chooses the conversion: 0 multiplies by sdovkur, 1 divides by it, 2 keeps the price.
    /// Each then divides by 1 + skdvo/100 when skdvli is set, so 118 at 18% with stipi 2 gives 100.
    /// Any other stipi leaves the price at 0, so the total is 0 and sfiyat stays as it was.
    /// </summary>
    private async void StokYeniRender(VerilenTeklifDetayResultModel model)
    {
        double BirimFiyatSonuc, Toplam;
        double? Kdvli;
        double? Tevkifat;
        var tip = model?.stip;
        BirimFiyatSonuc = Toplam = 0;
        if (model?.skdvli == true)
        {
            Kdvli = 1 + ((double?)model.skdvo! / 100);
        }
        else
        {
            Kdvli = 1;
        }
        if (model?.a_tevsataktif != null && model?.a_tevsataktif != 0)
        {
            Tevkifat = ((double?)model!.a_kdvtevora! / 100);
        }
        else
        {
            Tevkifat = 1;
        }
        switch (model!.stipi)
        {
            case 0: //Acılan Dövizden Yerel Doviz Dönecek
                BirimFiyatSonuc = (double)model.sbrmfiy!;
                BirimFiyatSonuc = BirimFiyatSonuc * (double)model.sdovkur!;
                BirimFiyatSonuc = BirimFiyatSonuc / Kdvli!.Value;
                model!.sfiyat = BirimFiyatSonuc;
                break;
            case 1: //Yerel Doviz Aciliyormus Acılan Dövize Cevirilecek
                BirimFiyatSonuc = (double)model.sbrmfiy!;
                BirimFiyatSonuc = BirimFiyatSonuc / (double)model.sdovkur!;
                BirimFiyatSonuc = BirimFiyatSonuc / Kdvli!.Value;
                model!.sfiyat = BirimFiyatSonuc;
                break;
            case 2: //Doviz Cevrilmesine Gerek yok
                BirimFiyatSonuc = (double)model.sbrmfiy!;
                BirimFiyatSonuc = BirimFiyatSonuc / Kdvli!.Value;
                model!.sfiyat = BirimFiyatSonuc;
                break;
            default:
                break;
        }
        // The total uses the page-level Miktar and is divided by a_kdvtevora/100 when withholding
        // is active, otherwise by 1. For example, 100 × 2 with no withholding gives 200.
        Toplam = BirimFiyatSonuc * Miktar;
        Toplam = Toplam / Tevkifat!.Value;
        model!.smik = Miktar;
        model.stutar = Toplam;

        // The line is written at the focused row's visible index.
        TeklifGrid?.SetRowValue(TeklifGrid.FocusedRowVisibleIndex, model);
        _ = TeklifGrid.ApplyCellTextToEditorAsync();
        await FiyatAcKontrol();
        await ToplamHesapla(null);
    }

    /// <summary>
    /// Opens the stock card, with the selected sales and purchase price indexes, only when the
    /// quote parameter for this is on and the edited line has a nonzero sid.
    /// </summary>
    async Task FiyatAcKontrol()
    {
        var model = TeklifGrid?.GetEditContext().Model as VerilenTeklifDetayResultModel;
        if (model != null)
        {
            if (parametreler.GetTeklifFiyatAc())
            {
                var layout = TabPageManager.GetTabLayout();
                if (model!.sid != null && model.sid != 0)
                {
                    if (layout != null)
                        await layout.OpenPage<Stok>(("id", model.sid), ("satisFiyatIndex", SelectedSatisFiyat), ("alisFiyatIndex", SelectedAlisFiyat));
                }
            }
        }
    }
}
