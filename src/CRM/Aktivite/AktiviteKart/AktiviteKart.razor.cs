/*
 * CRM activity card page in the tab layout that edits a CrmAktiviteModel directly in its API
 * shape, with no separate card model. Opening with an id loads the record, while opening with a
 * cariId starts a new activity tied to that account. Save checks the title and date order, then
 * updates or inserts depending on model.id. Delete asks for confirmation before removing the
 * record and closing the tab. Popup selections go to whichever child component (quick add or
 * relations) has pending callbacks, with the page's own list as the fallback.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Net;

namespace Client.Pages.CRM.Aktivite.AktiviteKart
{
    /// <summary>
    /// Aktivite kartı: genel, notlar ve ilişkiler sekmeleri aynı modeli düzenler; kaydet ekler ya da günceller.
    /// </summary>
    public partial class AktiviteKart : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] ApiService Api { get; set; }

        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// iliskiler and hizliEkle are child components. Every use goes through ?., so code here
        /// runs even before they are set.
        /// </summary>
        protected Aktivite_Iliskiler iliskiler { get; set; }
        protected AktiviteQuickAdd hizliEkle { get; set; }
        /// <summary>
        /// A new card starts with status Planlandı, priority Normal, and the current local time as
        /// its start.
        /// </summary>
        protected CrmAktiviteModel model { get; set; } = YeniModel();
        protected int AktifSekme { get; set; }

        public string Title { get; set; } = "Yeni Aktivite";
        public string Id { get; set; } = "crm_aktivite_kart";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; } = new();
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        public bool FromPopup { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }

        protected override void OnInitialized()
        {
            _footerFragment = context => Footer;
            base.OnInitialized();
        }

        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // id wins over cariId. Each key must hold a boxed int greater than zero.
            if (e.Parameters.TryGetValue("id", out var idValue) && idValue is int id && id > 0)
            {
                Yukle(id);
            }
            else if (e.Parameters.TryGetValue("cariId", out var cariValue) && cariValue is int cariId && cariId > 0)
            {
                // Only the account is preset; the other fields keep YeniModel's defaults.
                model.cari_id = cariId;
            }
            await InvokeAsync(StateHasChanged);
        }

        private static CrmAktiviteModel YeniModel() => new CrmAktiviteModel
        {
            durum = "Planlandı",
            oncelik = "Normal",
            baslangic_tarihi = DateTime.Now
        };

        private void Yukle(int id)
        {
            // On failure the default new model stays in place and Title remains "Yeni Aktivite".
            var result = Api.Send<CrmAktiviteModel>(EndPoints.CrmAktiviteGet, ("id", id.ToString()));
            if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI) || result.Response.ICERIK == null)
            {
                Toast?.ShowError(result.Response?.MESAJ ?? "Açmak istediğiniz aktivite bulunamadı.");
                return;
            }
            // The server object becomes the model itself. A null baslik keeps the current Title.
            model = result.Response.ICERIK;
            Title = model.baslik ?? Title;
        }

        protected async Task ClickedSaveButton()
        {
            if (string.IsNullOrWhiteSpace(model.baslik))
            {
                Toast?.ShowError("Başlık alanı zorunludur.");
                return;
            }
            // Checked only when both dates are set, and the comparison includes time of day. For
            // example, a 10:00 start with a 09:30 end on the same day is rejected.
            if (model.baslangic_tarihi.HasValue && model.bitis_tarihi.HasValue && model.bitis_tarihi < model.baslangic_tarihi)
            {
                Toast?.ShowError("Bitiş tarihi başlangıç tarihinden önce olamaz.");
                return;
            }

            if (model.id > 0)
            {
                // The whole model is sent as is; there is no mapping step.
                var result = Api.Send<bool>(EndPoints.CrmAktiviteUpdate, model);
                if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? "Aktivite güncellenemedi.");
                    return;
                }
            }
            else
            {
                var result = Api.Send<int>(EndPoints.CrmAktiviteInsert, model);
                if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? "Aktivite kaydedilemedi.");
                    return;
                }
                // Storing the returned id makes the next save an update.
                model.id = result.Response.ICERIK;
            }
            // baslik is non-blank here because of the first check.
            Title = model.baslik;
            Toast?.ShowSuccess("Aktivite kaydedildi.");
            await InvokeAsync(StateHasChanged);
        }

        protected async Task ClickedDeleteButton()
        {
            // Unsaved activities cannot be deleted, so the method returns without asking.
            if (model.id <= 0)
                return;
            var cevap = await MessageBox.ShowQuestion("Bu aktiviteyi silmek istiyor musunuz?", "Soru");
            if (cevap != DialogResult.Yes)
                return;

            var result = Api.Send<bool>(EndPoints.CrmAktiviteDelete, ("id", model.id.ToString()));
            if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                Toast?.ShowError(result.Response?.MESAJ ?? "Aktivite silinemedi.");
                return;
            }
            Toast?.ShowSuccess("Aktivite silindi.");
            await Kapat();
        }

        /// <summary>
        /// Passes the card's current account to quick add. With no quick-add component it returns a
        /// completed task.
        /// </summary>
        protected Task HizliEkleAc() => hizliEkle?.Show(model.cari_id) ?? Task.CompletedTask;

        protected async Task Kapat()
        {
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // Picks the first list that has callbacks: quick add first, then relations, then the
            // page. For example, if quick add has none and relations has two, the relations
            // callbacks run. The pattern skips null lists.
            var fonksiyonlar = new[] { hizliEkle?.PageSelectBox_PopupSelectFunctions, iliskiler?.PageSelectBox_PopupSelectFunctions }
                .FirstOrDefault(l => l is { Count: > 0 }) ?? PageSelectBox_PopupSelectFunctions;
            // Iterates a copy so callbacks that change the list do not break the loop.
            foreach (var fonksiyon in fonksiyonlar.ToList())
                await fonksiyon(data);
            // Only the list that was used is cleared; the others keep their pending callbacks.
            fonksiyonlar.Clear();
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Clears the pending callbacks on the page and on both child components.
        /// </summary>
        public Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
            iliskiler?.PageSelectBox_PopupSelectFunctions.Clear();
            hizliEkle?.PageSelectBox_PopupSelectFunctions.Clear();
            return Task.CompletedTask;
        }

        public void Dispose()
        {
        }
    }
}
