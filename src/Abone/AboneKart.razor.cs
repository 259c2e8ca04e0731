/*
 * Subscription card page that lives in a tab layout and edits one AboneCardModel. The plan list is
 * loaded at init. When the tab is created, the card either loads a subscription by id or prefills
 * from a plan. Yukle replaces the model wholesale, PlanSecildi patches plan-related fields, and
 * ApiModeli maps the model back to the API shape for insert or update. Status and recurrence are
 * held as display strings and converted to and from integer codes in both directions, so those
 * switch tables must stay in step. Each API result is used only after an HTTP 200 and a DURUM
 * equal to the success message.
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
using System.Net;

namespace Client.Pages.Abone
{
    /// <summary>
    /// Abone kartı: listeden id ile, plan listesinden ("planIle", "planId") ile ya da boş açılır.
    /// </summary>
    public partial class AboneKart : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] ApiService Api { get; set; }

        protected MessageBox MessageBox { get; set; }
        /// <summary>
        /// Toast is always called through ?., so messages are skipped while it has not been set.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        protected AboneCardModel model { get; set; } = new AboneCardModel();
        /// <summary>
        /// Plan id paired with a "kod - adi" label, filled by PlanlariYukle; it stays empty if the
        /// plan list call fails.
        /// </summary>
        protected List<KeyValuePair<int, string>> Planlar { get; set; } = new();
        /// <summary>
        /// Key and value are the same string. These exact texts are what Yukle produces and what
        /// ApiModeli matches, and any other text is saved as belgedurum 0.
        /// </summary>
        protected List<KeyValuePair<string, string>> Durumlar { get; } = new()
        {
            new("Taslak", "Taslak"), new("İşlemde", "İşlemde"), new("Askıda", "Askıda"), new("İptal", "İptal")
        };
        /// <summary>
        /// These texts map to yinelenmetipi codes in ApiModeli: Haftalık is 1, Yıllık is 3, and
        /// Aylık or any other text is 2.
        /// </summary>
        protected List<KeyValuePair<string, string>> YinelenmeTipleri { get; } = new()
        {
            new("Haftalık", "Haftalık"), new("Aylık", "Aylık"), new("Yıllık", "Yıllık")
        };
        /// <summary>
        /// Full plan records behind Planlar. PlanSecildi reads these before it asks the API for a
        /// single plan.
        /// </summary>
        private List<AbonePlanModel> planKayitlari = new();
        /// <summary>
        /// Zero when the model has no plan.
        /// </summary>
        private int secilenPlan => model.PlanId ?? 0;

        public string Title { get; set; } = "Yeni Abonelik";
        public string Id { get; set; } = "abone_kart";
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
            // The context argument is ignored; the footer is always the Footer fragment.
            _footerFragment = context => Footer;
            // This is a synchronous call. PlanSecildi falls back to a single-plan fetch when the
            // id it needs is not in this cache.
            PlanlariYukle();
            base.OnInitialized();
        }

        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // An id takes precedence over planId, and each must be a boxed int greater than zero
            // to match the pattern. For example, {"id": 5, "planId": 2} loads subscription 5 and
            // ignores the plan.
            if (e.Parameters.TryGetValue("id", out var idValue) && idValue is int id && id > 0)
                Yukle(id);
            else if (e.Parameters.TryGetValue("planId", out var planValue) && planValue is int planId && planId > 0)
                PlanSecildi(planId);
            // Re-renders after Yukle or PlanSecildi has changed the model or Title.
            await InvokeAsync(StateHasChanged);
        }

        private void PlanlariYukle()
        {
            var result = Api.Send<List<AbonePlanModel>>(EndPoints.AbonePlanGetList);
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // A null content list becomes an empty list, so Planlar is built from zero plans.
                planKayitlari = result.Response.ICERIK ?? new();
                // Label example: kod "P01" and adi "Gold" give "P01 - Gold".
                Planlar = planKayitlari.Select(p => new KeyValuePair<int, string>(p.id, $"{p.kod} - {p.adi}")).ToList();
            }
        }

        protected void PlanSecildi(int planId)
        {
            var plan = planKayitlari.FirstOrDefault(p => p.id == planId);
            if (plan == null)
            {
                // Only reached on a cache miss. A failed fetch leaves plan null, which the next
                // branch handles.
                var result = Api.Send<AbonePlanModel>(EndPoints.AbonePlanGet, ("id", planId.ToString()));
                if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                    plan = result.Response.ICERIK;
            }
            // An unknown plan clears only the plan id and name; the dates, name and recurrence
            // already entered are kept.
            if (plan == null)
            {
                model.PlanId = null;
                model.Plan = string.Empty;
                return;
            }
            model.PlanId = plan.id;
            model.Plan = plan.adi ?? string.Empty;
            // pertip 1 gives Haftalık and 3 gives Yıllık; every other value falls to Aylık.
            model.YinelenmeTipi = plan.pertip switch { 1 => "Haftalık", 3 => "Yıllık", _ => "Aylık" };
            // A null perdeger becomes 1, and a null islemgun keeps the day already in the model.
            model.KacPeriyottaBir = plan.perdeger ?? 1;
            model.IslemGunu = plan.islemgun ?? model.IslemGunu;
            // The plan name is used only when no subscription name was typed, so choosing another
            // plan does not overwrite user input.
            if (string.IsNullOrWhiteSpace(model.AboneAdi))
                model.AboneAdi = plan.adi ?? string.Empty;
        }

        private void Yukle(int id)
        {
            // The id is sent as an anonymous object here, while the plan and delete calls pass an
            // ("id", value) tuple.
            var result = Api.Send<AboneModel>(EndPoints.AboneGet, new { id });
            // A null ICERIK counts as failure. On any failure the current model and Title are left
            // as they were.
            if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI) || result.Response.ICERIK == null)
            {
                // The server's MESAJ is shown when present; otherwise the fixed text is shown.
                Toast?.ShowError(result.Response?.MESAJ ?? "Açmak istediğiniz abonelik bulunamadı.");
                return;
            }
            var a = result.Response.ICERIK;
            // A new instance replaces the model, so fields not listed here, such as IslemGunu,
            // take AboneCardModel's defaults. adi fills both AboneAdi and AbonelikAdi.
            model = new AboneCardModel
            {
                Id = a.id,
                AboneNo = a.bno ?? string.Empty,
                AboneAdi = a.adi ?? string.Empty,
                AbonelikAdi = a.adi ?? string.Empty,
                CariId = a.cari_id,
                Musteri = a.musteri_adi ?? string.Empty,
                MusteriTemsilcisi = a.musteri_temsilcisi_adi ?? string.Empty,
                PlanId = a.plan_id,
                Plan = a.plan_adi ?? string.Empty,
                BaslangicTarihi = a.bastar ?? DateTime.Today,
                BitisTarihi = a.bittar,
                SonrakiFaturaTarihi = a.sonbelgetar ?? DateTime.Today,
                Durum = a.belgedurum switch { 1 => "İşlemde", 2 => "Askıda", 3 => "İptal", _ => a.kesin == 1 ? "İşlemde" : "Taslak" },
                Onayli = a.kesin == 1,
                YinelenmeTipi = a.yinelenmetipi switch { 1 => "Haftalık", 3 => "Yıllık", _ => "Aylık" },
                KacPeriyottaBir = a.periyot ?? 1,
                IcNot = a.ack ?? string.Empty,
                BelgeId = a.belge_id,
                BelgeTur = a.belge_tur
            };
            // Title is the subscription number, or "Abonelik #" plus the id when the number is
            // blank.
            Title = string.IsNullOrWhiteSpace(model.AboneNo) ? $"Abonelik #{model.Id}" : model.AboneNo;
        }

        /// <summary>
        /// This is the reverse of Yukle. Taslak or unknown status gives belgedurum 0. Because Yukle
        /// shows belgedurum 0 with kesin 1 as "İşlemde", saving such a record sends belgedurum 1.
        /// </summary>
        private AboneModel ApiModeli() => new AboneModel
        {
            id = model.Id,
            bno = model.AboneNo,
            adi = model.AboneAdi,
            cari_id = model.CariId,
            musteri_adi = model.Musteri,
            musteri_temsilcisi_adi = model.MusteriTemsilcisi,
            plan_id = model.PlanId,
            plan_adi = model.Plan,
            bastar = model.BaslangicTarihi,
            bittar = model.BitisTarihi,
            sonbelgetar = model.SonrakiFaturaTarihi,
            belgedurum = model.Durum switch { "İşlemde" => 1, "Askıda" => 2, "İptal" => 3, _ => 0 },
            kesin = model.Onayli ? 1 : 0,
            yinelenmetipi = model.YinelenmeTipi switch { "Haftalık" => 1, "Yıllık" => 3, _ => 2 },
            periyot = model.KacPeriyottaBir,
            ack = model.IcNot,
            belge_id = model.BelgeId,
            belge_tur = model.BelgeTur
        };

        /// <summary>
        /// The checks run in order and stop at the first failing rule, showing one message each
        /// time.
        /// </summary>
        protected async Task ClickedSaveButton()
        {
            if (string.IsNullOrWhiteSpace(model.AboneAdi))
            {
                Toast?.ShowError("Abonelik adı zorunludur.");
                return;
            }
            if (model.KacPeriyottaBir <= 0)
            {
                Toast?.ShowError("Kaç periyotta bir değeri 0'dan büyük olmalıdır.");
                return;
            }
            // Only dates are compared, so an end date on the same day as the start date is
            // accepted.
            if (model.BitisTarihi.HasValue && model.BitisTarihi.Value.Date < model.BaslangicTarihi.Date)
            {
                Toast?.ShowError("Bitiş tarihi başlangıç tarihinden önce olamaz.");
                return;
            }

            // A positive Id means the record already exists and is updated. Otherwise it is
            // inserted, and the response's ICERIK carries the new id.
            if (model.Id > 0)
            {
                var result = Api.Send<bool>(EndPoints.AboneUpdate, ApiModeli());
                if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? "Abonelik güncellenemedi.");
                    return;
                }
            }
            else
            {
                var result = Api.Send<int>(EndPoints.AboneInsert, ApiModeli());
                if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    Toast?.ShowError(result.Response?.MESAJ ?? "Abonelik kaydedilemedi.");
                    return;
                }
                // Storing the new id makes the next save take the update branch instead of
                // inserting a duplicate.
                model.Id = result.Response.ICERIK;
            }
            Title = string.IsNullOrWhiteSpace(model.AboneNo) ? $"Abonelik #{model.Id}" : model.AboneNo;
            Toast?.ShowSuccess("Abonelik kaydedildi.");
            await InvokeAsync(StateHasChanged);
        }

        protected async Task ClickedDeleteButton()
        {
            // An unsaved record has nothing to delete, so no question is asked.
            if (model.Id <= 0)
                return;
            var cevap = await MessageBox.ShowQuestion("Bu aboneliği silmek istiyor musunuz?", "Soru");
            if (cevap != DialogResult.Yes)
                return;
            var result = Api.Send<bool>(EndPoints.AboneDelete, ("id", model.Id.ToString()));
            if (result.Status != HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                Toast?.ShowError(result.Response?.MESAJ ?? "Abonelik silinemedi.");
                return;
            }
            Toast?.ShowSuccess("Abonelik silindi.");
            // After a successful delete, the tab is closed.
            await Kapat();
        }

        protected async Task Kapat()
        {
            // When no tab layout is available, Kapat does nothing.
            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
                await layout.ClosePage(this, true);
        }

        /// <summary>
        /// Popup selections are ignored on this page.
        /// </summary>
        public Task OnPopupItemSelected<TData>(TData data) => Task.CompletedTask;

        public void Dispose()
        {
        }
    }
}
