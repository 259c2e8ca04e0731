/*
 * Shows CrmFirsatAsamaModel records in a read-only grid inside a tab page and edits them through a
 * popup form. Setup happens in OnCreatingPage, which builds the grid columns and the footer
 * buttons, then loads the list. Add, edit, delete and reload actions come from the footer, the
 * grid's context menu and row double-clicks. Each API call is checked with ApiBasarili, and a
 * failure is reported through ApiHataMesaji in a toast. Every successful write reloads the whole
 * list. ModelObject is the one record the popup edits. Opening the popup always replaces it,
 * either with a new record or with a copy freshly fetched by id.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net.Http;

namespace Client.Pages.CRM.Tanimlar
{
    /// <summary>
    /// The ITabLayoutPage members carry the page's identity and footer. Nothing is set up in a
    /// component lifecycle method, so columns, footer and data exist only after OnCreatingPage has
    /// run.
    /// </summary>
    public class FirsatAsamaTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing field for FooterFragment. It stays null until SetFooterButtons assigns the
        /// five-button footer.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        #region Inject
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; } = default!;
        #endregion

        #region Properties
        public string Title { get; set; } = "Fırsat Aşamaları";
        /// <summary>
        /// Also passed to GridViewTemplate as its pageId in BuildRenderTree.
        /// </summary>
        public string Id { get; set; } = "crm_firsat_asama_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Grid;
        public Dictionary<string, object> PageParameters { get; set; } = new();
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        private List<CrmFirsatAsamaModel> DataSource { get; set; } = new();
        /// <summary>
        /// The popup's inputs write straight into this object. Edit paths load it from the API
        /// rather than taking a grid row, so changes made in the popup never touch DataSource until
        /// the next reload. The defaults for tur and renk are applied again in ClickedAddButton,
        /// and renk also in EditAsync.
        /// </summary>
        private CrmFirsatAsamaModel ModelObject { get; set; } = new CrmFirsatAsamaModel { tur = 1, renk = "#3b82f6" };
        private bool LoadingPanelVisible { get; set; }
        private YGrid<CrmFirsatAsamaModel> grid { get; set; }
        private GridViewTemplate gridViewTemplate { get; set; }
        private ToastProvider? Toast { get; set; }
        private MessageBox MessageBox { get; set; }
        private bool IsPopupVisible { get; set; }
        /// <summary>
        /// String bridge between the popup's text input and the int sira. A value of 0 or below
        /// shows as empty, and unparseable text stores 0. For example, "12" stores 12, "abc" stores
        /// 0 and then displays "", and "-3" stores -3 but also displays "".
        /// </summary>
        private string SiraText
        {
            get => ModelObject.sira > 0 ? ModelObject.sira.ToString() : "";
            set => ModelObject.sira = int.TryParse(value, out var numericValue) ? numericValue : 0;
        }
        /// <summary>
        /// Unlike SiraText, the target is nullable. Empty or unparseable text stores null, while
        /// "0" stores 0 and displays "0".
        /// </summary>
        private string KazanmaYuzdesiText
        {
            get => ModelObject.kazanma_yuzdesi?.ToString() ?? "";
            set => ModelObject.kazanma_yuzdesi = int.TryParse(value, out var numericValue) ? numericValue : null;
        }
        /// <summary>
        /// Options for the Tür combo box. Key is the int written to ModelObject.tur, and Value is
        /// the displayed text. SubmitAsync replaces any tur of 0 or below with 1, the first entry.
        /// </summary>
        private List<KeyValuePair<int, string>> AsamaTurleri { get; } = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(1, "Açık"),
            new KeyValuePair<int, string>(2, "Kazanıldı"),
            new KeyValuePair<int, string>(3, "Kaybedildi"),
        };
        #endregion

        #region Grid Configuration
        /// <summary>
        /// Expression-bodied, so each access, and therefore each render, builds a new GridConfig
        /// instance for the grid.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "crm_firsat_asama_grid",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            ShowCommandColumn = true,
            SelectionMode = GridSelectionMode.Single
        };
        #endregion

        #region Other Properties
        /// <summary>
        /// Success needs both HTTP 200 and a DURUM equal to the message text for
        /// NUMARATOR.BASARILI. A null Response fails, because the null-conditional yields null and
        /// never matches.
        /// </summary>
        private bool ApiBasarili<T>(RequestResultModel<T> result)
        {
            return result.Status == System.Net.HttpStatusCode.OK
                   && result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BASARILI);
        }

        /// <summary>
        /// Prefers the server's MESAJ. Without one, a positive status is appended to the fallback,
        /// so a 500 on delete gives "Aşama silinemedi. [HTTP 500]". A status of 0 returns the
        /// fallback unchanged.
        /// </summary>
        private string ApiHataMesaji<T>(RequestResultModel<T> result, string fallback)
        {
            if (!string.IsNullOrWhiteSpace(result.Response?.MESAJ))
                return result.Response!.MESAJ!;

            if ((int)result.Status > 0)
                return $"{fallback} [HTTP {(int)result.Status}]";

            return fallback;
        }

        /// <summary>
        /// Empty until InitializeColumnConfigs runs from OnCreatingPage.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
        #endregion

        #region Render
        /// <summary>
        /// Hand-built render tree. Each sequence number is a literal tied to one position,
        /// including those inside the nested lambdas, so Blazor's diff can match frames between
        /// renders. RenderInput uses seven consecutive numbers from its start value, which is why
        /// the popup body steps 35, 43, 51 and so on.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "Visible", LoadingPanelVisible);
            // Writes back the panel's own visibility changes so LoadingPanelVisible stays in step
            // with it.
            builder.AddComponentParameter(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<GridViewTemplate>(6);
                // Component references are captured only after a render, so on the first render
                // grid is null and GridViewTemplate receives null. Later renders pass the real
                // GridRef.
                childBuilder.AddComponentParameter(7, "grid", grid?.GridRef);
                childBuilder.AddComponentParameter(8, "pageId", Id);
                childBuilder.AddComponentParameter(9, "gridId", "CrmFirsatAsamaModel");
                childBuilder.AddAttribute(10, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<YGrid<CrmFirsatAsamaModel>>(11);
                    gridBuilder.AddComponentParameter(12, "Config", GridConfig);
                    gridBuilder.AddComponentParameter(13, "Columns", GridColumns);
                    // The grid itself is never edited. All changes go through the popup and
                    // SubmitAsync.
                    gridBuilder.AddComponentParameter(14, "IsReadOnly", true);
                    gridBuilder.AddComponentParameter(15, "DataSource", DataSource);
                    gridBuilder.AddComponentParameter(16, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // Selects the right-clicked row first, so SelectedDataItem, which the footer's
                    // Edit and Delete read, matches the row the menu acts on. The menu's Edit item
                    // resolves the row by VisibleIndex and fetches it again by id.
                    gridBuilder.AddComponentParameter(17, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);
                        GridHelper.AddCustomItem(e, (string)Localizer["yenile"], () => TriggerReload(), "fas fa-arrows-rotate", true, false, "", null);
                        GridHelper.AddCustomItem(e, (string)Localizer["duzenle"], () =>
                        {
                            var row = grid?.GetDataItem(e.VisibleIndex) as CrmFirsatAsamaModel;
                            if (row != null)
                                Edit(row);
                        }, "fas fa-edit", true, false, "", null);
                    }));
                    // Stores the grid reference that the context menu, double-click, edit and
                    // delete handlers read through grid?.
                    gridBuilder.AddComponentReferenceCapture(18, value => grid = (YGrid<CrmFirsatAsamaModel>)value);
                    gridBuilder.CloseComponent();
                }));
                childBuilder.AddComponentReferenceCapture(19, value => gridViewTemplate = (GridViewTemplate)value);
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(20, "\r\n\r\n");
            builder.OpenComponent<ToastProvider>(21);
            builder.AddComponentReferenceCapture(22, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            builder.AddMarkupContent(23, "\r\n");
            builder.OpenComponent<MessageBox>(24);
            builder.AddComponentReferenceCapture(25, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.AddMarkupContent(26, "\r\n\r\n");
            builder.OpenComponent<DxPopup>(27);
            builder.AddComponentParameter(28, "HeaderText", "Fırsat Aşaması");
            builder.AddComponentParameter(29, "Scrollable", true);
            builder.AddComponentParameter(30, "ShowFooter", true);
            builder.AddComponentParameter(31, "Width", "560px");
            // Two-way binding, so closing the popup by its own means also sets IsPopupVisible to
            // false and the next open starts hidden-to-visible.
            builder.AddComponentParameter(32, "Visible", IsPopupVisible);
            builder.AddComponentParameter(33, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { IsPopupVisible = value; }));
            // Each input's ValueChanged writes into ModelObject or its text bridges. Cancelling
            // hides the popup without restoring anything, but ModelObject is replaced on the next
            // add or edit anyway.
            builder.AddAttribute(34, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                RenderInput(bodyBuilder, 35, InputGroupType.Code, 30, (string)Localizer["kodu"], ModelObject.kod, value => ModelObject.kod = value, () => ModelObject.kod);
                bodyBuilder.AddMarkupContent(42, "\r\n        ");
                RenderInput(bodyBuilder, 43, InputGroupType.Text, 100, (string)Localizer["adi"], ModelObject.adi, value => ModelObject.adi = value, () => ModelObject.adi);
                bodyBuilder.AddMarkupContent(50, "\r\n        ");
                // Max length 5 limits the text. Conversion to int happens in the SiraText setter.
                RenderInput(bodyBuilder, 51, InputGroupType.Text, 5, "Sıra", SiraText, value => SiraText = value, () => SiraText);
                bodyBuilder.AddMarkupContent(58, "\r\n        ");
                RenderInput(bodyBuilder, 59, InputGroupType.Text, 3, "Kazanma Yüzdesi", KazanmaYuzdesiText, value => KazanmaYuzdesiText = value, () => KazanmaYuzdesiText);
                bodyBuilder.AddMarkupContent(66, "\r\n        ");
                bodyBuilder.AddMarkupContent(67, "<label class=\"form-label mt-3 mb-1\">Tür</label>\r\n        ");
                bodyBuilder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(68);
                bodyBuilder.AddComponentParameter(69, "Data", (IEnumerable<KeyValuePair<int, string>>)AsamaTurleri);
                bodyBuilder.AddComponentParameter(70, "ValueFieldName", "Key");
                bodyBuilder.AddComponentParameter(71, "TextFieldName", "Value");
                bodyBuilder.AddComponentParameter(72, "CssClass", "form-control p-0 d-flex");
                bodyBuilder.AddComponentParameter(73, "Value", ModelObject.tur);
                bodyBuilder.AddComponentParameter(74, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { ModelObject.tur = value; }));
                // Blazor inputs need ValueExpression alongside Value and ValueChanged to identify
                // the bound field. Here it points at the same tur property the callback sets.
                bodyBuilder.AddComponentParameter(75, "ValueExpression", (Expression<Func<int>>)(() => ModelObject.tur));
                bodyBuilder.CloseComponent();
                bodyBuilder.AddMarkupContent(76, "\r\n        ");
                // Renk is free text up to 20 characters. Add and edit both start it at "#3b82f6"
                // when it has no value.
                RenderInput(bodyBuilder, 77, InputGroupType.Text, 20, "Renk", ModelObject.renk, value => ModelObject.renk = value, () => ModelObject.renk);
            }));
            builder.AddAttribute(84, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<DxButton>(85);
                footerBuilder.AddComponentParameter(86, "RenderStyle", ButtonRenderStyle.Danger);
                footerBuilder.AddComponentParameter(87, "Text", (string)Localizer["vazgec"]);
                footerBuilder.AddComponentParameter(88, "style", "margin-right:5px;");
                footerBuilder.AddComponentParameter(89, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { IsPopupVisible = false; }));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(90, "\r\n        ");
                footerBuilder.OpenComponent<DxButton>(91);
                footerBuilder.AddComponentParameter(92, "RenderStyle", ButtonRenderStyle.Primary);
                // ModelObject.id of 0 means a new record. SubmitAsync uses the same test to choose
                // insert over update, so the caption and the action always agree.
                footerBuilder.AddComponentParameter(93, "Text", ModelObject.id == 0 ? Localizer["ekle"].Value : Localizer["guncelle"].Value);
                footerBuilder.AddComponentParameter(94, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SubmitAsync));
                footerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one QUAVINEXInput&lt;string&gt; using sequence through sequence+6, so callers must
        /// leave at least seven numbers between inputs. value and valueExpression should refer to
        /// the same property that setValue writes.
        /// </summary>
        private void RenderInput(RenderTreeBuilder builder, int sequence, InputGroupType inputType, int maxLength, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<string>>(sequence);
            builder.AddComponentParameter(sequence + 1, "InputType", inputType);
            builder.AddComponentParameter(sequence + 2, "MaxLength", (int?)maxLength);
            builder.AddComponentParameter(sequence + 3, "Label", label);
            builder.AddComponentParameter(sequence + 4, "Value", value);
            builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(sequence + 6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Order matters here. Columns are built before data arrives so the first populated render
        /// has columns. The footer is set before the load. LoadGridDataAsync's final
        /// StateHasChanged renders all three.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Title = "Fırsat Aşamaları";
            InitializeColumnConfigs();
            SetFooterButtons();
            await LoadGridDataAsync();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// The order counter gives the columns positions 0 to 6 in the order they are added. The Id
        /// column is hidden but kept in the column set.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var columnsBuilder = new GridColumnsBuilder();
            var order = 0;

            columnsBuilder.AddOpenDocumentCommandColumn();

            columnsBuilder.AddReadOnlyColumn("Id", nameof(CrmFirsatAsamaModel.id), order++).MinWidth(130).Width("auto").Hidden().Format("D");
            columnsBuilder.AddReadOnlyColumn("Kod", nameof(CrmFirsatAsamaModel.kod), order++).MinWidth(180).Width("auto");
            columnsBuilder.AddReadOnlyColumn("Adı", nameof(CrmFirsatAsamaModel.adi), order++).MinWidth(180).Width("auto");
            columnsBuilder.AddReadOnlyColumn("Sıra", nameof(CrmFirsatAsamaModel.sira), order++).MinWidth(180).Width("auto");
            columnsBuilder.AddReadOnlyColumn("Tür", nameof(CrmFirsatAsamaModel.tur), order++).MinWidth(180).Width("auto");
            columnsBuilder.AddReadOnlyColumn("Kazanma %", nameof(CrmFirsatAsamaModel.kazanma_yuzdesi), order++).MinWidth(180).Width("auto");
            columnsBuilder.AddReadOnlyColumn("Renk", nameof(CrmFirsatAsamaModel.renk), order++).MinWidth(180).Width("auto");

            GridColumns = columnsBuilder.Build();
        }

        /// <summary>
        /// Builds the footer fragment with add, edit, delete, reload and close buttons, each wired
        /// to a handler in this class. StateHasChanged then requests a render with the new
        /// fragment. Being virtual, a derived page can supply a different footer.
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            _footerFragment = new RenderFragment<TabPageLayoutFooterCreatingContext>((context) => builder =>
            {
                builder.OpenElement(95, "div");
                builder.AddAttribute(96, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(97);
                builder.AddComponentParameter(98, "TooltipText", (string)Localizer["ekle"]);
                builder.AddComponentParameter(99, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(100, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(101, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedAddButton));
                builder.CloseComponent();

                builder.AddMarkupContent(102, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(103);
                builder.AddComponentParameter(104, "TooltipText", (string)Localizer["duzenle"]);
                builder.AddComponentParameter(105, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(106, "IconCssClass", "fas fa-edit fs-4");
                builder.AddComponentParameter(107, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedEditButton));
                builder.CloseComponent();

                builder.AddMarkupContent(108, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(109);
                builder.AddComponentParameter(110, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(111, "CssClass", "w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                builder.AddComponentParameter(112, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(113, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedDeleteButtonAsync));
                builder.CloseComponent();

                builder.AddMarkupContent(114, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(115);
                builder.AddComponentParameter(116, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(117, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(118, "IconCssClass", "bi bi-repeat fs-4");
                builder.AddComponentParameter(119, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, LoadGridDataAsync));
                builder.CloseComponent();

                builder.AddMarkupContent(120, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(121);
                builder.AddComponentParameter(122, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(123, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(124, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(125, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    // Closes this page only when a tab layout is found. Otherwise the click does
                    // nothing.
                    var tabManager = TabPageManager.GetTabLayout();
                    if (tabManager != null) await tabManager.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            });
            StateHasChanged();
        }

        /// <summary>
        /// On success, the list is sorted by sira and then by id. For example, (sira 2, id 5),
        /// (sira 1, id 9) and (sira 2, id 3) become (1,9), (2,3), (2,5). On failure DataSource
        /// keeps its previous rows and only a toast is shown. The finally block hides the loading
        /// panel and re-renders even if Send throws.
        /// </summary>
        protected async Task LoadGridDataAsync()
        {
            LoadingPanelVisible = true;
            try
            {
                var result = Api.Send<List<CrmFirsatAsamaModel>>(EndPoints.CrmFirsatAsamaGetList);
                if (ApiBasarili(result))
                {
                    // A null ICERIK becomes an empty list, so the grid shows no rows rather than
                    // failing.
                    DataSource = (result.Response?.ICERIK ?? new())
                        .OrderBy(x => x.sira)
                        .ThenBy(x => x.id)
                        .ToList();
                }
                else
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Fırsat aşamaları yüklenemedi."));
                }
            }
            finally
            {
                LoadingPanelVisible = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Lets the synchronous context-menu callback start a reload. The returned task is
        /// discarded, so nothing here waits for it or observes its exceptions.
        /// </summary>
        private void TriggerReload()
        {
            _ = LoadGridDataAsync();
        }
        #endregion

        #region CRUD Methods
        /// <summary>
        /// Finds the double-clicked row by VisibleIndex. Nothing happens when no data item is found
        /// there.
        /// </summary>
        protected async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var row = grid?.GetDataItem(e.VisibleIndex) as CrmFirsatAsamaModel;
            if (row != null)
                await EditAsync(row.id);
        }

        /// <summary>
        /// Fetches the record by id so the popup edits fresh server data. On a failed call or null
        /// content it shows an error and leaves the popup closed. It is reached fire-and-forget
        /// through Edit, so the re-render goes through InvokeAsync.
        /// </summary>
        private async Task EditAsync(int id)
        {
            var result = Api.Send<CrmFirsatAsamaModel>(EndPoints.CrmFirsatAsamaGet, new { id });
            if (!ApiBasarili(result) || result.Response?.ICERIK == null)
            {
                Toast?.ShowError(ApiHataMesaji(result, "Aşama bilgisi alınamadı."));
                return;
            }

            ModelObject = result.Response.ICERIK;
            if (string.IsNullOrWhiteSpace(ModelObject.renk))
                ModelObject.renk = "#3b82f6";
            IsPopupVisible = true;
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Synchronous wrapper for callers that cannot await. The EditAsync task is discarded.
        /// </summary>
        private void Edit(CrmFirsatAsamaModel m)
        {
            _ = EditAsync(m.id);
        }

        /// <summary>
        /// Proposes the next sira as the current maximum plus one. Sira values 1, 3 and 7 give 8,
        /// and an empty list gives 1. id stays 0, so SubmitAsync will insert.
        /// </summary>
        private void ClickedAddButton()
        {
            ModelObject = new CrmFirsatAsamaModel
            {
                tur = 1,
                renk = "#3b82f6",
                sira = (DataSource.Any() ? DataSource.Max(x => x.sira) : 0) + 1
            };
            IsPopupVisible = true;
        }

        /// <summary>
        /// With single selection mode, SelectedDataItem is at most one row. Without a selection
        /// only an error toast appears.
        /// </summary>
        private void ClickedEditButton()
        {
            var selected = grid?.SelectedDataItem as CrmFirsatAsamaModel;
            if (selected != null)
                Edit(selected);
            else
                Toast?.ShowError(Localizer["duzenlemekistediginizisatirseciniz"]);
        }

        /// <summary>
        /// Deletion needs a selected CrmFirsatAsamaModel row and a Yes answer. Any other dialog
        /// result returns without calling the API. On success the list is reloaded.
        /// </summary>
        private async Task ClickedDeleteButtonAsync()
        {
            var selected = grid?.SelectedDataItem;
            if (selected is not CrmFirsatAsamaModel row)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            var result = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (result != DialogResult.Yes)
                return;

            // The id goes as a name and string pair, unlike the get call, which passes an
            // anonymous object.
            var api = Api.Send<bool>(EndPoints.CrmFirsatAsamaDelete, ("id", row.id.ToString()));
            if (!ApiBasarili(api))
            {
                Toast?.ShowError(ApiHataMesaji(api, "Aşama silinemedi."));
                return;
            }

            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        /// <summary>
        /// Only adi is required. On any failure the popup stays open with the entered values so the
        /// user can correct them and submit again. Only success closes it, shows a toast and
        /// reloads the list.
        /// </summary>
        private async Task SubmitAsync()
        {
            if (string.IsNullOrWhiteSpace(ModelObject.adi))
            {
                Toast?.ShowError(Localizer["adialanizorunludur"]);
                return;
            }

            // Ensures a valid tur is sent even if the combo box was cleared or the fetched record
            // had none.
            if (ModelObject.tur <= 0)
                ModelObject.tur = 1;

            // Chooses between insert and update using the same id test as the submit button's
            // caption.
            if (ModelObject.id == 0)
            {
                var result = Api.Send<int>(EndPoints.CrmFirsatAsamaInsert, ModelObject);
                if (!ApiBasarili(result))
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Aşama eklenemedi."));
                    return;
                }
            }
            else
            {
                var result = Api.Send<bool>(EndPoints.CrmFirsatAsamaUpdate, ModelObject);
                if (!ApiBasarili(result))
                {
                    Toast?.ShowError(ApiHataMesaji(result, "Aşama güncellenemedi."));
                    return;
                }
            }

            // Reached only after the insert or update call passes ApiBasarili.
            IsPopupVisible = false;
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }
        #endregion
    }
}
