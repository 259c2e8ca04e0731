/*
 * Backs a quick-add popup for a CRM activity. Show loads the type and status lists from the API,
 * resets the model with an optional customer id and the first status, then opens the popup.
 * OnKaydetClick requires a title and sends the model to the insert endpoint. On success it shows a
 * toast and closes the popup; otherwise it shows the server's message or a fallback error.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using System.Net;
using CrmAktiviteTurModel = Client.Pages.CRM.Tanimlar.AktiviteTipiTanimlari.CrmAktiviteTurModel;
using CrmAktiviteDurumModel = Client.Pages.CRM.Tanimlar.AktiviteDurumTanimlari.CrmAktiviteDurumModel;

namespace Client.Pages.CRM.Aktivite;

public partial class AktiviteQuickAdd
{
    [Inject] protected Client.Services.ApiService Api { get; set; } = default!;
    protected Components.General.Popup? popup { get; set; }
    protected Components.General.ToastProvider? Toast { get; set; }

    protected CrmAktiviteModel model { get; set; } = new CrmAktiviteModel();
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();
    protected List<KeyValuePair<int, string>> AktiviteTipleri { get; set; } = new List<KeyValuePair<int, string>>();
    protected List<KeyValuePair<int, string>> AktiviteDurumlari { get; set; } = new List<KeyValuePair<int, string>>();

    public async Task Show(int? cariId = null)
    {
        await LoadLookupDataAsync();
        // A new model is built on each call, so no values carry over from an earlier entry. If no
        // statuses loaded, FirstOrDefault returns the default pair and durum_id becomes 0;
        // otherwise it is the lowest status id, because the list is sorted by id.
        model = new CrmAktiviteModel
        {
            cari_id = cariId,
            durum_id = AktiviteDurumlari.FirstOrDefault().Key
        };
        // Re-renders first so the bound fields show the new model before the popup opens.
        await InvokeAsync(StateHasChanged);
        popup?.Show();
    }

    public void Close() => popup?.Close();

    protected async Task OnKaydetClick()
    {
        if (string.IsNullOrWhiteSpace(model.baslik))
        {
            Toast?.ShowError("Başlık alanı zorunludur.");
            return;
        }

        var result = Api.Send<int>(EndPoints.CrmAktiviteInsert, model);
        // A save counts as successful only when the HTTP status is OK and DURUM matches the
        // BASARILI message text.
        if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
        {
            Toast?.ShowError(result.Response?.MESAJ ?? "Aktivite kaydedilemedi.");
            return;
        }

        Toast?.ShowSuccess("Aktivite kaydedildi.");
        Close();
        await Task.CompletedTask;
    }

    private async Task LoadLookupDataAsync()
    {
        // Tip listesi
        var tipSonuc = Api.Send<List<CrmAktiviteTurModel>>(EndPoints.CrmAktiviteTurGetList, null);
        // Each list is replaced only when its call succeeds, so a failed call keeps the previous
        // entries.
        if (tipSonuc.Status == HttpStatusCode.OK && tipSonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
        {
            // A missing ICERIK gives an empty list, and a null name shows as a dash.
            AktiviteTipleri = (tipSonuc.Response?.ICERIK ?? [])
                .OrderBy(x => x.id)
                .Select(x => new KeyValuePair<int, string>(x.id, x.adi ?? "—"))
                .ToList();
        }

        // Durum listesi
        var durumSonuc = Api.Send<List<CrmAktiviteDurumModel>>(EndPoints.CrmAktiviteDurumGetList, null);
        if (durumSonuc.Status == HttpStatusCode.OK && durumSonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
        {
            AktiviteDurumlari = (durumSonuc.Response?.ICERIK ?? [])
                .OrderBy(x => x.id)
                .Select(x => new KeyValuePair<int, string>(x.id, x.adi ?? "—"))
                .ToList();
        }

        await Task.CompletedTask;
    }
}
