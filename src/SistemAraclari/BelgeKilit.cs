/*
 * Shows document locks fetched from an API in a read-only, multi-select grid and lets the user
 * remove the selected locks one by one or all locks at once. OnCreatingPage and the footer and
 * context-menu actions call LoadGridData, which fills DataSource, and BuildRenderTree passes that
 * list to the grid on each render. Both delete paths ask for confirmation through the MessageBox,
 * report through the Toast and then reload the list. The grid, toast and message box references
 * are set only by reference captures during rendering, and the footer fragment is built in
 * OnInitialized and exposed to the tab layout through FooterFragment.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Models;
using Client.Services;
using Client.Utilities;
using Client.Components.Interface;
using Client.Components.Grid;
using static Client.Utilities.Extensions;
using Client.Components.Utilities;
using System.Net;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;

namespace Client.Pages.SistemAraclari
{
    /// <summary>
    /// Hosted as a tab page through ITabLayoutPage; SinglePage is fixed to true and a reopen of an
    /// existing instance goes to OnSinglePageAlreadyOpenOpened instead of OnCreatingPage.
    /// </summary>
    public class BelgeKilit : ComponentBase, ITabLayoutPage, IDisposable        
    {
        protected GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Backing field for FooterFragment, assigned once in OnInitialized.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render
        /// has finished.
        /// </summary>
        protected MessageBox MessageBox { get; set; }
        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// Runs LoadGridData synchronously; nothing in the method is awaited.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            LoadGridData();
        }

        /// <summary>
        /// Assigned by the reference capture at sequence 20 on every render; before that the
        /// null-conditional calls on it do nothing.
        /// </summary>
        protected YGrid<BelgeKilitModel> grid { get; set; }
        /// <summary>
        /// Starts true so the loading panel covers the grid until the first successful load; only a
        /// successful response or the panel's own VisibleChanged sets it to false.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;
        protected List<BelgeKilitModel> DataSource { get; set; } = new();

        /// <summary>
        /// The selection is cleared first so that rows selected in the old list are not carried
        /// over. A response counts as successful only with status OK, a non-null envelope and DURUM
        /// equal to the message text for NUMARATOR.Kilitler. On any other response DataSource keeps
        /// its previous list and the loading panel stays as it was.
        /// </summary>
        protected virtual void LoadGridData()
        {
            grid?.DeselectAllAsync();
            var resp = Api.Send<List<BelgeKilitModel>>(EndPoints.KilitGetList);

            if(resp.Status == HttpStatusCode.OK && resp.Response != null && resp.Response.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Kilitler))
            {
                // A null ICERIK becomes an empty list, so the grid never receives null.
                DataSource = resp.Response.ICERIK ?? new List<BelgeKilitModel>();
                LoadingPanelVisible = false;
            }
        }

        /// <summary>
        /// On confirmation one request removes all locks, and the list is reloaded whether that
        /// request succeeded or not. Any answer other than Yes leaves everything unchanged.
        /// </summary>
        protected virtual async Task DeleteAllItems()
        {
            var dialogResult = await MessageBox?.ShowQuestion(Localizer["tumkilitlerikaldirmakistediginizdeneminmisiniz"], "Soru");

            if (dialogResult == DialogResult.Yes)
            {
                var resp = Api.Send<bool>(EndPoints.KilitDeleteAll);

                if (resp.Status == HttpStatusCode.OK && resp.Response != null && resp.Response.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Kilitler))
                {
                    Toast?.ShowSuccess(Localizer["kilitlerbasariylasilindi"]);
                }
                else
                {
                    // The server's MESAJ is shown when present; the localized text is used only
                    // when the envelope or its message is null.
                    Toast?.ShowError(resp.Response?.MESAJ ?? Localizer["kilitlersilinirkenhataolustu"]);
                }
                LoadGridData();
            }
        }

        /// <summary>
        /// Each selected row is removed by its own request keyed by a_tag, with a null tag sent as
        /// an empty string. Successes are counted and each failure adds a fragment to satirlar for
        /// the summary toast.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            var dialogResult = await MessageBox?.ShowQuestion(Localizer["kilitlerikaldirmakistediginizdeneminmisiniz"], "Soru");

            if (dialogResult == DialogResult.Yes)
            {
                var secililer = grid?.GetSelectedDatas<BelgeKilitModel>();
                // The selection is checked only after the user has confirmed, so with no rows
                // selected the user confirms first and then gets the error toast.
                if (secililer == null || secililer.Count == 0)
                {
                    Toast?.ShowError("Satır seçiniz.");
                    return;
                }

                int silinen = 0;
                string satirlar = "";
                foreach (var secilen in secililer)
                {
                    var resp = Api.Send<bool>(EndPoints.KilitDelete, ("tag", (secilen.a_tag ?? "").ToString()));

                    if (resp.Status == HttpStatusCode.OK && resp.Response != null && resp.Response.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Kilitler))
                    {
                        silinen++;
                    }
                    else
                    {
                        // The composed text is passed as a localizer key; when no resource matches
                        // it, IStringLocalizer returns the key itself, so the raw text is shown.
                        satirlar += Localizer[" " + secilen.a_tag + " silinemedi, " + resp.Response?.MESAJ];
                    }
                }

                // Example: with three rows selected and the second failing, silinen is 2, so the
                // error toast reads "2/3 adet belge silindi." followed by the failure text for the
                // second tag.
                if(silinen == secililer.Count)
                {
                    Toast?.ShowSuccess(Localizer["belgelerbasariylasilindi"]);
                }
                else
                {
                    Toast?.ShowError(Localizer[silinen + "/" + secililer.Count + " adet belge silindi." + satirlar]);
                }

                // The list is reloaded after every attempt, even partial ones, so the grid
                // reflects what the server still holds.
                LoadGridData();
            }
        }

        /// <summary>
        /// The loading panel wraps a GridViewTemplate, which wraps the YGrid. The toast and message
        /// box are rendered as siblings after the div. Sequence numbers are literals, so each must
        /// stay unique and unchanged for Blazor's diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

            // Yükleniyor paneli
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "ZIndex", (int?)10);
            builder.AddComponentParameter(6, "Visible", LoadingPanelVisible);
            // Two-way binding: when the panel changes its own visibility, the page field follows,
            // so the next render does not restore the old value.
            builder.AddComponentParameter(7, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<GridViewTemplate>(9);
                // On the first render grid is still null, so null is passed here; later renders
                // pass the captured grid's GridRef.
                childBuilder.AddComponentParameter(10, "grid", grid?.GridRef);
                childBuilder.AddComponentParameter(11, "pageId", Id);
                childBuilder.AddComponentParameter(12, "gridId", "BelgeKilitModel");
                childBuilder.AddAttribute(13, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenComponent<YGrid<BelgeKilitModel>>(14);
                    bodyBuilder.AddComponentParameter(15, "Config", GridConfig);
                    bodyBuilder.AddComponentParameter(16, "Columns", GridColumns);
                    bodyBuilder.AddComponentParameter(17, "IsReadOnly", true);
                    bodyBuilder.AddComponentParameter(18, "DataSource", DataSource);
                    bodyBuilder.AddComponentParameter(19, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, e =>
                    {
                        // A right-click first selects the clicked row (second argument true), so
                        // the context-menu delete acts on that row.
                        grid?.SelectRow(e.VisibleIndex, true);
                        GridHelper.AddCustomItem(e, Localizer["yenile"], () => LoadGridData(), "fas fa-arrows-rotate", true, false, "", null);
                        // The delete item carries the same permission key as the footer delete
                        // buttons, with permissionManager for the check; the refresh item passes
                        // an empty key and no manager.
                        GridHelper.AddCustomItem(e, Localizer["sil"], async () => await DeleteSelectedItems(), "fas fa-x", grid?.SelectedDataItems.Count <= 1, false, "SistemAraclari.BelgeKilitleri.Sil", permissionManager);
                    }));
                    bodyBuilder.AddComponentReferenceCapture(20, value => grid = (YGrid<BelgeKilitModel>)value);
                    bodyBuilder.CloseComponent();
                }));
                childBuilder.AddComponentReferenceCapture(21, value => gridViewTemplate = (GridViewTemplate)value);
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(23);
            builder.AddComponentReferenceCapture(24, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(26);
            builder.AddComponentReferenceCapture(27, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        /// <summary>
        /// The tab layout reads this to render the custom footer that FooterType announces.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }

        /// <summary>
        /// Clears the selection and reloads the grid component, but does not call LoadGridData, so
        /// DataSource is not fetched again here.
        /// </summary>
        public async Task OnSinglePageAlreadyOpenOpened(TabLayoutCreatingPageEventArgs e)
        {
            grid?.DeselectAllAsync();
            grid?.Reload();
        }

        /// <summary>
        /// Empty: the page registers no handlers or timers that would need releasing.
        /// </summary>
        public void Dispose()
        {
        }

        #region STANDART ÖZELLİKLER
        /// <summary>
        /// Injected by the DI container before OnInitialized runs; of these, Localizer,
        /// permissionManager and Api are used in this class.
        /// </summary>
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Default title, replaced by the localized text in OnInitialized.
        /// </summary>
        public string Title { get; set; } = "Belge Kilitleri";
        /// <summary>
        /// Also passed as pageId to the GridViewTemplate.
        /// </summary>
        public string Id { get; set; } = "belgekilitler_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;

        /// <summary>
        /// Grid kolonlarını ve footer butonlarını yapılandırır
        /// </summary>
        protected override void OnInitialized()
        {
            // Columns must exist before the first render, because BuildRenderTree hands
            // GridColumns to the grid.
            InitializeColumnConfigs();
            Title = Localizer["belgekilitleri"];

            // Footer fragmentini burada oluştur
            _footerFragment = context => builder =>
            {
                // The counter gives each frame a distinct sequence number, and because the frames
                // are always emitted in the same order, the numbers stay stable across renders.
                int seq = 0;
                
                builder.OpenElement(seq++, "div");
                builder.AddAttribute(seq++, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                // Yenile butonu
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(seq++);
                builder.AddComponentParameter(seq++, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(seq++, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(seq++, "IconCssClass", "fas fa-repeat fs-4");
                builder.AddComponentParameter(seq++, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => LoadGridData()));
                builder.CloseComponent();

                // Seçili Satıları Sil butonu
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(seq++);
                builder.AddComponentParameter(seq++, "TooltipText", (string)Localizer["seciliolankilitlerikaldir"]);
                builder.AddComponentParameter(seq++, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(seq++, "IconCssClass", "fas fa-recycle fs-4");
                // Same permission key as the context-menu delete and the delete-all button, so all
                // delete actions are gated alike.
                builder.AddComponentParameter(seq++, "Permission", "SistemAraclari.BelgeKilitleri.Sil");
                builder.AddComponentParameter(seq++, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteSelectedItems()));
                builder.CloseComponent();

                // Tüm Satıları Sil butonu
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(seq++);
                builder.AddComponentParameter(seq++, "TooltipText", (string)Localizer["tumkilitlerikaldir"]);
                builder.AddComponentParameter(seq++, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(seq++, "IconCssClass", "fas fa-trash fs-4");
                builder.AddComponentParameter(seq++, "Permission", "SistemAraclari.BelgeKilitleri.Sil");
                builder.AddComponentParameter(seq++, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteAllItems()));
                builder.CloseComponent();

                builder.CloseElement();
            };
        }


        /// <summary>
        /// Builds eight read-only columns bound by field name; dizin runs from 0 to 7 and fixes
        /// their order.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columns = new GridColumnsBuilder();
            var dizin = 0;

            columns.AddReadOnlyColumn(Localizer["form"], "a_form", dizin++).MinWidth(100);
            // Format "D" is applied to a_tur, a_id and a_sira, and a_saat is shown as HH:mm.
            columns.AddReadOnlyColumn(Localizer["tur"], "a_tur", dizin++).Width("auto").MinWidth(100).Format("D");
            columns.AddReadOnlyColumn(Localizer["id"], "a_id", dizin++).Width("auto").MinWidth(100).Format("D");
            columns.AddReadOnlyColumn(Localizer["sira"], "a_sira", dizin++).Width("auto").MinWidth(100).Format("D");
            columns.AddReadOnlyColumn(Localizer["kullanici"], "a_user", dizin++).Width("auto").MinWidth(100);
            columns.AddReadOnlyColumn(Localizer["tarih"], "a_tarih", dizin++).Width("auto").MinWidth(100);
            columns.AddReadOnlyColumn(Localizer["saat"], "a_saat", dizin++).Width("auto").MinWidth(100).Format("HH:mm");
            columns.AddReadOnlyColumn(Localizer["tag"], "a_tag", dizin++).Width("auto").MinWidth(100);

            GridColumns = columns.Build();
        }

        /// <summary>
        /// A new config is created on each access, so Height follows the current FromPopup value at
        /// render time: 80vh minus 110px inside a popup, otherwise the full viewport height minus
        /// 100px.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-belgekilt-ara",
            Height = (FromPopup ? "calc(80vh - 110px);" : "calc(100vh - 100px)"),
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple,
        };

        /// <summary>
        /// Starts empty and is replaced by InitializeColumnConfigs during OnInitialized.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        #endregion
    }
}
