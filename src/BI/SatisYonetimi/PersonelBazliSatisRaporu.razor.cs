/*
 * Loads a report into a grid for a page hosted in a tab layout, with two multi-select dropdowns
 * (SubeDropdownData and PersonelDropdownData) and a date range that all feed one shared request
 * object. OnInitialized fills the dropdowns and sets the request defaults. The first
 * OnAfterRenderAsync builds the footer, picks a mobile or desktop view by window width and runs
 * the first load. Every load goes through LoadGridDataInternal, which lets the active view's
 * filter component override the request, POSTs the request as JSON, and replaces DataSource with
 * the result. The dropdown, date and clear handlers first edit the request or the selections and
 * then reload, so the next POST carries the latest values.
 */
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.BI.SatisYonetimi.SatisYonetimiMobil;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Authentication;
using QUAVINEXModels.Models.Rapor.Bi.BiModel;
using QUAVINEXModels.Models.Rapor.Bi.BiRequest;
using QUAVINEXModels.Models.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System.Text;
using System.Net.Http.Headers;
using System.Linq.Expressions;

namespace Client.Pages.BI.SatisYonetimi
{
    public partial class PersonelBazliSatisRaporu : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing field for FooterFragment; SetFooterButtons assigns it during OnInitialized and
        /// again after the first render.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }

        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; }

        public string Title { get; set; } = "Personel Bazlı Satış Raporu";
        public string Id { get; set; } = "rapor_personelbazlisatis";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        public void Dispose()
        {
        }

        /// <summary>
        /// Used only in the catch of LoadGridDataInternal; the null-conditional call there means a
        /// null Toast just drops the error message.
        /// </summary>
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Desktop view holder whose filterComponent LoadGridData reads when the view source is
        /// desktop; it is read with ?., so a null holder just means no filter overrides the
        /// request.
        /// </summary>
        protected GridViewTemplate gridView { get; set; }
        protected YGrid<PersonelBazliSatisRaporuModel> grid { get; set; }
        /// <summary>
        /// When true, the finally block of LoadGridDataInternal skips grid.Reload.
        /// </summary>
        protected bool ShowChart { get; set; } = false;
        protected PersonelBazliSatisRaporuMobil? PersonelBazliSatisRaporuMobil { get; set; }

        /// <summary>
        /// Starts true so the loading panel shows until the first load, started in
        /// OnAfterRenderAsync, finishes.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        protected List<PersonelBazliSatisRaporuModel> DataSource { get; set; } = new List<PersonelBazliSatisRaporuModel>();
        /// <summary>
        /// The single request object every load serializes; handlers and filter parsing change it
        /// in place, so values persist between loads unless something overwrites them.
        /// </summary>
        protected PersonelBazliSatisRaporuRequestModel request { get; set; } = new PersonelBazliSatisRaporuRequestModel();
        protected List<PersonelModel> PersonelListesi { get; set; } = new List<PersonelModel>();
        protected List<KeyValuePair<int, string>> PersonelDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        /// <summary>
        /// Current personel selection; when it holds the -1 entry, the handlers keep only that
        /// entry.
        /// </summary>
        protected IEnumerable<KeyValuePair<int, string>> SelectedPersonelList { get; set; } = new List<KeyValuePair<int, string>>();
        protected List<SubeModel> SubeListesi { get; set; } = new List<SubeModel>();
        protected List<KeyValuePair<int, string>> SubeDropdownData { get; set; } = new List<KeyValuePair<int, string>>();
        protected IEnumerable<KeyValuePair<int, string>> SelectedSubeList { get; set; } = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Holds either "mobile" or "desktop" and decides which filter component LoadGridData
        /// reads.
        /// </summary>
        private string _activeViewSource = "desktop";

        protected override void OnInitialized()
        {
            SubeListesi = ApiManager.GetSubeList(Api);
            // The -1 entry, labeled by the localized tumu key, is put first as the sentinel that
            // the handlers and the request use; the branch ids are appended after it.
            SubeDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            SubeDropdownData.AddRange(SubeListesi
                .Where(s => s.id != null)
                .Select(s => new KeyValuePair<int, string>(s.id, s.adi    ))
            );

            // Starts with only the sentinel selected, mirrored in request.SubeIds so the first
            // load matches what the dropdown shows.
            SelectedSubeList = new List<KeyValuePair<int, string>>
            {
                SubeDropdownData.First(x => x.Key == -1)
            };
            request.SubeIds = new List<int> { -1 };

            PersonelListesi = ApiManager.GetPersonelList(Api);
            PersonelDropdownData = new List<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(-1, Localizer["tumu"])
            };
            // Same layout as the sube dropdown: the -1 sentinel first, then one entry per personel
            // with a_id as key and a_adi as text.
            PersonelDropdownData.AddRange(PersonelListesi.Where(s => s.a_id != null).Select(s => new KeyValuePair<int, string>(s.a_id, s.a_adi)));

            SelectedPersonelList = new List<KeyValuePair<int, string>>
            {
                PersonelDropdownData.First(x => x.Key == -1)
            };
            request.PersonelIds = new List<int> { -1 };

            // The default range runs from January 1 through December 31 of the year of
            // DateTime.Now, in local time.
            request.BaslangicTarihi = new DateTime(DateTime.Now.Year, 1, 1);
            request.BitisTarihi = new DateTime(DateTime.Now.Year, 12, 31);

            // Columns are built before the first render so the grid has them from the start; the
            // footer set here is rebuilt after the first render.
            InitializeColumnConfigs();
            SetFooterButtons();
            base.OnInitialized();
        }

        protected virtual void SetFooterButtons()
        {
            // The fragment renders a div with two tooltip buttons: refresh runs LoadGridData, and
            // close asks TabPageManager for the layout and closes this page; if no layout is
            // found, the close click does nothing.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", Localizer["yenile"].Value);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(5, "IconCssClass", "bi bi-repeat fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    await LoadGridData();
                }));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(1);
                builder.AddComponentParameter(2, "TooltipText", Localizer["kapat"].Value);
                builder.AddComponentParameter(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(4, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // JS interop and the rendered child components are only usable after rendering, so the
            // width check, the first load and the mobile refresh run once, on the first render.
            if (firstRender)
            {
                SetFooterButtons();
                await DetermineActiveViewSource();
                await LoadGridData();
                // The mobile component, when present, gets its own refresh after the grid data has
                // loaded.
                if (PersonelBazliSatisRaporuMobil != null)
                {
                    await PersonelBazliSatisRaporuMobil.RefreshData();
                }
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        private async Task DetermineActiveViewSource()
        {
            try
            {
                // Evaluates the window width through JS; under 768 px counts as mobile, and any
                // interop failure leaves the page on desktop.
                bool isMobile = await JSRuntime.InvokeAsync<bool>("eval", new object[] { "window.innerWidth < 768" });
                _activeViewSource = isMobile ? "mobile" : "desktop";
            }
            catch
            {
                _activeViewSource = "desktop";
            }
        }

        /// <summary>
        /// Entry points for the views' own triggers: they set the view source directly and skip the
        /// width check, so the caller's filter component is used even when the width says
        /// otherwise.
        /// </summary>
        protected async Task LoadGridDataFromMobile()
        {
            _activeViewSource = "mobile";
            await LoadGridDataInternal(PersonelBazliSatisRaporuMobil?.filterComponent);
        }

        protected async Task LoadGridDataFromDesktop()
        {
            _activeViewSource = "desktop";
            await LoadGridDataInternal(gridView?.filterComponent);
        }

        protected async Task LoadGridData()
        {
            // The width is measured again on every load, so a resize between loads changes which
            // view's filters are read.
            await DetermineActiveViewSource();

            FilterComponent? activeFilterComponent = null;
            if (_activeViewSource == "mobile")
            {
                activeFilterComponent = PersonelBazliSatisRaporuMobil?.filterComponent;
            }
            else
            {
                activeFilterComponent = gridView?.filterComponent;
            }
            await LoadGridDataInternal(activeFilterComponent);
        }

        private async Task LoadGridDataInternal(FilterComponent? activeFilterComponent)
        {
            try
            {
                LoadingPanelVisible = true;

                // Without a filter component the request goes out unchanged, carrying whatever the
                // handlers or OnInitialized last set.
                if (activeFilterComponent != null)
                {
                    List<Filtre> filtreler = activeFilterComponent.GetActiveFilters();

                    var tarihFilter = filtreler.FirstOrDefault(l => l.FilterName == "tarih");
                    // Dates change only when the tarih filter has both values; a half-filled range
                    // keeps the previous dates. A value DateTime.Parse cannot read throws and ends
                    // in the catch below, so no request is sent.
                    if (tarihFilter != null && !string.IsNullOrEmpty(tarihFilter.FilterValue1) && !string.IsNullOrEmpty(tarihFilter.FilterValue2))
                    {
                        request.BaslangicTarihi = DateTime.Parse(tarihFilter.FilterValue1);
                        request.BitisTarihi = DateTime.Parse(tarihFilter.FilterValue2);
                    }

                    var subeFilter = filtreler.FirstOrDefault(l => l.FilterName == "sube");
                    if (subeFilter != null && !string.IsNullOrEmpty(subeFilter.FilterValue1))
                    {
                        // Example: FilterValue1 "'3', '7',x" splits into "'3'", " '7'" and "x";
                        // trimming spaces and quotes gives 3, 7 and x, x fails TryParse, and
                        // SubeIds becomes [3, 7]. If nothing parses, the sentinel [-1] is sent.
                        var selectedSubeIds = subeFilter.FilterValue1.Split(',')
                                                                     .Select(x => x.Trim().Trim('\''))
                                                                     .Where(x => int.TryParse(x, out _))
                                                                     .Select(int.Parse)
                                                                     .ToList();

                        request.SubeIds = selectedSubeIds.Any() ? selectedSubeIds : new List<int> { -1 };
                    }
                    else
                    {
                        // With no sube filter value, the dropdown selection is used, falling back
                        // to [-1] if it is empty.
                        request.SubeIds = SelectedSubeList.Any() ? SelectedSubeList.Select(x => x.Key).ToList() : new List<int> { -1 };
                    }

                    var personelFilter = filtreler.FirstOrDefault(l => l.FilterName == "personel");
                    if (personelFilter != null && !string.IsNullOrEmpty(personelFilter.FilterValue1))
                    {
                        var selectedPersonelIds = personelFilter.FilterValue1.Split(',')
                                                                           .Select(x => x.Trim().Trim('\''))
                                                                           .Where(x => int.TryParse(x, out _))
                                                                           .Select(int.Parse)
                                                                           .ToList();

                        // Same parsing and fallbacks as the sube filter, applied to PersonelIds.
                        request.PersonelIds = selectedPersonelIds.Any() ? selectedPersonelIds : new List<int> { -1 };
                    }
                    else
                    {
                        request.PersonelIds = SelectedPersonelList.Any() ? SelectedPersonelList.Select(x => x.Key).ToList() : new List<int> { -1 };
                    }
                }

                // The mobile spinner is turned on only after filtering; the finally block turns it
                // off on every path.
                if (PersonelBazliSatisRaporuMobil != null)
                {
                    await PersonelBazliSatisRaporuMobil.SetLoading(true);
                }

                // The cast throws for any provider that is not a CustomAuthStateProvider, and that
                // exception lands in the catch.
                string token = ((CustomAuthStateProvider)authProvider).UserToken;
                HttpClient? httpClient = Api.GetHttpClient(token);
                Uri string_url = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/api/Bi/PersonelBazliSatisRaporu");
                string json = JsonConvert.SerializeObject(request);
                StringContent stringContent = new StringContent(json, Encoding.UTF8, "application/json");
                // The whole request object, including any -1 sentinels, is sent as UTF-8 JSON in
                // the POST body.
                HttpResponseMessage response = await httpClient.PostAsync(string_url, stringContent);

                // A non-success status clears the grid and returns without a toast; the finally
                // block still runs and reloads the grid.
                if (!response.IsSuccessStatusCode)
                {
                    DataSource = new List<PersonelBazliSatisRaporuModel>();
                    LoadingPanelVisible = false;
                    return;
                }

                string data = await response.Content.ReadAsStringAsync();
                ResultsModel<List<PersonelBazliSatisRaporuModel>>? results = JsonConvert.DeserializeObject<ResultsModel<List<PersonelBazliSatisRaporuModel>>>(data);

                // A missing ICERIK list gives an empty grid rather than keeping the old rows.
                DataSource = results.ICERIK?.ToList() ?? new List<PersonelBazliSatisRaporuModel>();
            }
            catch (Exception ex)
            {
                // Any exception, whether from date parsing, the cast, the HTTP call or
                // deserializing, is shown as a toast, and DataSource keeps its previous rows.
                Toast?.ShowError($"Bir Sorunla karşılaştım! {ex.Message}");
            }
            finally
            {
                LoadingPanelVisible = false;

                if (PersonelBazliSatisRaporuMobil != null)
                {
                    await PersonelBazliSatisRaporuMobil.SetLoading(false);
                }

                // InvokeAsync runs the re-render on the renderer's context, because this code may
                // resume after an await.
                await InvokeAsync(StateHasChanged);
                // The grid is reloaded only while the table is showing, not the chart.
                if (!ShowChart && grid != null)
                    grid?.Reload();
            }
        }

        protected void InitializeColumnConfigs()
        {
            // index++ numbers the seven columns 0 to 6 in the order they are added; each is at
            // least 150 wide and auto-sized.
            var builder = new GridColumnsBuilder();
            int index = 0;

            builder.AddReadOnlyColumn(Localizer["personel"], nameof(PersonelBazliSatisRaporuModel.Personel), index++)
                   .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["miktar"], nameof(PersonelBazliSatisRaporuModel.Miktar), index++)
                   .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["netmiktar"], nameof(PersonelBazliSatisRaporuModel.NetMiktar), index++)
                   .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["iademiktar"], nameof(PersonelBazliSatisRaporuModel.IadeMiktar), index++)
                   .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kdvharicnettutar"], nameof(PersonelBazliSatisRaporuModel.KDVHaricNetTutar), index++)
                   .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kdvtutari"], nameof(PersonelBazliSatisRaporuModel.KDVTutari), index++)
                   .MinWidth(150).Width("auto");
            builder.AddReadOnlyColumn(Localizer["geneltutar"], nameof(PersonelBazliSatisRaporuModel.GenelTutar), index++)
                   .MinWidth(150).Width("auto");

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Expression-bodied, so each read returns a new GridConfig; paging is on, while row
        /// selection, the selection column and the row context menu are off.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-personel-bazli-satis",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = false,
            SelectionMode = GridSelectionMode.None,
        };

        // Values Changed
        private async Task OnSubeChanged(IEnumerable<KeyValuePair<int, string>> selectedSubeler)
        {
            // Picking the -1 entry collapses the selection: choosing {-1, 5} leaves only the -1
            // entry and SubeIds [-1]. Without it, the chosen keys are sent as they are.
            if (selectedSubeler.Any(x => x.Key == -1))
            {
                SelectedSubeList = new List<KeyValuePair<int, string>>
                {
                    SubeDropdownData.First(x => x.Key == -1)
                };
                request.SubeIds = new List<int> { -1 };
            }
            else
            {
                SelectedSubeList = selectedSubeler;
                request.SubeIds = selectedSubeler.Select(x => x.Key).ToList();
            }
            // LoadGridData may still replace SubeIds from a non-empty sube filter in the active
            // filter component, which wins over this dropdown.
            await LoadGridData();
        }

        private async Task OnPersonelChanged(IEnumerable<KeyValuePair<int, string>> selectedPersoneller)
        {
            // Same sentinel rule as OnSubeChanged, applied to the personel dropdown and
            // PersonelIds.
            if (selectedPersoneller.Any(p => p.Key == -1))
            {
                SelectedPersonelList = new List<KeyValuePair<int, string>>
                {
                    PersonelDropdownData.First(x => x.Key == -1)
                };
                request.PersonelIds = new List<int> { -1 };
            }
            else
            {
                SelectedPersonelList = selectedPersoneller;
                request.PersonelIds = selectedPersoneller.Select(p => p.Key).ToList();
            }
            await LoadGridData();
        }

        private async Task OnBaslangicTarihiChanged(DateTime date)
        {
            // The new date is kept only if the active filter component has no complete tarih
            // filter, because LoadGridData overwrites both dates from such a filter.
            request.BaslangicTarihi = date;
            await LoadGridData();
        }

        private async Task OnBitisTarihiChanged(DateTime date)
        {
            request.BitisTarihi = date;
            await LoadGridData();
        }

        /// <summary>
        /// Resets both dropdowns and their ids to the -1 sentinel; the date range is left as it is.
        /// </summary>
        private async Task ClearAllFilters()
        {
            SelectedSubeList = new List<KeyValuePair<int, string>>
            {
                SubeDropdownData.First(x => x.Key == -1)
            };
            SelectedPersonelList = new List<KeyValuePair<int, string>>
            {
                PersonelDropdownData.First(x => x.Key == -1)
            };
            request.SubeIds = new List<int> { -1 };
            request.PersonelIds = new List<int> { -1 };

            await LoadGridData();
            // An extra re-render so the dropdowns show the reset selection after the load.
            StateHasChanged();
        }
    }
}
