/*
 * Backs a Blazor page that edits a recipe held in `ModelObject` together with three in-memory
 * lists: `ReceteDetDataSource`, `ReceteMamulDataSource` and `RotaYonetimiDataSource`. These lists
 * are edited through DevExpress grids (`grid`, `grid2`). Handlers fill defaults on new rows, write
 * saved rows back into the matching list, and then rerun `CalcReceteMamul` and `CalcMamulMaliyet`
 * so the totals on `ModelObject` follow every change. Exchange rates and units are fetched lazily
 * through `Api.Send` and cached in fields. Popup selections run queued callbacks once and then
 * drop them.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Providers;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.Recete;

public partial class ReceteKayit : ComponentBase, Client.Components.Interface.ITabLayoutPage, IDisposable
{
    /// <summary>
    /// Lazily reads the EUR and USD `mbsatis` rates from the currency list and caches the pair,
    /// setting `dovizkurlarChecked` so later reads skip the API.
    /// </summary>
    protected virtual (double? Usd, double? Euro) DovizKurlar
    {
        get
        {
            if (dovizkurlarChecked)
                return dovizKurlar;
            var response = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                (double? Usd, double? Euro) result = (0, 0);
                // If a code appears twice, the later entry wins; a code that is missing keeps its
                // starting value of 0.
                foreach (var dovizIceriks in response.Response?.ICERIK ?? [])
                {
                    if (dovizIceriks.kod == "EUR")
                        result.Euro = dovizIceriks.mbsatis;
                    else if (dovizIceriks.kod == "USD")
                        result.Usd = dovizIceriks.mbsatis;

                }
                dovizkurlarChecked = true;
                return dovizKurlar = result;

            }
            // A failed response is not cached, so the next read calls the API again.
            return (0, 0);


        }
    }
    /// <summary>
    /// Both properties go through `DovizKurlar`, so after the first successful fetch they cost no
    /// further calls.
    /// </summary>
    protected virtual double? USDKur => DovizKurlar.Usd;
    protected virtual double? EURKur => DovizKurlar.Euro;

    protected virtual List<StokBirimModel> Birimler
    {
        get
        {
            // A non-null `birimler` ends the lookup; a failed call returns a new empty list
            // without storing it, so the fetch is retried.
            if (birimler != null) return birimler;
            var response = Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList);
            if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                return birimler = response.Response?.ICERIK ?? [];
            }
            return [];
        }
    }

    private void ChangedFilterValue(string data)
    {

    }

    /// <summary>
    /// Drops the queued callbacks without invoking them.
    /// </summary>
    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }

    /// <summary>
    /// Popup İşlemleri
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        // Callbacks are awaited one by one in queue order and then cleared, so each queued
        // callback runs for a single selection; if one throws, the clear is never reached.
        foreach (var item in PageSelectBox_PopupSelectFunctions)
        {
            await item.Invoke(data);
        }
        PageSelectBox_PopupSelectFunctions.Clear();
    }


    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);
    }
    /// <summary>
    /// For a new `ReceteMamulModel`, a `sira_no` of 0 becomes the highest existing number plus one.
    /// For example, existing 1 and 3 give 4, and an empty list gives 1.
    /// </summary>
    protected virtual async Task Grid_CustomizeEditModelReceteDet(GridCustomizeEditModelEventArgs e)
    {

        if (e.IsNew)
        {
            var editModel = (ReceteMamulModel)e.EditModel;
            var max_sira = editModel.sira_no;
            if (editModel.sira_no == 0)
            {
                if (ReceteMamulDataSource.Count > 0)
                {
                    max_sira = ReceteMamulDataSource.Select(p1 => p1.sira_no).Max();
                }
                max_sira++;
            }
            // The first row gets the first `MamulTurleri` key, a 100 percent share and the current
            // `genel_toplam` as its cost; later rows default to the last key and zero.
            if (ReceteMamulDataSource.Count == 0)
            {
                editModel.tur ??= Constants.MamulTurleri.First().Key;
                editModel.maliyet_dagilim_orani = 100;
                editModel.maliyet = ModelObject.genel_toplam;
            }
            else
            {
                editModel.tur ??= Constants.MamulTurleri.Last().Key;
                editModel.maliyet_dagilim_orani ??= 0;
                editModel.maliyet ??= 0;
            }
            editModel.sira_no = max_sira;
            editModel.doviz_id = 0;
            editModel.doviz_kuru = 1;
            editModel.eni = 0;
            editModel.boyu = 0;
            editModel.yukseklik = 0;
            editModel.miktar_metrekare = 0;
            editModel.miktar_metrekup = 0;
            // The warehouse comes from the logged-in user's `DepoId`, or 0 when no user form is
            // available.
            editModel.ambar = ((CustomAuthStateProvider)authProvider)?.UserFrm?.DepoId ?? 0;

            CalcReceteMamul();

        }
    }
    protected virtual async Task Grid_EditModelSavingReceteDet(GridEditModelSavingEventArgs e)
    {
        // Any pending grid edit is committed before the edited item is written into the list.
        if (grid.IsEditingNewRow() || grid.IsEditing())
        {
            await grid?.SaveChangesAsync();
        }

        var item = (ReceteMamulModel)e.EditModel;


        if (e.IsNew)
        {
            ReceteMamulDataSource.Add(item);
        }
        else
        {
            // An existing row is replaced at the position of the original `DataItem`.
            var _data = ReceteMamulDataSource[ReceteMamulDataSource.IndexOf(e.DataItem as ReceteMamulModel)] = item;
        }
        CalcReceteMamul();
        CalcMamulMaliyet();
    }
    /// <summary>
    /// Same save flow for route operation rows; only the cost is recalculated here.
    /// </summary>
    protected virtual async Task Grid_EditModelSavingRotaOperasyon(GridEditModelSavingEventArgs e)
    {
        if (grid.IsEditingNewRow() || grid.IsEditing())
        {
            await grid?.SaveChangesAsync();
        }

        var item = (ReceteRotaYonetimiModel)e.EditModel;


        if (e.IsNew)
        {
            RotaYonetimiDataSource.Add(item);
        }
        else
        {
            var _data = RotaYonetimiDataSource[RotaYonetimiDataSource.IndexOf(e.DataItem as ReceteRotaYonetimiModel)] = item;
        }
        CalcMamulMaliyet();
        await Task.Delay(1);
    }
    /// <summary>
    /// The row is looked up through `grid` by its visible index, and then both totals are
    /// recomputed.
    /// </summary>
    protected virtual void DeleteReceteDet(int index)
    {
        ReceteMamulDataSource.Remove((ReceteMamulModel)grid?.GetDataItem(index));
        CalcReceteMamul();
        CalcMamulMaliyet();
    }
    /// <summary>
    /// Saves `ReceteDetModel` rows; unlike the other save handlers, it commits no pending grid edit
    /// first.
    /// </summary>
    protected virtual async Task Grid_EditModelSavingReceteMamul(GridEditModelSavingEventArgs e)
    {
        var item = (ReceteDetModel)e.EditModel;


        if (e.IsNew)
        {
            ReceteDetDataSource.Add(item);
        }
        else
        {
            var _data = ReceteDetDataSource[ReceteDetDataSource.IndexOf(e.DataItem as ReceteDetModel)] = item;
        }
        CalcReceteMamul();
        CalcMamulMaliyet();
    }
    protected virtual void Grid_CustomizeEditModelReceteMamul(GridCustomizeEditModelEventArgs e)
    {
        var editModel = (ReceteDetModel)e.EditModel;
        // A missing or zero type is set to the first `SarfTurleri` key, for existing rows as well
        // as new ones.
        if (editModel.tur == null || editModel.tur == 0)
        {
            editModel.tur = Constants.SarfTurleri.First().Key;
        }
        if (e.IsNew)
        {
            // Numbering works as for the other grid: 0 becomes max plus one, starting at 1.
            // Currency is reset to id 0 at rate 1.
            var max_sira = editModel.sira_no;
            if (editModel.sira_no == 0)
            {
                if (ReceteDetDataSource.Count > 0)
                {
                    max_sira = ReceteDetDataSource.Select(p1 => p1.sira_no).Max();
                }
                max_sira++;
            }
            editModel.sira_no = max_sira;
            editModel.doviz_id = 0;
            editModel.doviz_kur = 1;
            editModel.maliyet_turu_id = MaliyetTuru;
        }
    }
    /// <summary>
    /// The row to remove is read from `grid2`.
    /// </summary>
    protected virtual void DeleteReceteMamul(int index)
    {
        ReceteDetDataSource.Remove((ReceteDetModel)grid2?.GetDataItem(index));
        CalcReceteMamul();
        CalcMamulMaliyet();
    }
    protected virtual void SelectedRotaSelectBox(RotaModel e)
    {
        SetRotaYonetimList(e.id);
    }
    protected virtual void SelectedRowDoviz(DovizResultModel e, ReceteDetModel row)
    {
        // A non-TRY currency with a nonzero rate takes that rate; otherwise the row falls back to
        // id 0 at rate 1. In the first branch `doviz_id` is left unchanged.
        if (e.kod?.ToUpper() != "TRY" && e.mbsatis.GetValueOrDefault() != 0)
        {
            row.doviz_kur = e.mbsatis;
        }
        else
        {
            row.doviz_id = 0;
            row.doviz_kur = 1;
        }
        row.doviz_adi = e.kod;
        // Example: tutar 500, miktar 10, rate 25 gives 500/10/25 = 2 per unit and 10*2 = 20 in
        // total; a birim_maliyet of 50 gives a unit price of 2.
        var doviz_toplam = row.tutar / row.miktar;

        doviz_toplam /= row.doviz_kur;


        row.doviz_birim_fiyati = (decimal)((row.birim_maliyet ?? 0) / (row.doviz_kur ?? 0));
        row.doviz_toplami = row.miktar * doviz_toplam;
    }
    protected virtual void SelectedRowDoviz(DovizResultModel e, ReceteMamulModel row)
    {
        // Same conversion for product rows, using `doviz_kuru`, `birim_maliyeti` and
        // `doviz_tutari`.
        if (e.kod?.ToUpper() != "TRY" && e.mbsatis.GetValueOrDefault() != 0)
        {
            row.doviz_kuru = e.mbsatis;
        }
        else
        {
            row.doviz_id = 0;
            row.doviz_kuru = 1;
        }
        row.doviz_adi = e.kod;
        var doviz_toplam = row.tutar / row.miktar;

        doviz_toplam /= row.doviz_kuru;
        


        row.doviz_birim_fiyati = (decimal)((row.birim_maliyeti ?? 0) / (row.doviz_kuru ?? 0));
        row.doviz_tutari = row.miktar * doviz_toplam;

    }
    protected virtual void SetRotaYonetimList(int rotaId)
    {
        // -1 means no route was chosen, and the current list is kept.
        if (rotaId == -1) return;
        // Fetches every route step and keeps only those for `rotaId`; `rota_id` on the model
        // changes only when the call succeeds.
        var response = Api.Send<List<RotaYonetimiResultModel>>(EndPoints.RotaYonetimiGetList);
        if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
        {
            ModelObject.rota_id = rotaId;
            RotaYonetimiDataSource = (response.Response?.ICERIK ?? []).Where(p1 => p1.rota_id == rotaId)
                .Select(p1 => new ReceteRotaYonetimiModel
                {
                    aciklama = p1.rota_aciklama,
                    rota_id = rotaId,
                    operasyon_id = p1.operasyon_id,
                    istasyon_id = p1.istasyon_id,
                    operasyon_sira = p1.sira_no ?? ((int?)RotaYonetimiDataSource.Max(e => e.operasyon_sira)) ?? 0,
                }).ToList();
        }
    }
    public List<AmbarModel> GetAmbarList()
    {
        // Warehouses are requested only for a nonzero branch id; otherwise, or on failure, an
        // empty list is returned.
        if (ModelObject.sube_id.GetValueOrDefault() != 0)
        {
            var response = Api.Send<List<AmbarModel>>(EndPoints.AmbarGetListWithSube, ("subeId", ModelObject.sube_id.GetValueOrDefault().ToString()));
            if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                return response.Response.ICERIK ?? new();
            }
        }
        return new();
    }
    protected virtual List<StokYariMamulResultModel> GetYariMamulList(ReceteDetModel model)
    {
        var response = Api.Send<List<StokYariMamulResultModel>>(EndPoints.StokGetYariMamulList);
        if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
        {
            var allList =  response.Response?.ICERIK ?? [];
            // When the row type equals the last `SarfTurleri` key, only entries whose `a_tur` is
            // "7" are offered.
            if(model.tur == Constants.SarfTurleri.LastOrDefault().Key)
            {
                return allList.Where(p1 => p1.a_tur == "7").ToList();
            }
            return allList;
        }
        return [];
    }
    protected virtual void CalcReceteMamul()
    {
        // Totals are rebuilt from zero on each call, so repeated calls never double-count.
        ModelObject.masraf_toplam = 0;
        ModelObject.malzeme_toplam = 0;
        ModelObject.genel_toplam = 0;
        ModelObject.usd_toplam = 0;
        ModelObject.euro_toplam = 0;

        foreach (var item in ReceteDetDataSource)
        {
            // Null `tutar` and `doviz_birim_maliyeti` values are written back to the items as 0.
            if (item.tutar == null)
                item.tutar = 0;
            if (item.doviz_birim_maliyeti == null)
                item.doviz_birim_maliyeti = 0;
            // First-type rows add to the material total and all others to the expense total. For
            // example, 100 and 40 give `malzeme_toplam` 100, `masraf_toplam` 40 and `genel_toplam`
            // 140.
            if (item.tur == Constants.SarfTurleri.First().Key)
            {
                ModelObject.malzeme_toplam += item.tutar;

            }
            else
            {
                ModelObject.masraf_toplam += item.tutar;
            }
            // Foreign totals count only rows with a nonzero rate: `doviz_id` 1 adds to euro and 2
            // adds to USD, as unit cost times quantity.
            if (item.doviz_kur.GetValueOrDefault() != 0)
            {
                if (item.doviz_id == 1)
                {
                    ModelObject.euro_toplam += (item.doviz_birim_maliyeti * item.miktar);
                }
                else if (item.doviz_id == 2)
                {
                    ModelObject.usd_toplam += (item.doviz_birim_maliyeti * item.miktar);
                }
            }
        }
        ModelObject.genel_toplam = ModelObject.malzeme_toplam + ModelObject.masraf_toplam;
    }
}
