/*
 * Shows CRM activity status records in a read-only grid, and lets the user add, edit, delete and
 * reload them through a popup form and a footer toolbar. The render tree is built by hand: a
 * loading panel wraps the grid template and YGrid, a toast and a message box are captured by
 * reference, and a DxPopup holds code and name inputs bound to ModelObject. The tab layout calls
 * OnCreatingPage, which builds the column list and the footer fragment and then loads the data.
 * Every API call goes through Api.Send and its result is used directly. ApiBasarili decides
 * success and ApiHataMesaji picks the error text. ModelObject is the shared edit buffer: an id of
 * 0 means insert, and any other id means update.
 */
using QUAVINEXModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.CRM.Tanimlar
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it, and reads its footer from
    /// FooterFragment.
    /// </summary>
    public class AktiviteDurumTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region TabLayout

        public ITabLayoutPage Parent { get; set; } = null!;
        public Guid GUID { get; set; }
        /// <summary>
        /// Set by SetFooterButtons and exposed through FooterFragment, so it stays null until
        /// OnCreatingPage has run.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; } = false;

        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Row and form model. The property names "id", "kod" and "adi" are used as grid field
        /// names in InitializeColumnConfigs, so renaming a property breaks its column binding.
        /// </summary>
        public class CrmAktiviteDurumModel
        {
            public int id { get; set; }
            public string kod { get; set; }
            public string adi { get; set; }
            /// <summary>
            /// These audit fields are never edited here. An edited record is fetched whole by
            /// EditAsync and sent back whole, so they go back to the server as they arrived.
            /// </summary>
            public int? silindi { get; set; }
            public int? kayit_kullanici { get; set; }
            public DateTime? kayit_tarihi { get; set; }
            public int? degistiren_kullanici { get; set; }
            public DateTime? degistirilme_tarihi { get; set; }
        }

        #region Injections

        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        #endregion

        #region States

        /// <summary>
        /// OnCreatingPage assigns the same text again.
        /// </summary>
        public string Title { get; set; } = "Durum Tanımları";
        /// <summary>
        /// Passed to GridViewTemplate as its pageId.
        /// </summary>
        public string Id { get; set; } = "crm_aktivitedurum_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.None;
        public Dictionary<string, object> PageParameters { get; set; } = new();

        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// Assigned only by the reference capture during rendering, so before the first render it
        /// is null despite the null! initialiser, which is why every use goes through ?. .
        /// </summary>
        private YGrid<CrmAktiviteDurumModel> grid { get; set; } = null!;
        private GridViewTemplate gridViewTemplate { get; set; }
        private List<CrmAktiviteDurumModel> DataSource { get; set; } = new();
        private ToastProvider Toast;
        private MessageBox MessageBox;
        private bool IsPopupVisible { get; set; } = false;
        /// <summary>
        /// Edit buffer shared by the popup inputs, the footer label and SubmitAsync. An id of 0
        /// selects the insert path.
        /// </summary>
        private CrmAktiviteDurumModel ModelObject { get; set; } = new();

        /// <summary>
        /// Expression-bodied, so each access and each render creates a new config object with the
        /// same values.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "crm_aktivitedurum_grid",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            ShowCommandColumn = true,
            SelectionMode = GridSelectionMode.Single,
        };

        /// <summary>
        /// Stays empty until InitializeColumnConfigs runs in OnCreatingPage.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        #endregion

        #region Render

        /// <summary>
        /// The integer arguments are Blazor sequence numbers used for diffing. They must stay fixed
        /// literals per call site and must not be computed or reused for a different element.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "Visible", LoadingPanelVisible);
            // Writing the value back keeps the loading panel's visibility two-way bound to
            // LoadingPanelVisible.
            builder.AddComponentParameter(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(6);
                // On the first render grid is still null, because its reference is captured during
                // that same render. Later renders pass the real GridRef.
                panelBuilder.AddComponentParameter(7, "grid", grid?.GridRef);
                panelBuilder.AddComponentParameter(8, "pageId", Id);
                panelBuilder.AddComponentParameter(9, "gridId", "CrmAktiviteDurumModel");
                panelBuilder.AddComponentParameter(10, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<YGrid<CrmAktiviteDurumModel>>(11);
                    gridBuilder.AddComponentParameter(12, "Config", GridConfig);
                    gridBuilder.AddComponentParameter(13, "Columns", GridColumns);
                    gridBuilder.AddComponentParameter(14, "IsReadOnly", true);
                    gridBuilder.AddComponentParameter(15, "DataSource", DataSource);
                    gridBuilder.AddComponentParameter(16, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // The right-clicked row is selected first, so the footer's edit and delete
                    // buttons act on the same row as the menu.
                    gridBuilder.AddComponentParameter(17, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);
                        // The menu item takes a plain action, so TriggerReload starts the load
                        // without awaiting it.
                        GridHelper.AddCustomItem(e, Localizer["yenile"], () => TriggerReload(), "fas fa-arrows-rotate", true, false, "", null);
                        GridHelper.AddCustomItem(e, Localizer["duzenle"], () =>
                        {
                            // Looks the row up by visible index, as the double-click handler does.
                            // Edit then refetches the record by id rather than using this row
                            // object.
                            var m = grid?.GetDataItem(e.VisibleIndex) as CrmAktiviteDurumModel;
                            if (m != null) Edit(m);
                        }, "fas fa-edit", true, false, "", null);
                    }));
                    gridBuilder.AddComponentReferenceCapture(18, reference => grid = (YGrid<CrmAktiviteDurumModel>)reference);
                    gridBuilder.CloseComponent();
                }));
                panelBuilder.AddComponentReferenceCapture(19, reference => gridViewTemplate = (GridViewTemplate)reference);
                panelBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(21);
            builder.AddComponentReferenceCapture(22, reference => Toast = (ToastProvider)reference);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(24);
            builder.AddComponentReferenceCapture(25, reference => MessageBox = (MessageBox)reference);
            builder.CloseComponent();

            builder.OpenComponent<DxPopup>(27);
            builder.AddComponentParameter(28, "HeaderText", "Durum");
            builder.AddComponentParameter(29, "Scrollable", true);
            builder.AddComponentParameter(30, "ShowFooter", true);
            builder.AddComponentParameter(31, "Width", "500px");
            builder.AddComponentParameter(32, "Visible", IsPopupVisible);
            builder.AddComponentParameter(33, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsPopupVisible = value));
            // The template reads ModelObject when it renders. Replacing ModelObject before setting
            // IsPopupVisible therefore makes the inputs show the new record.
            builder.AddComponentParameter(34, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(35);
                bodyBuilder.AddComponentParameter(36, "InputGroupType", InputGroupType.Code);
                // The code field is limited to 30 characters and the name field below to 100.
                bodyBuilder.AddComponentParameter(37, "MaxLength", (int?)30);
                bodyBuilder.AddComponentParameter(38, "Label", Localizer["kodu"].Value);
                bodyBuilder.AddComponentParameter(39, "Value", ModelObject.kod);
                bodyBuilder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.kod = value));
                // ValueExpression tells the input which field it is bound to, for validation.
                bodyBuilder.AddComponentParameter(41, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.kod));
                bodyBuilder.CloseComponent();

                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(43);
                bodyBuilder.AddComponentParameter(44, "InputGroupType", InputGroupType.Name);
                bodyBuilder.AddComponentParameter(45, "MaxLength", (int?)100);
                bodyBuilder.AddComponentParameter(46, "Label", Localizer["adi"].Value);
                bodyBuilder.AddComponentParameter(47, "Value", ModelObject.adi);
                bodyBuilder.AddComponentParameter(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.adi = value));
                bodyBuilder.AddComponentParameter(49, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.adi));
                bodyBuilder.CloseComponent();
            }));
            builder.AddComponentParameter(50, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<DxButton>(51);
                footerBuilder.AddComponentParameter(52, "RenderStyle", ButtonRenderStyle.Danger);
                footerBuilder.AddComponentParameter(53, "Text", Localizer["vazgec"].Value);
                footerBuilder.AddComponentParameter(54, "style", "margin-right:5px;");
                // Cancel only hides the popup. Any edits stay in ModelObject until the next add or
                // edit replaces it.
                footerBuilder.AddComponentParameter(55, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsPopupVisible = false));
                footerBuilder.CloseComponent();

                footerBuilder.OpenComponent<DxButton>(57);
                footerBuilder.AddComponentParameter(58, "RenderStyle", ButtonRenderStyle.Primary);
                // Shows "ekle" for a new record (id 0) and "guncelle" for an existing one,
                // matching the branch SubmitAsync takes.
                footerBuilder.AddComponentParameter(59, "Text", ModelObject.id == 0 ? Localizer["ekle"].Value : Localizer["guncelle"].Value);
                footerBuilder.AddComponentParameter(60, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitAsync));
                footerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        #endregion

        #region Api Helpers

        /// <summary>
        /// Success needs both HTTP 200 and DURUM equal to the BASARILI message. For example, a 200
        /// response with any other DURUM counts as failure.
        /// </summary>
        private bool ApiBasarili<T>(RequestResultModel<T> result)
            => result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI);

        /// <summary>
        /// Picks the error text in this order: the server's MESAJ if it is not blank; otherwise the
        /// fallback with the status code appended, e.g. status 500 gives "Durum silinemedi. [HTTP
        /// 500]"; otherwise the bare fallback when Status is 0.
        /// </summary>
        private string ApiHataMesaji<T>(RequestResultModel<T> result, string fallback)
        {
            if (!string.IsNullOrWhiteSpace(result.Response?.MESAJ))
                return result.Response.MESAJ;
            if (result.Status > 0)
                return $"{fallback} [HTTP {(int)result.Status}]";
            return fallback;
        }

        #endregion

        #region Lifecycle

        /// <summary>
        /// Columns and the footer are set up before the data loads, so the first grid render with
        /// data already has its columns.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Title = "Durum Tanımları";
            InitializeColumnConfigs();
            SetFooterButtons();
            await LoadGridDataAsync();
        }

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int index = 0;

            // The command column is added without an index, so the data columns are numbered from
            // 0.
            builder.AddOpenDocumentCommandColumn();
            // The id column is hidden but kept, formatted as a whole number.
            builder.AddReadOnlyColumn("Id", "id", index++)
                   .MinWidth(130).Width("auto")
                   .Hidden()
                   .Format("D");
            builder.AddReadOnlyColumn("Kod", "kod", index++)
                   .MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Adı", "adi", index++)
                   .MinWidth(180).Width("auto");

            GridColumns = builder.Build();
        }

        protected virtual void SetFooterButtons()
        {
            // The fragment is built here and rendered by the tab layout, and each button calls a
            // handler of this page.
            _footerFragment = (context) => __builder =>
            {
                __builder.OpenElement(61, "div");
                __builder.AddAttribute(62, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(63);
                __builder.AddComponentParameter(64, "TooltipText", Localizer["ekle"].Value);
                __builder.AddComponentParameter(65, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(66, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(67, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedAddButton));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(69);
                __builder.AddComponentParameter(70, "TooltipText", Localizer["duzenle"].Value);
                __builder.AddComponentParameter(71, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(72, "IconCssClass", "fas fa-edit fs-4");
                __builder.AddComponentParameter(73, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedEditButton));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(75);
                __builder.AddComponentParameter(76, "TooltipText", Localizer["sil"].Value);
                __builder.AddComponentParameter(77, "CssClass", "w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                __builder.AddComponentParameter(78, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(79, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButtonAsync));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(81);
                __builder.AddComponentParameter(82, "TooltipText", Localizer["yenile"].Value);
                __builder.AddComponentParameter(83, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(84, "IconCssClass", "bi bi-repeat fs-4");
                // Reload calls LoadGridDataAsync directly, the same load that OnCreatingPage and
                // successful writes use.
                __builder.AddComponentParameter(85, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridDataAsync));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(87);
                __builder.AddComponentParameter(88, "TooltipText", Localizer["kapat"].Value);
                __builder.AddComponentParameter(89, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                __builder.AddComponentParameter(90, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(91, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // The page asks the current tab layout to close it. If GetTabLayout returns
                    // null, clicking does nothing.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null) await tabLayout.ClosePage(this, true);
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };
            // Re-renders so the newly assigned footer fragment is picked up.
            StateHasChanged();
        }

        #endregion

        #region CRUD

        /// <summary>
        /// Loads the list, sorts it by id and replaces DataSource. On failure the previous rows
        /// stay and a toast shows the error. The finally block hides the panel and re-renders even
        /// if Send throws.
        /// </summary>
        protected async Task LoadGridDataAsync()
        {
            LoadingPanelVisible = true;
            try
            {
                var result = Api.Send<List<CrmAktiviteDurumModel>>(EndPoints.CrmAktiviteDurumGetList);
                if (ApiBasarili(result))
                {
                    // A missing ICERIK becomes an empty list, so the grid shows no rows instead of
                    // failing.
                    DataSource = (result.Response?.ICERIK ?? new()).OrderBy(x => x.id).ToList();
                }
                else
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Durum listesi yüklenemedi."));
                }
            }
            finally
            {
                LoadingPanelVisible = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Starts the load and discards the task, for callers that need a synchronous action.
        /// </summary>
        private void TriggerReload() => _ = LoadGridDataAsync();

        protected async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // A double-click opens the editor for the clicked row. Rows that cannot be resolved
            // are ignored.
            var m = grid?.GetDataItem(e.VisibleIndex) as CrmAktiviteDurumModel;
            if (m != null) await EditAsync(m.id);
        }

        /// <summary>
        /// Fetches a fresh copy of the record by id. On failure or null content a toast is shown
        /// and the popup stays closed.
        /// </summary>
        private async Task EditAsync(int id)
        {
            var result = Api.Send<CrmAktiviteDurumModel>(EndPoints.CrmAktiviteDurumGet, new { id = id });
            if (!ApiBasarili(result) || result.Response?.ICERIK == null)
            {
                Toast?.ShowError(ApiHataMesaji(result, "Durum bilgisi alınamadı."));
                return;
            }
            ModelObject = result.Response.ICERIK;
            IsPopupVisible = true;
            // Uses InvokeAsync because this can run from the discarded task started by Edit,
            // outside an event callback.
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Synchronous wrapper over EditAsync for the context menu and the edit button. The task is
        /// discarded.
        /// </summary>
        private void Edit(CrmAktiviteDurumModel m) => _ = EditAsync(m.id);

        /// <summary>
        /// A new model has id 0, which selects the insert path and the "ekle" label. The event
        /// callback re-renders the page.
        /// </summary>
        private void ClickedAddButton()
        {
            ModelObject = new CrmAktiviteDurumModel();
            IsPopupVisible = true;
        }

        private void ClickedEditButton()
        {
            // Works on the grid's selected row, which the context menu also sets. With no
            // selection a toast asks the user to pick a row.
            if (grid?.SelectedDataItem is CrmAktiviteDurumModel m)
                Edit(m);
            else if (Toast != null)
                Toast.ShowError(Localizer["duzenlemekistediginizisatirseciniz"]);
        }

        /// <summary>
        /// Deletes the selected row only after the user answers Yes, then reloads the list on
        /// success.
        /// </summary>
        private async Task ClickedDeleteButtonAsync()
        {
            if (grid?.SelectedDataItem is not CrmAktiviteDurumModel m)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }
            var result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result != DialogResult.Yes) return;

            // The id is sent as a name/value pair of strings, unlike the anonymous object that
            // EditAsync uses.
            var response = Api.Send<bool>(EndPoints.CrmAktiviteDurumDelete, ("id", m.id.ToString()));
            if (!ApiBasarili(response))
            {
                Toast?.ShowError(ApiHataMesaji(response, "Durum silinemedi."));
                return;
            }
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        /// <summary>
        /// Only adi is required; kod may be empty. On any failure the popup stays open with the
        /// user's input, so it can be corrected and submitted again.
        /// </summary>
        private async Task SubmitAsync()
        {
            if (string.IsNullOrWhiteSpace(ModelObject.adi))
            {
                Toast?.ShowError(Localizer["adialanizorunludur"]);
                return;
            }

            if (ModelObject.id == 0)
            {
                // The int returned by the insert is not used. The reload below brings in the new
                // row.
                var result = Api.Send<int>(EndPoints.CrmAktiviteDurumInsert, ModelObject);
                if (!ApiBasarili(result))
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Durum eklenemedi."));
                    return;
                }
            }
            else
            {
                var result = Api.Send<bool>(EndPoints.CrmAktiviteDurumUpdate, ModelObject);
                if (!ApiBasarili(result))
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Durum güncellenemedi."));
                    return;
                }
            }

            // The popup is hidden only after a successful insert or update, and the list is then
            // reloaded to show the change.
            IsPopupVisible = false;
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        #endregion
    }
}
