/*
 * Grid and header event handlers for the quote page. They delete the selected lines, open a blank
 * stock card, give a new grid row defaults taken from the quote header, compute the margin when
 * the focused row changes, and confirm a status change before saving.
 */
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.SatisDagitim.Components;
using Client.Pages.Stok.StokKart;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Grid;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using BYMModels.Enums;
using BYMModels.Models.Api;
using System.Linq;

namespace Client.Pages.SatisDagitim.Teklifler;

public partial class VerilenTeklifYeni
{
    /// <summary>
    /// Returns false when the user declines or when the selection is null. It returns true when
    /// rows were removed, and also when the grid is null.
    /// </summary>
    private async Task<bool> TeklifSil()
    {
        if (TeklifGrid != null)
        {
            var SelectedDetailAnswer = await MessageBox.ShowQuestion(Localizer["detaylarsilinecektemininmisiniz"], Localizer["dikkat"]);
            if (SelectedDetailAnswer == DialogResult.Yes)
            {
                var SelectedGridData = TeklifGrid?.GetSelectedDatas<VerilenTeklifDetayResultModel>();
                if (SelectedGridData != null)
                    foreach (var item in SelectedGridData)
                    {
                        // Matched by reference, so the same item is removed through the grid's
                        // RemoveRowAsync, one row at a time.
                        var SelectedRow = TeklifDetDataSource.FirstOrDefault(x => x == item);
                        await TeklifGrid!.RemoveRowAsync(SelectedRow!);
                    }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Opens the stock card in insert mode.
    /// </summary>
    private async Task DetHizEkleDateTime_StokClick()
    {
        var layout = TabPageManager.GetTabLayout();
        if (layout != null)
            await layout.OpenPage<Stok>(("letInsert", true));
    }

    /// <summary>
    /// The header's branch and warehouse must be set, because casting a null value to long or int
    /// throws. Units default to "AD", multipliers to 1, discounts to "%0" and amounts to zero.
    /// </summary>
    private async Task Det_StartEditingNewRow(GridEditNewItemEventArgs e)
    {
        VerilenTeklifDetayResultModel clearModel = new()
        {
            skdvli = false,
            saktrecno = 0,
            stip = 0,
            sipkonsinyemi = 0,
            ssipbirimkatsayi = 1,
            sbrmcarp = 1,
            a_tur = Teklif!.a_tur,
            a_kod = Teklif.a_kod,
            a_sube_id = (long)Teklif.a_sube_id!,
            a_depno = (int)Teklif.a_depno!,
            a_tarih = Teklif.a_tarih,
            sabirim = "AD",
            sdepno = (int)Teklif.a_depno!,
            sbrmfiy = 0,
            scari_kodu = Teklif.carikod,
            scari_unvan1 = Teklif.a_unvan1,
            sbrm = "AD",
            sfiyat = 0,
            smik = 0,
            stutar = 0,
            scari_sormst = 0,
            sdovtipi = 0,
            sdisticsatir = 0,
            iskonto1 = "%0",
            iskonto2 = "%0",
            skar = 0,
            sfiyatfarkli = 0,
            sbrmdeg = 1,
            sdoviz = true,
            sgrupno = -1,
            skdvo = 0,
            skdvt = 0,
            sbayino = -1,
            alacakHesapTipi = -1,
            borcHesapTipi = -1,
            aa_ytlfiyati = 0,
            parti = "-",
            adresKodu = "",
            adresAdi = "",
            tip = 0,
            a_altUstTipi = 0,
            a_chs_id = Teklif.a_chs_id,
            a_fl_id = Teklif.a_fl_id,
            a_sadece_doviz = Teklif.a_sadece_doviz,
            perid = Teklif.a_personel,
            a_doc_no = Teklif.a_doc_no,
        };
        // saktrecno is 0 here, so the line always receives the next sequence number.
        TeklifSiraDuzelt(clearModel);
        // The defaults become the grid's new item. The sequence number is set before that.
        e.NewItem = clearModel;
        // Address records are loaded for the quote customer's code.
        await AdresKayitlariGetir(((VerilenTeklifDetayResultModel)e.NewItem!).scari_kodu!);
    }

    private async Task TeklifGridFocusedRowChanged(GridFocusedRowChangedEventArgs args)
    {
        if (TeklifGrid == null)
            return;
        var model = args.DataItem as VerilenTeklifDetayResultModel;
        if (model != null)
        {
            await AdresKayitlariGetir(model.scari_kodu!);

            double kar = 0;
            // With a list price, skar is the discount below the list: sbrmfiy 80 and sbrmliste 100
            // give 20. Otherwise, with aa_ytlfiyati set, skar is the markup over it: sfiyat 120
            // and aa_ytlfiyati 100 give 20. A null sbrmliste throws on the cast.
            if ((model.stip == 0 && (double)model.sbrmliste! != 0 && model.aa_ytlfiyati != 0) || (double)model.sbrmliste! != 0 && model.stip == 1)
            {
                kar = ((((double)model.sbrmfiy! / ((double)model.sbrmliste! / 100)) - 100) * -1);
            }
            else if ((double)model.sbrmliste! == 0 && model.aa_ytlfiyati != 0 || (double)model.aa_ytlfiyati! != 0)
            {
                kar = (((double)model.sfiyat! / ((double)model.aa_ytlfiyati! / 100)) - 100);
            }
            // The margin is stored in the model and in the focused row's cell only when the list
            // price or aa_ytlfiyati is nonzero; the cell update is not awaited.
            if (model?.sbrmliste != 0 || model?.aa_ytlfiyati != 0)
            {
                model!.skar = kar;
                _ = TeklifGrid.SetCellValueAsync(TeklifGrid.FocusedRowVisibleIndex, "skar", kar);
            }
        }
    }

    private async Task BelgeDurum_ValueChanged()
    {
        // Asks for confirmation only when the status becomes 1 in an unlocked document. Cancel
        // resets the status to InProgress and skips saving; any other answer saves.
        if (Teklif.a_durum == 1 && BelgeKilit == false)
        {
            var dialogResult = await MessageBox!.ShowQuestion(Localizer["belgedurumuonayladegistiriliyor"], "Soru");
            if (dialogResult == DialogResult.Cancel)
            {
                Teklif.a_durum = (int?)DocumentStatusEnum.InProgress;
                return;
            }
        }
        KaydetYap();
    }
}
