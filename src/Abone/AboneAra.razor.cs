/*
 * Shows a searchable, filterable list of subscription records as a tab page, and lets the user
 * open, create, edit or delete them. On initialisation it builds the dropdown option lists and
 * grid columns. After the first render it fetches all records from the API, maps each one to a
 * display row in Items, and narrows them by free-text search and the grid's active filters into
 * FilteredItems. Row selection is kept in SelectedItem, and the edit, delete and source-order
 * commands all read it. A delete that the server refuses because of an approved linked order can
 * lead to opening that order instead.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Client.Pages.SatisDagitim.Siparis;

namespace Client.Pages.Abone
{
    public partial class AboneAra : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        /// <summary>
        /// The public members down to Dispose serve the tab layout: the popup selection hooks
        /// complete at once and do nothing, and Dispose releases nothing.
        /// </summary>
        public string Title { get; set; } = "Abonelikler";
        public string Id { get; set; } = "abone_ara";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.PageButton;
        public Dictionary<string, object> PageParameters { get; set; } = new();
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        public bool FromPopup { get; set; }
        public Task ClearPopupSelectedFunctions() => Task.CompletedTask;
        public Task OnPopupItemSelected<TData>(TData data) => Task.CompletedTask;
        public void Dispose() { }

        bool LoadingPanelVisible { get; set; }
        ToastProvider Toast { get; set; }
        MessageBox MessageBox { get; set; }
        GridViewTemplate gridView { get; set; }
        YGrid<AboneListItem> grid { get; set; }
        /// <summary>
        /// Items holds every mapped row from the last load and is emptied when a load fails;
        /// FilteredItems is rebuilt from it by each LoadGridData call.
        /// </summary>
        List<AboneListItem> Items { get; set; } = new();
        List<AboneListItem> FilteredItems { get; set; } = new();
        AboneListItem SelectedItem { get; set; }
        string SearchText { get; set; } = string.Empty;
        List<GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// Each dropdown pair holds the filter value as its key and the label as its value; the
        /// empty key stands for "all".
        /// </summary>
        private List<KeyValuePair<string, string>> DurumDropdownData { get; set; } = new();
        private List<KeyValuePair<string, string>> PeriyotDropdownData { get; set; } = new();
        private List<KeyValuePair<string, string>> TemsilciDropdownData { get; set; } = new();
        private List<KeyValuePair<string, string>> BelgeDurumuDropdownData { get; set; } = new();

        public AboneAra()
        {
        }

        /// <summary>
        /// The config is created anew on every read, so Height follows the current FromPopup value.
        /// </summary>
        GridConfig GridConfig => new()
        {
            Id = "grid-abone",
            Height = FromPopup ? "calc(80vh - 110px)" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Single,
        };

        /// <summary>
        /// The loading panel is switched on here so it shows until the first data load finishes;
        /// Items is still empty, so the representative list holds only "Tümü".
        /// </summary>
        protected override void OnInitialized()
        {
            LoadingPanelVisible = true;
            InitDropdowns();
            InitColumns();
            SetFooter();
            base.OnInitialized();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Loading starts only after the first render and is not awaited, so rendering is
                // not blocked; LoadGridData re-renders the page itself through InvokeAsync.
                _ = LoadGridData();
            }

            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Runs again after every load so the representative options match the current Items. For
        /// example, representatives "B", "A", "A" and a blank one give the options Tümü, A, B.
        /// </summary>
        private void InitDropdowns()
        {
            DurumDropdownData =
            [
                new KeyValuePair<string, string>("", "Tümü"),
                new KeyValuePair<string, string>("İşlemde", "İşlemde"),
                new KeyValuePair<string, string>("Askıda", "Askıda"),
                new KeyValuePair<string, string>("İptal", "İptal"),
            ];

            PeriyotDropdownData =
            [
                new KeyValuePair<string, string>("", "Tümü"),
                new KeyValuePair<string, string>("Aylık", "Aylık"),
                new KeyValuePair<string, string>("3 Aylık", "3 Aylık"),
                new KeyValuePair<string, string>("Yıllık", "Yıllık"),
            ];

            TemsilciDropdownData = [new KeyValuePair<string, string>("", "Tümü")];
            TemsilciDropdownData.AddRange(Items.Where(x => !string.IsNullOrWhiteSpace(x.MusteriTemsilcisi)).Select(x => x.MusteriTemsilcisi).Distinct().OrderBy(x => x).Select(x => new KeyValuePair<string, string>(x, x)));

            // These keys are the ones ApplyBelgeFilter checks: "2" selects overdue rows, "1" rows
            // awaiting a document, and "0" rows not awaiting one.
            BelgeDurumuDropdownData =
            [
                new KeyValuePair<string, string>("", "Tümü"),
                new KeyValuePair<string, string>("1", "Belge Bekleyen"),
                new KeyValuePair<string, string>("0", "Belge Beklemeyen"),
                new KeyValuePair<string, string>("2", "Geciken"),
            ];
        }

        private void InitColumns()
        {
            // The order counter goes up once per column, giving positions 0 to 14 in the listed
            // sequence; the ID, start date and end date columns begin hidden.
            GridColumnsBuilder columns = new();
            int order = 0;

            columns.AddReadOnlyColumn("ID", nameof(AboneListItem.Id), order++).Width("60").Hidden();
            columns.AddReadOnlyColumn("Abonelik No", nameof(AboneListItem.AboneNo), order++).Width("120");
            columns.AddReadOnlyColumn("Müşteri", nameof(AboneListItem.Musteri), order++).MinWidth(180).Width("auto");
            columns.AddReadOnlyColumn("Abonelik Adı", nameof(AboneListItem.AboneAdi), order++).MinWidth(170).Width("auto");
            columns.AddReadOnlyColumn("Plan", nameof(AboneListItem.Plan), order++).Width("140");
            columns.AddReadOnlyColumn("Müşteri Temsilcisi", nameof(AboneListItem.MusteriTemsilcisi), order++).Width("170");
            columns.AddReadOnlyColumn("Başlangıç Tarihi", nameof(AboneListItem.BaslangicTarihi), order++).Width("140").Hidden();
            columns.AddReadOnlyColumn("Bitiş Tarihi", nameof(AboneListItem.BitisTarihi), order++).Width("140").Hidden();
            columns.AddReadOnlyColumn("Sonraki Fatura", nameof(AboneListItem.SonrakiFaturaTarihi), order++).Width("140");
            columns.AddReadOnlyColumn("Yinelenen Tutar", nameof(AboneListItem.YinelenenTutar), order++).Width("130");
            columns.AddReadOnlyColumn("Onay", nameof(AboneListItem.Onay), order++).Width("110").AlignCenter();
            columns.AddReadOnlyColumn("Para Birimi", nameof(AboneListItem.ParaBirimi), order++).Width("100");
            columns.AddReadOnlyColumn("Periyot", nameof(AboneListItem.Periyot), order++).Width("120");
            columns.AddReadOnlyColumn("Aktivite", nameof(AboneListItem.AktiviteSayisi), order++).Width("90");
            columns.AddReadOnlyColumn("Durum", nameof(AboneListItem.Durum), order++).Width("110");

            GridColumns = columns.Build();
        }

        /// <summary>
        /// The "as" cast makes any value that is not an AboneListItem clear the selection. The
        /// layout is then refreshed so the page reflects the new selection.
        /// </summary>
        private async Task OnSelectedItemChanged(object item)
        {
            SelectedItem = item as AboneListItem;
            RefreshTabLayout();
            await Task.CompletedTask;
        }

        private void RefreshTabLayout()
        {
            // If no tab layout is available, nothing is refreshed.
            TabPageLayout? layout = TabPageManager.GetTabLayout();
            layout?.RefreshPage(this);
        }

        /// <summary>
        /// Fetches the data first, then filters it in memory, so every call re-reads the server,
        /// including the reload after a delete.
        /// </summary>
        private async Task LoadGridData()
        {
            LoadingPanelVisible = true;
            await InvokeAsync(StateHasChanged);
            await LoadApiData();

            IEnumerable<AboneListItem> result = Items;

            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                // The term is trimmed and lowercased and then matched as a substring of five
                // fields joined by spaces. As a result, "ab-1 ali" matches a row with AboneNo
                // "AB-1" and Musteri "Ali".
                string term = SearchText.Trim().ToLowerInvariant();
                result = result.Where(item =>
                    $"{item.AboneNo} {item.Musteri} {item.AboneAdi} {item.Plan} {item.MusteriTemsilcisi}".ToLowerInvariant().Contains(term));
            }

            // With no grid view there are no filters. Only active filters apply, and each one
            // narrows the result of the previous one, so they combine as AND.
            List<Filtre> filters = gridView?.GetFilters(false) ?? new List<Filtre>();
            foreach (Filtre filter in filters.Where(x => x.FilterActive))
            {
                result = ApplyFilter(result, filter);
            }

            // The result is materialised once here. The selection is cleared because the
            // previously selected row may no longer be in the list.
            FilteredItems = result.ToList();
            SelectedItem = null;
            LoadingPanelVisible = false;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Api.Send is called synchronously, and the returned task is always already complete. A
        /// load counts as successful only with HTTP 200 and a DURUM equal to the success message.
        /// </summary>
        private Task LoadApiData()
        {
            RequestResultModel<List<AboneListModel>> result = Api.Send<List<AboneListModel>>(EndPoints.AboneGetList);

            if (result.Status != System.Net.HttpStatusCode.OK || result.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // On failure the list is emptied and the dropdowns are rebuilt, so the
                // representative options drop back to "Tümü". The toast shows the server's
                // message, or a fallback text when there is none.
                Items = new List<AboneListItem>();
                InitDropdowns();
                Toast?.ShowError(result.Response?.MESAJ ?? "Abonelik listesi alınamadı.");
                return Task.CompletedTask;
            }

            // A null ICERIK is treated as an empty list, not as a failure.
            Items = (result.Response.ICERIK ?? new List<AboneListModel>())
                .Select(MapListItem)
                .ToList();

            InitDropdowns();
            return Task.CompletedTask;
        }

        private static AboneListItem MapListItem(AboneListModel item)
        {
            // If the last document date is missing, today is used as the next invoice date.
            DateTime nextInvoiceDate = item.sonbelgetar ?? DateTime.Today;
            // Status codes 1, 2 and 3 map to fixed labels. Any other code falls back to the
            // approval flag: kesin 1 gives "İşlemde", and anything else gives "Taslak".
            string durum = item.belgedurum switch
            {
                1 => "İşlemde",
                2 => "Askıda",
                3 => "İptal",
                _ => item.kesin == 1 ? "İşlemde" : "Taslak"
            };

            // Recurrence type 1 is weekly and 3 is yearly, and every other value is monthly.
            // Combined with the count below, periyot 3 with type 2 gives "3 Aylık". A missing
            // count gives an empty string.
            string periyot = item.yinelenmetipi switch
            {
                1 => "Haftalık",
                3 => "Yıllık",
                _ => "Aylık"
            };

            int aktiviteSayisi = 0;

            // BelgeBekliyor covers in-process rows whose next invoice is at most three days ahead,
            // including past dates, and GecikmeVar covers only past dates, so GecikmeVar implies
            // BelgeBekliyor. For example, if today is the 10th, the 13th sets only BelgeBekliyor,
            // while the 9th sets both.
            return new AboneListItem
            {
                Id = item.id,
                BelgeId = item.belge_id,
                BelgeTur = item.belge_tur,
                AboneNo = item.bno ?? string.Empty,
                Musteri = item.musteri_adi ?? string.Empty,
                AboneAdi = item.adi ?? string.Empty,
                AbonelikAdi = item.adi ?? string.Empty,
                Plan = item.plan_adi ?? string.Empty,
                MusteriTemsilcisi = item.musteri_temsilcisi_adi ?? string.Empty,
                BaslangicTarihi = item.bastar,
                BitisTarihi = item.bittar,
                SonrakiFaturaTarihi = nextInvoiceDate,
                YinelenenTutar = 0,
                Onay = item.kesin == 1,
                ParaBirimi = "TRY",
                Periyot = item.periyot.HasValue ? $"{item.periyot} {periyot}" : string.Empty,
                Durum = durum,
                AktiviteSayisi = aktiviteSayisi,
                BelgeBekliyor = durum == "İşlemde" && nextInvoiceDate.Date <= DateTime.Today.AddDays(3),
                GecikmeVar = durum == "İşlemde" && nextInvoiceDate.Date < DateTime.Today,
            };
        }

        private IEnumerable<AboneListItem> ApplyFilter(IEnumerable<AboneListItem> source, Filtre filter)
        {
            // The date range reads both bounds itself, so it is applied even when the first is empty.
            if (filter.FilterName == "sonraki_fatura")
            {
                return ApplyDateRangeFilter(source, filter);
            }

            if (string.IsNullOrWhiteSpace(filter.FilterValue1))
            {
                return source;
            }

            // The value is split on commas, trimmed, and stripped of single quotes into a
            // case-insensitive set, so "'Aylık', 'yıllık'" becomes {Aylık, yıllık}.
            HashSet<string> values = filter.FilterValue1.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(v => v.Trim('\''))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            // A filter name not listed here leaves the rows unchanged.
            return filter.FilterName switch
            {
                "durum" => source.Where(x => values.Contains(x.Durum)),
                "periyot" => source.Where(x => values.Contains(x.Periyot) || (x.Periyot.StartsWith("1 ") && values.Contains(x.Periyot.Substring(2)))),
                "temsilci" => source.Where(x => values.Contains(x.MusteriTemsilcisi)),
                "belge" => ApplyBelgeFilter(source, values),
                "sonraki_fatura" => ApplyDateRangeFilter(source, filter),
                _ => source
            };
        }

        /// <summary>
        /// Only one condition is applied, in the order "2", then "1", then "0". For example,
        /// selecting both "1" and "0" keeps only the rows awaiting a document.
        /// </summary>
        private IEnumerable<AboneListItem> ApplyBelgeFilter(IEnumerable<AboneListItem> source, HashSet<string> values)
        {
            if (values.Contains("2"))
            {
                return source.Where(x => x.GecikmeVar);
            }

            if (values.Contains("1"))
            {
                return source.Where(x => x.BelgeBekliyor);
            }

            if (values.Contains("0"))
            {
                return source.Where(x => !x.BelgeBekliyor);
            }

            return source;
        }

        /// <summary>
        /// A bound that is empty or fails to parse is ignored, so a single bound gives an
        /// open-ended range. Parsing uses the current culture, and both bounds are inclusive and
        /// compare dates only.
        /// </summary>
        private IEnumerable<AboneListItem> ApplyDateRangeFilter(IEnumerable<AboneListItem> source, Filtre filter)
        {
            DateTime? start = null;
            DateTime? end = null;

            if (DateTime.TryParse(filter.FilterValue1, out DateTime s)) start = s.Date;
            if (DateTime.TryParse(filter.FilterValue2, out DateTime e)) end = e.Date;

            if (start.HasValue) source = source.Where(x => x.SonrakiFaturaTarihi.Date >= start.Value);
            if (end.HasValue) source = source.Where(x => x.SonrakiFaturaTarihi.Date <= end.Value);

            return source;
        }

        private async Task GridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // The visible index is mapped back to the data item, and a row that is not an
            // AboneListItem opens nothing.
            if (grid?.GetDataItem(e.VisibleIndex) is AboneListItem item)
            {
                await AcKart(item.Id);
            }
        }

        /// <summary>
        /// Opens the card page with the record's id as its "id" parameter; if there is no tab
        /// layout, nothing opens.
        /// </summary>
        private async Task AcKart(int id)
        {
            TabPageLayout? layout = TabPageManager.GetTabLayout();

            if (layout is not null)
            {
                await layout.OpenPage<AboneKart>(new("id", id));
            }
        }

        private async Task YeniKayitAc()
        {
            TabPageLayout? layout = TabPageManager.GetTabLayout();

            if (layout is not null)
            {
                // Opening the card without an id parameter gives an empty card for a new record.
                await layout.OpenPage<AboneKart>();
            }
        }

        /// <summary>
        /// Editing requires a selection and reuses the same card-opening path as a double click.
        /// </summary>
        private Task Duzenle()
        {
            if (SelectedItem is null)
            {
                Toast?.ShowError("Düzenlemek istediğiniz kaydı seçiniz.");
                return Task.CompletedTask;
            }

            return AcKart(SelectedItem.Id);
        }

        private async Task Sil()
        {
            if (SelectedItem is null)
            {
                Toast?.ShowError("Silmek istediğiniz kaydı seçiniz.");
                return;
            }

            // Approved records are rejected before the user is asked or the server is called.
            if (SelectedItem.Onay)
            {
                Toast?.ShowError("Onaylı abonelik kartları silinemez. Önce onayı kaldırınız.");
                return;
            }

            DialogResult result = await MessageBox.ShowQuestion("'" + SelectedItem.AboneNo + "' numaralı abonelik kaydı silinecek. Emin misiniz?", "Soru");

            if (result != DialogResult.Yes)
            {
                return;
            }

            // Deletion is sent synchronously, with the id passed as a string parameter.
            RequestResultModel<bool> deleteResult = Api.Send<bool>(EndPoints.AboneDelete, ("id", SelectedItem.Id.ToString()));

            if (deleteResult.Status != System.Net.HttpStatusCode.OK || deleteResult.Response?.DURUM != EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                // Only the server's specific refusal about an approved linked order offers a jump
                // to that order. The error toast below still appears afterwards, whatever the user
                // answers.
                if (BagliSiparisOnayliMesaji(deleteResult.Response?.MESAJ))
                {
                    DialogResult kaynakGitResult = await MessageBox.ShowQuestion("Bağlı alınan sipariş onaylı olduğu için abonelik kartı silinemez. Önce sipariş belgesinin onayını kaldırmanız gerekir. Kaynak sipariş belgesini açmak ister misiniz?", "Soru");
                    if (kaynakGitResult == DialogResult.Yes)
                    {
                        await KaynakSipariseGit();
                    }
                }

                Toast?.ShowError(deleteResult.Response?.MESAJ ?? "Abonelik kaydı silinemedi.");
                return;
            }

            Toast?.ShowSuccess("Abonelik kaydı silindi.");
            // After a successful delete the selection is cleared and the list is reloaded from the
            // server.
            SelectedItem = null;
            await LoadGridData();
        }

        /// <summary>
        /// A null or blank message never matches; otherwise the known refusal text is searched for
        /// as a case-insensitive substring.
        /// </summary>
        private static bool BagliSiparisOnayliMesaji(string? mesaj)
        {
            return !string.IsNullOrWhiteSpace(mesaj) &&
                   mesaj.Contains("Bağlı alınan sipariş onaylı olduğu için abonelik kartı silinemez.", StringComparison.OrdinalIgnoreCase);
        }

        private async Task KaynakSipariseGit()
        {
            // Starts from the selected row's source document values, which may be null or
            // non-positive.
            int? belgeId = SelectedItem?.BelgeId;
            int? belgeTur = SelectedItem?.BelgeTur;

            // If either value is unusable, the full record is fetched and its values replace both.
            // If that fetch fails, the row's values are kept and the check below rejects them.
            if ((!belgeId.HasValue || belgeId.Value <= 0 || !belgeTur.HasValue || belgeTur.Value <= 0) && SelectedItem is not null)
            {
                RequestResultModel<AboneModel> aboneResult = Api.Send<AboneModel>(EndPoints.AboneGet, new { id = SelectedItem.Id });
                if (aboneResult.Status == System.Net.HttpStatusCode.OK
                    && aboneResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili)
                    && aboneResult.Response.ICERIK is not null)
                {
                    belgeId = aboneResult.Response.ICERIK.belge_id;
                    belgeTur = aboneResult.Response.ICERIK.belge_tur;
                }
            }

            if (!belgeId.HasValue || belgeId.Value <= 0 || !belgeTur.HasValue || belgeTur.Value <= 0)
            {
                Toast?.ShowError("Kaynak sipariş bilgisi bulunamadığı için belge açılamadı.");
                return;
            }

            TabPageLayout? layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                // The order page receives the source document's id and type as the "id" and "tur"
                // parameters.
                await layout.OpenPage<AlinanSiparislerYeni>(
                    new("id", belgeId.Value),
                    new("tur", belgeTur.Value));
            }
        }

        /// <summary>
        /// Shows an informational toast; if no toast provider is set, nothing is shown.
        /// </summary>
        private Task Info(string message)
        {
            Toast?.ShowInfo(message);
            return Task.CompletedTask;
        }
    }
}
