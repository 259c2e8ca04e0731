/*
 * Backs a Blazor page that loads Firsat stages and Firsat records from the API and shows them as
 * kanban columns or as a calendar. Both lists are mapped into view models, and every save maps a
 * view model back and sends one update request. Stages load before records when the page starts,
 * and each successful load replaces the matching list. The JS kanban and calendar are started
 * after render with a shared DotNetObjectReference, then refreshed on each later render and
 * released in DisposeAsync. Flags and fields hold the state of the quick add panel, drawer, card
 * menu, activity popover, reason dialog and new-column form.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.FinansYonetimi.Personel;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using System.Net;
using System.Threading.Tasks;


namespace Client.Pages.CRM.Firsat
{
    public partial class FirsatHavuzu : ComponentBase, IAsyncDisposable, ITabLayoutPage
    {
        #region Injections

        [Inject] protected ApiService ApiClient { get; set; } = default!;
        [Inject] protected IJSRuntime JS { get; set; } = default!;

        #endregion

        #region ITabLayoutPage

        protected RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        public ITabLayoutPage Parent { get; set; } = null!;
        public Guid GUID { get; set; }
        public string? Title { get; set; }
        public string? Id { get; set; }
        public bool SinglePage => true;
        public TabPageFooterType FooterType { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; } = [];

        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        /// <summary>
        /// Nothing is released here; the JS kanban, the calendar and the object reference are
        /// released in DisposeAsync.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region MapToVm

        /// <summary>
        /// Every load and save in this class uses this check to choose between applying the result
        /// and showing a warning toast. Any status other than 200 fails before the body is read.
        /// </summary>
        protected bool ApiBasarili<T>(RequestResultModel<T> result)
        {
            if (result.Status != HttpStatusCode.OK)
            {
                return false;
            }

            // Sadece HTTP 200 yetmiyor — cevaptaki DURUM da kontrol edilmeli.
            return result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI);
        }

        /// <summary>
        /// API hata cevabından mesajı çıkar. Backend MESAJ sağlıyorsa onu göster;
        /// yoksa HTTP kod/fallback.
        /// </summary>
        protected string ApiHataMesaji<T>(RequestResultModel<T> result, string fallback)
        {
            if (!string.IsNullOrWhiteSpace(result.Response?.MESAJ))
            {
                return result.Response!.MESAJ!;
            }

            // A status of zero counts as no HTTP status, so only the fallback is shown. For
            // example, "Fırsat kaydedilemedi." with status 500 becomes "Fırsat kaydedilemedi.
            // [HTTP 500]".
            return result.Status > (HttpStatusCode)0 ? $"{fallback} [HTTP {(int)result.Status}]" : fallback;
        }

        /// <summary>
        /// Fills display defaults: "—" for a missing title, customer or responsible person, 0 for a
        /// missing amount, priority or deleted flag, and the current time for a missing record
        /// date. Activities always start empty.
        /// </summary>
        protected FirsatVm MapToVm(CrmFirsatModel model)
        {
            // The avatar colour is generated only from a real name. A record with no responsible
            // person gets the fixed grey, while the "—" placeholder is still passed to Kisalt.
            var sorumluVar = !string.IsNullOrWhiteSpace(model.sorumlu_personel);
            var sorumlu = sorumluVar ? model.sorumlu_personel! : "—";

            return new FirsatVm
            {
                Id = model.id,
                Kod = model.kod,
                Baslik = model.baslik ?? "—",
                CariId = model.cari_id,
                MusteriAdi = model.musteri_adi ?? "—",
                IletisimEmail = model.eposta,
                IletisimTelefon = model.telefon,
                Tutar = model.tahmini_deger ?? 0,
                Oncelik = model.oncelik ?? 0,
                AsamaId = model.asama_id,
                Sira = model.sira,
                ParaBirimiId = model.para_birimi_id,
                ParaBirimi = model.para_birimi,
                BeklenenKapanis = model.tahmini_kapanis_tarihi,
                SonucKapanis = model.kapanis_tarihi,
                KaynakId = model.kaynak_id,
                SorumluPersonelId = model.sorumlu_personel_id,
                SorumluPersonel = sorumlu,
                SorumluKisaltma = FirsatUiHelper.Kisalt(sorumlu),
                AvatarRenk = sorumluVar ? FirsatUiHelper.AvatarRenkUret(sorumlu) : "#94a3b8",
                KartRenkId = model.renk,
                KartRenk = PaletteIndexToHex(model.renk),
                Aciklama = model.aciklama,
                SonucTur = model.sonuc_tur,
                KazanmaNedeni = model.kazanma_nedeni,
                KaybetmeNedeni = model.kaybetme_nedeni,
                Silindi = model.silindi ?? 0,
                KayitTarihi = model.kayit_tarihi ?? DateTime.Now,
                Aktiviteler = []
            };
        }

        /// <summary>
        /// Reverse of MapToVm. Values are sent as the view model holds them, including any "—"
        /// placeholders that MapToVm wrote.
        /// </summary>
        protected CrmFirsatModel MapToApiModel(FirsatVm vm)
        {
            return new CrmFirsatModel
            {
                id = vm.Id,
                kod = vm.Kod,
                baslik = vm.Baslik,
                cari_id = vm.CariId,
                musteri_adi = vm.MusteriAdi,
                eposta = vm.IletisimEmail,
                telefon = vm.IletisimTelefon,
                asama_id = vm.AsamaId,
                sira = vm.Sira,
                tahmini_deger = vm.Tutar,
                para_birimi_id = vm.ParaBirimiId,
                para_birimi = vm.ParaBirimi,
                oncelik = vm.Oncelik,
                tahmini_kapanis_tarihi = vm.BeklenenKapanis,
                kapanis_tarihi = vm.SonucKapanis,
                kaynak_id = vm.KaynakId,
                aciklama = vm.Aciklama,
                sonuc_tur = vm.SonucTur,
                sonuc_aciklamasi = vm.SonucTur == 1 ? vm.KazanmaNedeni : (vm.SonucTur == 2 ? vm.KaybetmeNedeni : null),
                kazanma_nedeni = vm.KazanmaNedeni,
                kaybetme_nedeni = vm.KaybetmeNedeni,
                renk = vm.KartRenkId,
                sorumlu_personel_id = vm.SorumluPersonelId,
                sorumlu_personel = vm.SorumluPersonel,
                silindi = vm.Silindi,
                kayit_tarihi = vm.KayitTarihi
            };
        }

        /// <summary>
        /// A missing stage colour falls back to grey before the gradient is built, so
        /// CustomGradient always receives a value.
        /// </summary>
        protected FirsatAsamaMetadata MapStageToMeta(CrmFirsatAsamaModel model)
        {
            var renk = string.IsNullOrWhiteSpace(model.renk) ? "#94a3b8" : model.renk!;
            var gradient = FirsatAsamaMeta.CustomGradient(renk);

            // tur 2 is won, 3 is lost, and every other value is an open stage. Only tur 1 is also
            // marked Custom, so tur 0 gives an open stage that is not custom.
            var tip = model.tur switch
            {
                2 => FirsatAsamaTipi.Kazanilmis,
                3 => FirsatAsamaTipi.Kaybedilmis,
                _ => FirsatAsamaTipi.Acik
            };

            return new FirsatAsamaMetadata
            {
                Id = model.id,
                Ad = model.adi ?? "—",
                Sira = model.sira,
                Tip = tip,
                Renk = renk,
                Gradient = gradient,
                Custom = model.tur == 1,
                KazanmaYuzdesi = model.kazanma_yuzdesi ?? 0
            };
        }

        /// <summary>1-tabanlı palet indeksini palet rengine çevirir; geçersizse null.</summary>
        protected string? PaletteIndexToHex(int? index)
        {
            // Indexes start at 1. Index 1 gives CustomPalette[0], an index equal to the palette
            // length gives the last entry, and anything larger gives null.
            if (index is null || index <= 0)
                return null;

            var i = index.Value - 1;
            if (i < 0 || i >= FirsatAsamaMeta.CustomPalette.Length)
                return null;

            return FirsatAsamaMeta.CustomPalette[i];
        }

        /// <summary>Hex değerini 1-tabanlı palet indeksine çevirir; bulunamazsa null.</summary>
        protected int? PaletteHexToIndex(string? renk)
        {
            if (string.IsNullOrWhiteSpace(renk))
                return null;

            // Matching ignores case, and if a colour appears twice the first position wins. Adding
            // 1 keeps the result aligned with PaletteIndexToHex, so a hex read from index 3 maps
            // back to 3.
            var idx = Array.FindIndex(FirsatAsamaMeta.CustomPalette, x => string.Equals(x, renk, StringComparison.OrdinalIgnoreCase));
            return idx < 0 ? (int?)null : idx + 1;
        }

        #endregion

        #region Yükleme

        /// <summary>
        /// Send returns its result directly, so it is not awaited. On failure the previous
        /// Firsatlar list stays in place, and a silent call shows no toast.
        /// </summary>
        protected async Task YukleFirsatlarAsync(bool silent = false)
        {
            try
            {
                // IsLoading is cleared in the finally block, so an exception during mapping still
                // ends the loading state.
                IsLoading = true;
                var result = ApiClient.Send<List<CrmFirsatModel>>(EndPoints.CrmFirsatGetList, null);

                if (ApiBasarili(result))
                {
                    Firsatlar = (result.Response?.ICERIK ?? new List<CrmFirsatModel>()).Select(MapToVm).ToList();
                    // Keeps the selection only while the selected record is still in the new list;
                    // otherwise the selection is cleared.
                    SelectedFirsatId = Firsatlar.Any(x => x.Id == SelectedFirsatId) ? SelectedFirsatId : null;
                }
                else if (!silent)
                {
                    ShowToast(ApiHataMesaji(result, "Fırsat listesi yüklenemedi."), "warn");
                }
            }
            finally
            {
                IsLoading = false;
            }

            await InvokeAsync(StateHasChanged);
        }

        protected async Task YukleAsamalarAsync(bool silent = false)
        {
            var result = ApiClient.Send<List<CrmFirsatAsamaModel>>(EndPoints.CrmFirsatAsamaGetList, null);

            if (ApiBasarili(result))
            {
                // Stages are ordered by sira, with id breaking ties, so the column order stays
                // stable when two stages share a sira value.
                Asamalar = (result.Response?.ICERIK ?? new List<CrmFirsatAsamaModel>())
                    .OrderBy(x => x.sira)
                    .ThenBy(x => x.id)
                    .Select(MapStageToMeta)
                    .ToList();

                // Only fills the quick add target when none is set yet, so a reload keeps a column
                // the user already chose. If there is no open stage, this stays 0.
                if (QuickAddAsamaId <= 0)
                {
                    QuickAddAsamaId = GetInitialStageId();
                }
            }
            else if (!silent)
            {
                ShowToast(ApiHataMesaji(result, "Fırsat aşamaları yüklenemedi."), "warn");
            }

            await InvokeAsync(StateHasChanged);
        }

        #endregion

        #region State

        protected List<FirsatAsamaMetadata> Asamalar { get; set; } = new();
        protected List<FirsatVm> Firsatlar { get; set; } = new();

        protected string? SearchText { get; set; }
        protected string? ActiveFilter { get; set; }
        /// <summary>
        /// Passed to the calendar only when it is first created.
        /// </summary>
        protected bool IsDarkMode { get; set; } = false;
        protected int? SelectedFirsatId { get; set; }

        protected FirsatGorunum ViewMode { get; set; } = FirsatGorunum.Kanban;
        /// <summary>
        /// Always the first day of a month, and the previous, next and today helpers keep it on day
        /// 1.
        /// </summary>
        protected DateTime TakvimAy { get; set; } = new(DateTime.Today.Year, DateTime.Today.Month, 1);

        protected bool QuickAddVisible { get; set; }
        /// <summary>
        /// Column that a quick-added record goes into. A value of 0 or less means no column, and
        /// OpenQuickAdd refuses it.
        /// </summary>
        protected int QuickAddAsamaId { get; set; }

        // Düzenleme modu (hızlı ekleme paneli için)
        protected bool QuickEditMode { get; set; }
        protected int? QuickEditId { get; set; }
        protected int? QuickCariId { get; set; }
        protected string? QuickKontakArama { get; set; }
        protected CariModel? QuickSecilenCari { get; set; }


        protected string? QuickBaslik { get; set; }
        protected string? QuickEmail { get; set; }
        protected string? QuickTelefon { get; set; }
        protected double? QuickTutar { get; set; }
        protected int QuickOncelik { get; set; }

        public List<Func<object, Task>>? PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();


        protected bool IsLoading { get; set; }
        /// <summary>
        /// A title or a selected cari is enough to submit. For example, an empty title with a cari
        /// chosen returns true.
        /// </summary>
        protected bool CanSubmitQuickAdd
        {
            get
            {
                return 
                  !string.IsNullOrWhiteSpace(QuickBaslik) ||
                  QuickCariId is not null;
            }
        }

        protected bool DrawerVisible { get; set; }
        protected FirsatVm? DrawerFirsat { get; set; }
        protected List<string> DrawerSekmeler { get; } = new() { "Özet", "Aktiviteler", "Tekliflar" };
        /// <summary>
        /// Must match one of the names in DrawerSekmeler, or no tab will look active.
        /// </summary>
        protected string DrawerActiveTab { get; set; } = "Özet";

        protected bool CardMenuVisible { get; set; }
        protected FirsatVm? CardMenuFirsat { get; set; }
        protected double CardMenuX { get; set; }
        protected double CardMenuY { get; set; }

        protected bool ActivityPopoverVisible { get; set; }
        protected FirsatVm? ActivityPopoverFirsat { get; set; }
        protected double ActivityPopoverX { get; set; }
        protected double ActivityPopoverY { get; set; }

        protected FirsatVm? ActivityPlannerFirsat { get; set; }
        protected string? ActivityPlannerTitle { get; set; }
        protected string? ActivityPlannerNote { get; set; }
        protected DateTime ActivityPlannerDate { get; set; }
        protected FirsatAktiviteTipi ActivityPlannerType { get; set; } = FirsatAktiviteTipi.Arama;

        protected bool NedenDialogVisible { get; set; }
        protected FirsatAsamaTipi NedenDialogTip { get; set; } = FirsatAsamaTipi.Kazanilmis;
        protected FirsatVm? NedenDialogFirsat { get; set; }
        protected string? NedenDialogText { get; set; }
        private int _nedenDialogPrevAsama;

        protected bool AddColumnRailVisible { get; set; }
        protected bool AddColumnFormVisible { get; set; }
        protected string? YeniKolonAdi { get; set; }
        protected string? YeniKolonRenk { get; set; }

        private ToastProvider? Toast { get; set; }
        private QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        private QuavinexSelectBoxGridDataSource<PersonelModel, PersonelAra> _personelDataSource;

        #endregion

        #region Helpers

        /// <summary>
        /// Returns null for an unknown stage id; GetMetaOrDefault is the variant that never returns
        /// null.
        /// </summary>
        protected FirsatAsamaMetadata? GetMeta(int asamaId)
            => Asamalar.FirstOrDefault(a => a.Id == asamaId);

        /// <summary>Bozuk/eksik veriye karşı güvenli meta: bilinmeyen aşama → ilk aşama veya varsayılan.</summary>
        protected FirsatAsamaMetadata GetMetaOrDefault(int asamaId)
            => GetMeta(asamaId) ?? Asamalar.FirstOrDefault() ?? new FirsatAsamaMetadata
            {
                Id = asamaId,
                Ad = "—",
                Renk = "#94a3b8"
            };

        /// <summary>
        /// Picks the open stage with the lowest Sira, with Id breaking ties. Returns 0 when there
        /// is no open stage, because FirstOrDefault on ints gives 0.
        /// </summary>
        protected int GetInitialStageId()
            => Asamalar.Where(a => a.Tip == FirsatAsamaTipi.Acik).OrderBy(a => a.Sira).ThenBy(a => a.Id).Select(a => a.Id).FirstOrDefault();

        /// <summary>
        /// Same choice as GetInitialStageId but skips one stage. With open stages A (sira 1) and B
        /// (sira 2), excluding A returns B; if only the excluded stage is open, it returns 0.
        /// </summary>
        protected int GetFallbackStageId(int excludingStageId)
            => Asamalar.Where(a => a.Tip == FirsatAsamaTipi.Acik && a.Id != excludingStageId).OrderBy(a => a.Sira).ThenBy(a => a.Id).Select(a => a.Id).FirstOrDefault();

        /// <summary>
        /// Only open stages can be deleted, and only while another open stage exists, so
        /// GetFallbackStageId still has a stage to return.
        /// </summary>
        protected bool CanDeleteStage(FirsatAsamaMetadata meta)
            => meta.Tip == FirsatAsamaTipi.Acik && Asamalar.Count(a => a.Tip == FirsatAsamaTipi.Acik) > 1;

        /// <summary>Her aşamanın kartlarını sıra değerine göre tek tek, sırayla kaydeder.</summary>
        protected async Task<bool> KaydetKolonSirasiAsync(params int[] asamaIds)
        {
            // Distinct saves a column once even when the same id is passed twice, for example as
            // both source and target of a move within one column.
            foreach (var asamaId in asamaIds.Distinct())
            {
                var kartlar = Firsatlar.Where(f => f.AsamaId == asamaId).OrderBy(f => f.Sira).ToList();
                foreach (var v in kartlar)
                {
                    // Stops at the first failed save. Cards already saved stay saved, and
                    // KaydetFirsatAsync has already shown the toast and reloaded the list. A
                    // column of ten cards costs ten requests.
                    if (!await KaydetFirsatAsync(v))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true only when ApiBasarili accepts the response.
        /// </summary>
        protected async Task<bool> KaydetFirsatAsync(FirsatVm vm)
        {
            var model = MapToApiModel(vm);
            var result = ApiClient.Send<bool>(EndPoints.CrmFirsatUpdate, model);

            if (ApiBasarili(result))
            {
                return true;
            }

            ShowToast(ApiHataMesaji(result, "Fırsat kaydedilemedi."), "warn");
            // After a failed save the list is reloaded silently, so the board shows the server's
            // data again and only the save error is shown as a toast.
            await YukleFirsatlarAsync(silent: true);
            return false;
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Runs before OnInitializedAsync, so the cari and personel data sources and the footer
        /// buttons exist before any data is loaded.
        /// </summary>
        protected override void OnInitialized()
        {
            _cariDataSource = modernSelectBoxGridDataSources.CariTumTipler();
            _personelDataSource = modernSelectBoxGridDataSources.PersonelAktif();

            SetFooterButtons();
        }

        protected override async Task OnInitializedAsync()
        {
            // Stages load first so that column metadata and the quick add target are ready when
            // the records arrive.
            await YukleAsamalarAsync();
            await YukleFirsatlarAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created once. DisposeAsync treats a non-null value as the sign that kanban setup
                // was attempted.
                _selfRef = DotNetObjectReference.Create(this);
                await Task.Yield();
                await TryInitKanban();
            }
            else
            {
                // Later renders only call rebind, not init.
                await TryRebindKanban();
            }

            // The calendar is set up only while the calendar view is active.
            if (ViewMode == FirsatGorunum.Takvim)
            {
                if (!_takvimInitialized)
                {
                    try
                    {
                        await JS.InvokeVoidAsync("firsatTakvim.init", takvimRef, _selfRef, BuildTakvimEvents(), IsDarkMode);
                        // Set only after init succeeds, so a failed init is attempted again on the
                        // next render in calendar view.
                        _takvimInitialized = true;
                    }
                    catch { /* JS henüz hazır değil, bir sonraki turda tekrar denenir */ }
                }
                else
                {
                    try
                    {
                        // Each render after setup sends the full event list again and then resizes
                        // the calendar.
                        await JS.InvokeVoidAsync("firsatTakvim.updateEvents", takvimRef, BuildTakvimEvents());
                        await JS.InvokeVoidAsync("firsatTakvim.refreshSize", takvimRef);
                    }
                    catch { }
                }
            }
        }

        #endregion

        #region Kanban JS interop (DevExpress Kanban + HTML5 DnD)

        private ElementReference rootRef;
        private ElementReference kanbanRef;
        private ElementReference takvimRef;
        private DotNetObjectReference<FirsatHavuzu>? _selfRef;
        private bool _takvimInitialized;

        private async Task TryInitKanban()
        {
            try
            {
                await JS.InvokeVoidAsync("firsatKanban.init", kanbanRef, _selfRef);
            }
            catch { /* JS henüz hazır değil, OnAfterRenderAsync sonraki turda tekrar dener */ }
        }

        private async Task TryRebindKanban()
        {
            try
            {
                await JS.InvokeVoidAsync("firsatKanban.rebind", kanbanRef);
            }
            catch { }
        }

        /// <summary>
        /// Each JS dispose call sits in its own try block, so a failure in the kanban dispose does
        /// not skip the calendar dispose. The object reference is released only after both calls.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            try
            {
                if (_selfRef is not null)
                {
                    await JS.InvokeVoidAsync("firsatKanban.dispose", kanbanRef);
                }
            }
            catch { }

            try
            {
                if (_takvimInitialized)
                {
                    await JS.InvokeVoidAsync("firsatTakvim.dispose", takvimRef);
                }
            }
            catch { }

            _selfRef?.Dispose();
        }

        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            await Task.CompletedTask;
        }

        #endregion

        #region Kanban

        /// <summary>
        /// The search text is trimmed and compared without case against title, customer name and
        /// responsible person. For example, "  acme " matches "ACME Ltd". Cards come back ordered
        /// by Sira.
        /// </summary>
        protected List<FirsatVm> GetFirsatlarFor(int asamaId)
        {
            var list = Firsatlar.Where(f => f.AsamaId == asamaId);

            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                var q = SearchText.Trim();
                list = list.Where(f =>
                    f.Baslik.Contains(q, StringComparison.OrdinalIgnoreCase) ||
                    f.MusteriAdi.Contains(q, StringComparison.OrdinalIgnoreCase) ||
                    f.SorumluPersonel.Contains(q, StringComparison.OrdinalIgnoreCase));
            }

            return list.OrderBy(f => f.Sira).ToList();
        }

        /// <summary>
        /// Won and lost columns show 100 if they hold any card and 0 otherwise. Open columns add 12
        /// per card up to 100, so 5 cards give 60 and 9 cards give 100 (108 capped).
        /// </summary>
        protected static int ProgressFor(List<FirsatVm> firsatlar, FirsatAsamaMetadata meta)
        {
            if (meta.Tip == FirsatAsamaTipi.Kazanilmis)
                return firsatlar.Any() ? 100 : 0;
            if (meta.Tip == FirsatAsamaTipi.Kaybedilmis)
                return firsatlar.Any() ? 100 : 0;

            return Math.Min(100, firsatlar.Count * 12);
        }

        protected static string ColumnTipClass(FirsatAsamaMetadata meta)
            => meta.Tip switch
            {
                FirsatAsamaTipi.Kazanilmis => "fh-column--won",
                FirsatAsamaTipi.Kaybedilmis => "fh-column--lost",
                _ => ""
            };

        /// <summary>
        /// Priorities 1 to 3 each get their own card class; 0 or any other value gets none.
        /// </summary>
        protected static string PriorityClass(int oncelik)
            => oncelik switch
            {
                3 => "fh-card--p3",
                2 => "fh-card--p2",
                1 => "fh-card--p1",
                _ => ""
            };

        protected void ClearFilter() => ActiveFilter = null;

        /// <summary>
        /// Only shows an info toast.
        /// </summary>
        protected void ToggleGenerateMenu()
        {
            ShowToast("Generate menüsü yakında 🚀", "info");
        }

        /// <summary>
        /// Selecting the view already shown does nothing. Otherwise quick add and all floating
        /// panels close first.
        /// </summary>
        protected void SwitchView(FirsatGorunum mode)
        {
            if (ViewMode == mode)
                return;

            ViewMode = mode;

            QuickAddVisible = false;
            CloseDrawer();
            CloseCardMenu();
            CloseActivityPopover();

            // The footer buttons depend on the view, so they are rebuilt and the tab layout is
            // asked to redraw the page.
            SetFooterButtons();

            // Footer butonları değiştiği için sayfayı yeniden çiz.
            var layout = TabPageManager.GetTabLayout();
            layout?.RefreshPage(this);
        }

        /// <summary>
        /// Clears the selection and closes every panel before reloading. Stages reload without a
        /// toast, and records reload with one.
        /// </summary>
        protected async Task RefreshData()
        {
            SelectedFirsatId = null;
            QuickAddVisible = false;
            CloseDrawer();
            CloseCardMenu();
            CloseActivityPopover();

            await YukleAsamalarAsync(silent: true);
            await YukleFirsatlarAsync();
            await TryRebindKanban();
            await InvokeAsync(StateHasChanged);
            ShowToast("Kanban yenilendi.", "success");
        }

        #endregion

        #region Takvim helpers

        /// <summary>
        /// AddMonths on the first day of a month always lands on day 1.
        /// </summary>
        protected void TakvimPrevAy() => TakvimAy = TakvimAy.AddMonths(-1);
        protected void TakvimNextAy() => TakvimAy = TakvimAy.AddMonths(1);
        protected void TakvimBugun() => TakvimAy = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        /// <summary>
        /// Date handed to quick add when it is opened from the calendar; null otherwise.
        /// </summary>
        protected DateTime? QuickAddPresetDate { get; set; }

        /// <summary>
        /// A stage id of 0 or less, which GetInitialStageId returns when there is no open stage,
        /// leaves quick add closed. Fields are reset before the target column and date are stored.
        /// </summary>
        protected void OpenQuickAdd(int asamaId, DateTime? presetDate = null)
        {
            if (asamaId <= 0)
                return;

            ResetQuickAdd();
            QuickAddAsamaId = asamaId;
            QuickAddPresetDate = presetDate;

            CloseDrawer();
            if (ViewMode != FirsatGorunum.Kanban)
                SwitchView(FirsatGorunum.Kanban);
            // Shown after the switch, which hides quick add.
            QuickAddVisible = true;
        }

        protected void CancelQuickAdd()
        {
            QuickAddVisible = false;
            ResetQuickAdd();
        }

        /// <summary>
        /// The selected cari becomes an empty CariModel rather than null, and text fields become
        /// empty strings.
        /// </summary>
        private void ResetQuickAdd()
        {
            QuickEditMode = false;
            QuickEditId = null;
            QuickCariId = null;
            QuickSecilenCari = new CariModel();
            QuickKontakArama = "";
            QuickBaslik = "";
            QuickEmail = "";
            QuickTelefon = "";
            QuickTutar = null;
            QuickOncelik = 0;
        }

        /// <summary>
        /// Takes the first non-null of fgsm, ftel, sgsm and stel, then trims it. An empty but
        /// non-null fgsm ends the search, because ?? skips only null.
        /// </summary>
        private static string ResolveCariTelefon(CariModel? cari)
            => (cari?.fgsm ?? cari?.ftel ?? cari?.sgsm ?? cari?.stel ?? string.Empty).Trim();

        /// <summary>
        /// A null cari clears the selection and search text but keeps any email and phone already
        /// typed. A non-null cari overwrites both, with empty strings when it has none.
        /// </summary>
        private void ApplyQuickCari(CariModel? cari)
        {
            QuickSecilenCari = cari ?? new CariModel();
            QuickCariId = cari?.id;
            QuickKontakArama = cari?.adi?.Trim() ?? string.Empty;

            if (cari is null)
                return;

            QuickEmail = cari.femail?.Trim() ?? string.Empty;
            QuickTelefon = ResolveCariTelefon(cari);
        }


        /// <summary>
        /// Applies whatever model the select box delivers, including null.
        /// </summary>
        protected void OnQuickCariSelecting(SelectBoxSelectingEventArgs<CariModel> cari)
        {
            ApplyQuickCari(cari.Model);
        }

        /// <summary>
        /// Only a cari with a positive id is applied, so a cleared value here leaves the quick add
        /// fields as they are.
        /// </summary>
        protected void OnQuickCariChanged(CariModel? cari)
        {
            if (cari is not null && cari.id is not null && cari.id > 0) 
                ApplyQuickCari(cari);
        }

        /// <summary>
        /// Changes the drawer's view model object directly; nothing is saved here. A null cari
        /// clears CariId and sets the customer name to empty but keeps the contact fields.
        /// </summary>
        private void ApplyCariToDrawer(CariModel? cari)
        {
            if (DrawerFirsat is null) return;

            DrawerFirsat.CariId = cari?.id;
            DrawerFirsat.MusteriAdi = cari?.adi?.Trim() ?? string.Empty;

            if (cari is null)
                return;

            // Unlike quick add, a cari without an email leaves null here rather than an empty
            // string.
            DrawerFirsat.IletisimEmail = cari.femail?.Trim();
            DrawerFirsat.IletisimTelefon = ResolveCariTelefon(cari);
        }

        /// <summary>
        /// Passes the select box model to ApplyCariToDrawer, which ignores it when no drawer record
        /// is open.
        /// </summary>
        protected void OnDrawerCariSelecting(SelectBoxSelectingEventArgs<CariModel> cari)
        {
            ApplyCariToDrawer(cari.Model);
        }

        #endregion

    }
}
