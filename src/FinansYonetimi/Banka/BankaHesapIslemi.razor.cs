/*
 * Keeps one movement in item and its id in id, which together decide whether Kaydet updates or
 * inserts and whether Sil may act. Kaydet checks account and amount before calling the API and
 * closes the popup only on success. Sil acts only after confirmation. Kapandi clears both fields
 * and raises onClose, so the parent learns the popup has closed.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Utilities;
using Client.Components.Interface;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Banka;

/// <summary>
/// Popup editor for one bank account movement. The parent opens it with Init(tur, id): with an id
/// it loads that movement, without one it starts a new movement of that type; the account card
/// hands its account (cari) for a received or sent transfer (27, 28), kept in ref_id as KasaIslemi does.
/// </summary>
public partial class BankaHesapIslemi
{
    [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = null!;
    [Inject] private ApiService Api { get; set; } = null!;
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;

    [Parameter] public string Yer { get; set; } = "";
    [Parameter] public EventCallback onClose { get; set; }
    [Parameter] public ITabLayoutPage? CurrentPage { get; set; }
    [Parameter] public List<Func<object, Task>>? PageSelectBox_PopupSelectFunctions { get; set; }

    protected Popup popup = null!;
    protected MessageBox MessageBox = null!;
    protected ToastProvider Toast = null!;

    protected BankaIslemModel item { get; set; } = new();
    /// <summary>
    /// Set only after a movement loads successfully and cleared for new movements and on close;
    /// null means insert mode and blocks Sil.
    /// </summary>
    protected int? id;

    /// <summary>
    /// Falls back to today when the movement has no date.
    /// </summary>
    private DateTime Tarih => item.tarih ?? DateTime.Today;
    private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Client.Pages.FinansYonetimi.Cari.CariKart.Cari> cariDataSource = null!;

    protected override void OnInitialized()
    {
        cariDataSource = modernSelectBoxGridDataSources.Cari();
    }

    public async Task Init(int tur, int? id, int? cari = null)
    {
        // A type of 0 returns without loading anything or showing the popup.
        if (tur == 0) return;

        if (id != null)
        {
            var res = Api.Send<BankaIslemModel>(EndPoints.BankaIslemGet, ("id", id.ToString()!), ("tur", tur.ToString()));
            // On failure the popup is not shown and item and id keep whatever they held before.
            if (res.Status != System.Net.HttpStatusCode.OK || res.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI) || res.Response.ICERIK == null)
            {
                Toast?.ShowError(res.Response?.MESAJ ?? Localizer["belcegetirilirkenhataolustu"]);
                return;
            }
            item = res.Response.ICERIK;
            this.id = id;
        }
        else
        {
            // A new movement starts dated now with amount 0, ref_id holding the passed account
            // (null when none), and a number from the numerator for this type with "P".
            item = new BankaIslemModel
            {
                tur = tur,
                tarih = DateTime.Now,
                mebla = 0,
                ref_id = cari,
                islem_no = ApiManager.Numarator(Api, tur.ToString(), "P", null, null, null)!
            };
            // The document number starts equal to the generated movement number.
            item.belge_no = item.islem_no;
            this.id = null;
        }

        // Renders before showing the popup so it opens with the new item's values.
        await InvokeAsync(StateHasChanged);
        await popup.Show();
    }

    protected virtual async Task Kaydet()
    {
        // Both a missing account and 0 are rejected.
        if (item.hesap_id is null or 0)
        {
            Toast?.ShowError(Localizer["bankahesabiseciniz"]);
            return;
        }
        // A null amount counts as 0, so null, 0 and negative amounts such as -5 are all rejected.
        if ((item.mebla ?? 0) <= 0)
        {
            Toast?.ShowError(Localizer["tutarsifirdanbuyukolmali"]);
            return;
        }

        bool basarili;
        string? mesaj;
        if (id != null)
        {
            var res = Api.Send<bool>(EndPoints.BankaIslemUpdate, item);
            // An update counts as done only with HTTP 200, a BASARILI status and a true result.
            basarili = res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response.ICERIK;
            mesaj = res.Response?.MESAJ;
        }
        else
        {
            var res = Api.Send<int>(EndPoints.BankaIslemInsert, item);
            // An insert counts as done only when the returned id is non-zero; that id is not kept,
            // since the popup closes next.
            basarili = res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response.ICERIK != 0;
            mesaj = res.Response?.MESAJ;
        }

        // On failure the popup stays open so the user can correct the entry.
        if (!basarili)
        {
            Toast?.ShowError(mesaj ?? Localizer["islemtamamlanirkenhataolustu"].Value);
            return;
        }

        Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
        await popup.Close();
    }

    protected virtual async Task Sil()
    {
        if (id == null) return;
        var result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"].Value, "Soru");
        if (result != DialogResult.Yes) return;

        // The delete request sends the type taken from the loaded item together with the id.
        var res = Api.Send<bool>(EndPoints.BankaIslemDelete, ("id", id.ToString()!), ("tur", item.tur.ToString()));
        if (res.Status == System.Net.HttpStatusCode.OK && res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && res.Response.ICERIK)
        {
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"].Value);
            await popup.Close();
        }
        else
            Toast?.ShowError(Localizer["islemtamamlanirkenhataolustu"].Value + " " + res.Response?.MESAJ);
    }

    private async Task Kapandi()
    {
        // Clearing here matters because a later Init whose load fails leaves item and id
        // untouched, and they would otherwise still hold this movement.
        item = new();
        id = null;
        await onClose.InvokeAsync();
    }
}
