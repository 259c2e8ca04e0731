/*
 * Shows, adds and deletes the notes of one document in a popup. Init stores the document id and
 * type, clears the input, reloads the notes and shows the popup. NotEkle and NotSil reload the
 * list after each success. Api.Send is called without await throughout; only the delete question
 * is awaited.
 */
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Microsoft.Extensions.Localization;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SatisDagitim.Siparis
{
    public partial class EkNotlar : ComponentBase
    {
        [Inject] public ApiService Api { get; set; }
        [Inject] public MessageBoxManager messageBoxManager { get; set; }
        [Inject] public IStringLocalizer<Resource> Localizer { get; set; }

        protected Popup? popup { get; set; }
        protected ToastProvider? Toast { get; set; }
        protected List<UserNotModel> Notlar { get; set; } = new();
        protected string YeniNot { get; set; } = "";
        protected int BelgeId { get; set; }
        protected int BelgeTur { get; set; }

        public void Init(int belgeId, int belgeTur)
        {
            BelgeId = belgeId;
            BelgeTur = belgeTur;
            YeniNot = "";
            // The notes are loaded before the popup is shown, so it opens with the current list;
            // the Show task is not awaited.
            NotlariGetir();
            StateHasChanged();
            _ = popup?.Show();
        }

        protected void NotlariGetir()
        {
            var result = Api.Send<List<UserNotModel>>(EndPoints.NotsGet, ("belge_id", BelgeId.ToString()), ("a_tur", BelgeTur.ToString()));
            // Any DURUM other than BASARILI, or a null content, leaves an empty list, so a failed
            // load looks the same as a document without notes.
            Notlar = result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI)
                ? result.Response.ICERIK ?? new()
                : new();
        }

        protected void NotEkle()
        {
            // Empty or whitespace-only text is rejected before any call is made.
            if (string.IsNullOrWhiteSpace(YeniNot))
            {
                Toast?.ShowError(Localizer["notbosolamaz"]);
                return;
            }

            var result = Api.Send<int>(EndPoints.NotsInsert, new UserNotModel { belge_id = BelgeId, a_tur = BelgeTur, not = YeniNot });
            // Either KAYIT_BASARILI or BASARILI counts as saved; on failure the typed text is kept
            // so the user can try again.
            if (result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI) && result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["hata"]);
                return;
            }

            YeniNot = "";
            NotlariGetir();
        }

        protected async Task NotSil(UserNotModel not)
        {
            // Any answer other than Yes cancels the delete.
            if (await messageBoxManager.ShowQuestion(Localizer["silmekistediginizeeminmisiniz"]) != DialogResult.Yes)
                return;

            var result = Api.Send<bool>(EndPoints.NotsDelete, ("id", not.id.ToString()));
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) || result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KAYIT_BASARILI))
                NotlariGetir();
            else
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["hata"]);
        }
    }
}
