/*
 * Holds the editing logic of a page built around ModelObject and grid-bound lists of detail rows
 * (UretimDetayDataSource) and operation rows (RotaYonetimiDataSource). Lookup data comes from
 * synchronous Api.Send calls. A result is used only when the HTTP status is OK and DURUM equals
 * the success message; otherwise an empty list or a zero pair is returned. Currency rates and
 * units are cached in fields after their first successful load. Detail-row changes run
 * CalcUretimMamul and then CalcMamulMaliyet, while operation-row saves run only CalcMamulMaliyet.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Models.Results;
using Client.Providers;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Utilities.Extensions;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System;
using Client.Components.Models;
using Client.Services;
using Microsoft.JSInterop;

namespace Client.Pages.Uretim.IsEmri;

public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
{
    /// <summary>
    /// When true, DeleteUretimDetay and the keyboard shortcut in KeyUpDetayInputs do nothing, so
    /// detail rows cannot be removed or added from here.
    /// </summary>
    protected virtual bool PreviewMode { get; set; }
    /// <summary>
    /// True only for an unsaved record (id 0) whose uretim_no still equals DefaultAutoCode, meaning
    /// the number has not been changed from the default.
    /// </summary>
    protected virtual bool AutoCode => ModelObject.id == 0 && ModelObject.uretim_no == DefaultAutoCode;
    protected virtual string DefaultAutoCode { get; set; }

    /// <summary>
    /// Divides the grand total by the number of rows, so a total of 300 over 3 rows gives 100. An
    /// empty list yields 0 instead of dividing by zero, and a null total counts as 0.
    /// </summary>
    protected virtual double OrtalamaMaliyet => UretimMamulDataSource.Count <= 0 ? 0 : ((ModelObject.genel_toplam ?? 0) / UretimMamulDataSource.Count);
    protected virtual double OrtalamaMaliyetPlanlama => UretimMamulPlanlamaDataSource.Count <= 0 ? 0 : ((ModelObject.uretimemri_planlama?.genel_toplam ?? 0) / UretimMamulPlanlamaDataSource.Count);
    /// <summary>
    /// Returns the mbsatis rates as (USD, EUR). The pair is cached only after a successful call. A
    /// failed call returns (0, 0) without setting the flag, so every later read calls the API again
    /// until one succeeds.
    /// </summary>
    protected virtual (double? USD, double? EUR) DovizKurlar
    {
        get
        {
            if (dovizkurlarChecked)
            {
                return dovizKurlar;
            }
            RequestResultModel<List<DovizResultModel>> result = Api.Send<List<DovizResultModel>>(EndPoints.DovizGetInfos);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    (double?, double?) kods = (0d, 0d);
                    // If a code appears more than once, the last matching entry wins.
                    foreach (var dovizres in result.Response?.ICERIK ?? new List<DovizResultModel>())
                    {
                        if (dovizres.kod == "EUR")
                        {
                            kods.Item2 = dovizres.mbsatis;
                        }
                        else if (dovizres.kod == "USD")
                        {
                            kods.Item1 = dovizres.mbsatis;
                        }
                    }
                    dovizkurlarChecked = true;
                    return dovizKurlar = kods;
                }
            }
            return (0d, 0d);
        }
    }
    protected virtual double? USDKur => DovizKurlar.USD;
    protected virtual double? EURKur => DovizKurlar.EUR;

    /// <summary>
    /// A null field means nothing has been loaded yet. A successful call is cached even if its list
    /// is empty. A failure returns a fresh empty list without caching, so the next read retries.
    /// </summary>
    protected virtual List<StokBirimModel> Birimler
    {
        get
        {
            if (birimler is not null)
            {
                return birimler;
            }
            RequestResultModel<List<StokBirimModel>> result = Api.Send<List<StokBirimModel>>(EndPoints.StokBirimGetList);
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    return birimler = result.Response?.ICERIK ?? new List<StokBirimModel>();
                }
            }
            return new List<StokBirimModel>();
        }
    }

    private void ChangedFilterValue(string data)
    {
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // In preview mode the first render is followed by one extra render.
        if (firstRender && PreviewMode)
        {
            await InvokeAsync(StateHasChanged);
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    protected virtual async Task Grid_EditModelSavingUretimDetay(GridEditModelSavingEventArgs e)
    {
        // A new row is appended. An edited row replaces the original DataItem at that item's
        // position, so row order is kept.
        var editModel = (UretimEmriDetayModel)e.EditModel;

        if (e.IsNew)
        {
            UretimDetayDataSource.Add(editModel);
        }
        else
        {
            UretimDetayDataSource[UretimDetayDataSource.IndexOf((e.DataItem as UretimEmriDetayModel)!)] = editModel;
        }
        // Row totals are recalculated before costs, because the cost step comes after them.
        CalcUretimMamul();
        CalcMamulMaliyet();
    }

    protected virtual void Grid_CustomizeEditModelUretimDetay(GridCustomizeEditModelEventArgs e)
    {
        UretimEmriDetayModel editModel = (UretimEmriDetayModel)e.EditModel;

        // A missing or zero type defaults to the first key of SarfTurleri.
        if (editModel.tur == null || editModel.tur == 0)
        {
            editModel.tur = Constants.SarfTurleri.First().Key;
        }

        if (e.IsNew)
        {
            if (editModel.sira_no == 0)
            {
                // The next sequence number is the highest existing sira_no plus one, with null
                // counted as 0. Existing rows 1 and 3 give 4, and an empty list gives 1.
                int siraNo = 0;
                if (UretimDetayDataSource.Count > 0)
                {
                    siraNo = UretimDetayDataSource.Select(p1 => p1.sira_no ?? 0).Max();
                }
                siraNo += 1;

                editModel.sira_no = siraNo;
            }

            // New rows start in local currency (id 0, rate 1) and in the logged-in user's DepoId,
            // or 0 when there is no user form.
            editModel.doviz_id = 0;
            editModel.doviz_kur = 1;
            editModel.ambar_id = ((CustomAuthStateProvider)authProvider).UserFrm?.DepoId ?? 0;
        }
    }

    protected virtual async Task Grid_EditModelSavingOperasyon(GridEditModelSavingEventArgs e)
    {
        // Any pending edit in grid3 is committed first, so its changes are stored before this
        // operation row is recorded.
        if (grid3.IsEditingNewRow() || grid3.IsEditing())
        {
            await grid3?.SaveChangesAsync();
        }

        var editModel = (UretimEmriRotaYonetimiModel)e.EditModel;
        if (e.IsNew)
        {
            RotaYonetimiDataSource.Add(editModel);
        }
        else
        {
            RotaYonetimiDataSource[RotaYonetimiDataSource.IndexOf((e.DataItem as UretimEmriRotaYonetimiModel)!)] = editModel;
        }
        CalcMamulMaliyet();
        await Task.Delay(1);
    }

    protected virtual void DeleteUretimDetay(int index)
    {
        if (PreviewMode) { return; }

        // index is a visible row index in grid2, which is resolved to its data item before
        // removal.
        UretimDetayDataSource.Remove((UretimEmriDetayModel)grid2?.GetDataItem(index)!);
        CalcUretimMamul();
        CalcMamulMaliyet();
    }

    protected virtual void SelectedRotaSelectBox(RotaModel e)
    {
        SetRotaYonetimList(e.id);
    }

    protected virtual void SelectedRowDoviz(DovizResultModel e, UretimEmriDetayModel row)
    {
        // TRY, or a missing or zero rate, resets the row to local currency with rate 1. Any other
        // currency takes its mbsatis as the rate and leaves doviz_id unchanged. For example, tutar
        // 200, miktar 4 and rate 10 give a unit price of 50, then 5, so doviz_tutari is 20.
        if (e.kod?.ToUpper() == "TRY" || e.mbsatis.GetValueOrDefault() == 0)
        {
            row.doviz_id = 0;
            row.doviz_kur = 1;
        }
        else
        {
            row.doviz_kur = e.mbsatis;
        }
        row.doviz_adi = e.kod;
        var birimFiyat = row.tutar / row.miktar;
        birimFiyat = birimFiyat / row.doviz_kur;
        row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
        row.doviz_tutari = row.miktar * birimFiyat;
    }

    /// <summary>
    /// Same conversion as the detail-row overload, but the result is written to doviz_tutar.
    /// </summary>
    protected virtual void SelectedRowDoviz(DovizResultModel e, UretimEmriMamulModel row)
    {
        if (e.kod?.ToUpper() == "TRY" || e.mbsatis.GetValueOrDefault() == 0)
        {
            row.doviz_id = 0;
            row.doviz_kur = 1;
        }
        else
        {
            row.doviz_kur = e.mbsatis;
        }
        row.doviz_adi = e.kod;
        var birimFiyat = row.tutar / row.miktar;
        birimFiyat = birimFiyat / row.doviz_kur;
        row.doviz_birim_fiyati = row.birim_fiyati / row.doviz_kur;
        row.doviz_tutar = row.miktar * birimFiyat;
    }

    protected virtual void SetRotaYonetimList(int rotaId)
    {
        // -1 stands for no selection, and the current operations are left untouched.
        if (rotaId == -1) { return; }

        // Fetches every route-management row and filters them here by rota_id. ModelObject.rota_id
        // is set only when the call succeeds.
        RequestResultModel<List<RotaYonetimiResultModel>> result = Api.Send<List<RotaYonetimiResultModel>>(EndPoints.RotaYonetimiGetList);
        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
            {
                ModelObject.rota_id = rotaId;
                RotaYonetimiDataSource = (result.Response?.ICERIK ?? new List<RotaYonetimiResultModel>())
                .Where(p1 => p1.rota_id == rotaId)
                .Select(p1 =>
                {
                    // The duration is stored as a DateTime offset from 1900-01-01 00:00. For
                    // example, 1900-01-01 02:30 becomes 2.5 hours of ticks.
                    long time = p1.sure == null ? 0 : (p1.sure.Value - new DateTime(1900, 1, 1, 0, 0, 0)).Ticks;
                    var now = DateTime.Today;
                    // Each operation starts today at MesaiBaslangicSaati o'clock and ends that
                    // start time plus its duration.
                    now = now.AddHours(MesaiBaslangicSaati);
                    // A null sira_no falls back to the highest operasyon_sira of the list being
                    // replaced, because the new list is assigned only after ToList. An empty old
                    // list gives 0.
                    var data = new UretimEmriRotaYonetimiModel
                    {
                        aciklama = p1.rota_aciklama,
                        rota_id = rotaId,
                        operasyon_id = p1.operasyon_id?.ToString(),
                        istasyon_id = p1.istasyon_id,
                        baslangic_tarih = now,
                        bitis_tarih = now.AddTicks(time),
                        operasyon_sira = p1.sira_no ?? RotaYonetimiDataSource.Max(g => g.operasyon_sira).GetValueOrDefault(),
                        istasyon_adi = p1.istasyon_aciklama,
                        operasyon_adi = p1.operasyon_aciklama,
                        sure = time
                    };
                    return data;
                })
                .ToList();
            }
        }
    }

    protected virtual List<AmbarModel> GetAmbarList()
    {
        // Without a sube_id, no request is sent and an empty list is returned.
        if (ModelObject.sube_id.GetValueOrDefault() != 0)
        {
            RequestResultModel<List<AmbarModel>> result = Api.Send<List<AmbarModel>>(EndPoints.AmbarGetListWithSube, ("subeId", (ModelObject.sube_id.GetValueOrDefault()).ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    return result.Response?.ICERIK ?? new List<AmbarModel>();
                }
            }
        }
        return new List<AmbarModel>();
    }

    protected virtual List<StokYariMamulResultModel> GetYariMamulList(UretimEmriDetayModel model)
    {
        RequestResultModel<List<StokYariMamulResultModel>> result = Api.Send<List<StokYariMamulResultModel>>(EndPoints.StokGetYariMamulList);
        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
            {
                var list = result.Response?.ICERIK ?? new List<StokYariMamulResultModel>();

                // For rows whose tur is the last key of SarfTurleri, only items with a_tur "7" are
                // offered.
                if (model.tur == Constants.SarfTurleri.LastOrDefault().Key)
                {
                    return list
                        .Where(p1 => p1.a_tur == "7")
                        .ToList();
                }

                return list;
            }
        }
        return new List<StokYariMamulResultModel>();
    }

    protected virtual List<StoklotNewModel> GetBirimler(int? stokId)
    {
        // A null stokId returns an empty list without calling the API.
        if (stokId != null)
        {
            RequestResultModel<List<StoklotNewModel>> result = Api.Send<List<StoklotNewModel>>(EndPoints.StokLotGetListNew, ("stokId", stokId.ToString()));
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    return result.Response?.ICERIK?.ToList() ?? new List<StoklotNewModel>();
                }
            }
        }
        return new List<StoklotNewModel>();
    }

    protected virtual async Task KeyUpDetayInputs(KeyboardEventArgs e)
    {
        // Shift+Enter or Insert starts a new detail row.
        if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
        {
            if (PreviewMode) { return; }

            if (grid2 != null)
            {
                // BeginUpdate and EndUpdate bracket the steps below. They save any open edit, drop
                // rows that have no stok_id, and then open a new row focused on the stok_kod
                // column.
                grid2.BeginUpdate();
                if (grid2.IsEditingNewRow() || grid2.IsEditing())
                {
                    await grid2.SaveChangesAsync();
                }

                var newDataItem = UretimDetayDataSource.Where(p1 => p1.stok_id.GetValueOrDefault() == 0).ToArray();
                foreach (var item in newDataItem)
                {
                    UretimDetayDataSource.Remove(item);
                }
                await grid2.StartEditNewRowAsync("stok_kod");
                grid2.EndUpdate();
            }
        }
    }

    protected virtual async Task SarfSelectboxSelected(UretimEmriDetayModel model, StokYariMamulResultModel e)
    {
        model.stok_id = e.id;
        model.stok_kod = e.kod;
        model.stok_adi = e.adi;
        model.stok_birim = e.birim;
        // The currency comes from the item's purchase-price currency. The rate starts at 1, and
        // the depot is taken from ModelObject.fire_ambar.
        model.doviz_id = e.alis_fiyat_kur_id ?? 0;
        model.stok_birim_miktari = 1;
        model.doviz_kur = 1;
        model.ambar_id = ModelObject.fire_ambar;
        if (model.doviz_id != 0)
        {
            model.birim_fiyati = e.alis_fiyat;
        }
        else
        {
            model.birim_fiyati = e.alis_fiyat;
        }

        // The currency is looked up even when doviz_id is 0, to fill doviz_adi. For a foreign
        // currency with a non-zero rate, the purchase price is converted to local: 5 at rate 30
        // becomes 150.
        RequestResultModel<DovizResultModel> result = Api.Send<DovizResultModel>(EndPoints.DovizGet, [("id", model.doviz_id.ToString())]);
        if (result.Status == HttpStatusCode.OK)
        {
            if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
            {
                model.doviz_adi = result.Response.ICERIK?.kod ?? string.Empty;
                if (model.doviz_id != 0 && (result.Response.ICERIK?.mbsatis ?? 0) != 0)
                {
                    model.doviz_kur = result.Response.ICERIK?.mbsatis;
                    model.birim_fiyati = e.alis_fiyat * model.doviz_kur;
                }
            }
        }
        // The foreign amounts below are derived from tutar and miktar as they stand after this
        // call.
        await ChangedRowField(model, nameof(UretimEmriDetayModel.stok_birim));

        // Uses the same derivation as SelectedRowDoviz: the local unit price divided by the rate,
        // multiplied by the quantity.
        var birimFiyat = model.tutar / model.miktar;
        birimFiyat = birimFiyat / model.doviz_kur;
        model.doviz_birim_fiyati = model.birim_fiyati / model.doviz_kur;
        model.doviz_tutari = model.miktar * birimFiyat;

        CalcUretimMamul();
        CalcMamulMaliyet();
        StateHasChanged();
    }

    protected virtual async Task SarfSelectboxListSelected(List<StokYariMamulResultModel> list, UretimEmriDetayModel model)
    {
        // A single pick fills the row being edited.
        if (list.Count == 1)
        {
            await SarfSelectboxSelected(model, list.First());
        }
        else
        {
            // With several picks, the first fills the row being edited. Each other pick is
            // appended as a new row, numbered as the highest sira_no plus one, with null counted
            // as 1.
            for (int i = 0; i < list.Count; i++)
            {
                var newModel = new UretimEmriDetayModel();
                int siraNo = 0;
                if (UretimDetayDataSource.Count > 0)
                {
                    siraNo = UretimDetayDataSource.Select(p1 => p1.sira_no ?? 1).Max();
                }
                siraNo += 1;
                newModel.sira_no = siraNo;

                if (i == 0)
                {
                    newModel = model;
                }
                else
                {
                    UretimDetayDataSource.Add(newModel);
                }
                await SarfSelectboxSelected(newModel, list[i]);
            }
            // The grid is reloaded because rows were added to the source outside the grid's own
            // editing.
            grid2?.Reload();
            grid2?.RefreshGrid();
        }
    }

    protected virtual void SelectedRecete(ReceteModel e)
    {
        selectedRecete = e;
    }

    protected virtual async Task SelectingRecete(SelectBoxSelectingEventArgs<ReceteModel> e)
    {
        // Delegates to OnSelectingRecete with true as its second argument.
        await OnSelectingRecete(e, true);
    }
}
