/*
 * Popup for adding or editing one account group record. The opener calls Init with the insert, get
 * and update requests of the level to work on. Save then picks insert or update by the record's id
 * and reports the saved id through ItemSaved. The popup closes only on success.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Client.Pages.FinansYonetimi.Cari.CariKart.Grup;

/// <summary>
/// Bir cari grup seviyesinin kaydını girer; hangi seviyeye yazacağını açan listenin verdiği işlemler belirler.
/// </summary>
public partial class CariGrupPopupComponent : ComponentBase
{
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private ApiService Api { get; set; }

    [Parameter] public EventCallback<int> ItemSaved { get; set; }

    private Popup popup { get; set; }
    private ToastProvider Toast { get; set; }
    private CariGrupModel item { get; set; } = new CariGrupModel();
    private ApiRequestOption InsertOption { get; set; }
    private ApiRequestOption UpdateOption { get; set; }

    /// <summary>
    /// id boşsa yeni grup için boş form açılır, değilse kayıt okunup düzenlenir.
    /// </summary>
    public async Task Init(ApiRequestOption insert, ApiRequestOption get, ApiRequestOption update, int? id = null)
    {
        InsertOption = insert;
        UpdateOption = update;
        // The model is reset on every open so a previous record never shows. If the read fails,
        // the form stays empty.
        item = new CariGrupModel();
        if (id != null)
        {
            var result = Api.Send<CariGrupModel>(get, ("id", id.Value.ToString()));
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && result.Response.ICERIK != null)
                item = result.Response.ICERIK;
        }
        // Re-renders before showing so the popup opens with the new model.
        StateHasChanged();
        await popup?.Show();
    }

    private async Task Save()
    {
        // An empty name stops the save with an error toast and leaves the popup open.
        if (string.IsNullOrWhiteSpace(item.adi))
        {
            Toast?.ShowError(Localizer["grupadibosolamaz"]);
            return;
        }
        // An id above 0 means an existing record. The update must return true, and the same id is
        // then reported.
        if (item.id > 0)
        {
            var result = Api.Send<bool>(UpdateOption, item);
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && result.Response.ICERIK)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                await ItemSaved.InvokeAsync(item.id);
                popup?.Close();
            }
            else
                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {result.Response?.MESAJ}");
        }
        else
        {
            // The insert must return the new id, greater than 0, which is passed to ItemSaved. Any
            // other result shows the error with the server message and keeps the popup open.
            var result = Api.Send<int>(InsertOption, item);
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Success) && result.Response.ICERIK > 0)
            {
                Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                await ItemSaved.InvokeAsync(result.Response.ICERIK);
                popup?.Close();
            }
            else
                Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {result.Response?.MESAJ}");
        }
    }
}
