/*
 * A tab page that lists activity type records (id, code, name) in a read-only grid and lets the
 * user add, edit, delete and reload them through a popup form. The tab layout starts it through
 * OnCreatingPage, which builds the column set, installs the footer buttons and loads the list.
 * Every server call goes through Api.Send; ApiBasarili judges the result and ApiHataMesaji turns a
 * failure into a toast message. ModelObject is the state shared by the popup inputs and
 * SubmitAsync, and an id of 0 there selects insert over update. Each successful insert, update or
 * delete is followed by a full reload of the grid from the server.
 */
using QUAVINEXModels;
using QUAVINEXModels.Commons;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Utilities;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;

namespace Client.Pages.CRM.Tanimlar
{ 
    /// <summary>
    /// The markup is written by hand in BuildRenderTree rather than in a template, so sequence
    /// numbers and component references are managed explicitly below.
    /// </summary>
    public class AktiviteTipiTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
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

        /// <summary>
        /// OnCreatingPage assigns the same text again, so this initializer only matters if the
        /// title is read before page creation.
        /// </summary>
        public string Title { get; set; }= "Tür Tanımları";
        /// <summary>
        /// This value is also passed as pageId to GridViewTemplate.
        /// </summary>
        public string Id { get; set; } = "crm_aktivitetipi_list";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.TabLayout;
        public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
        public ITabLayoutPage? Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        private TabLayoutFooterButtonType _ignoreFooterButtons;
        public TabLayoutFooterButtonType IgnoreFooterButtons 
        {
            get { return _ignoreFooterButtons; } 
            set { _ignoreFooterButtons = value; }
        }

        /// <summary>
        /// Stays null until SetFooterButtons runs, so a host reading FooterFragment before
        /// OnCreatingPage gets no footer.
        /// </summary>
        RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment = null;
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }
        public bool FromPopup { get; set; } = false;

        private bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Replaced with a new list on each successful load; a failed load leaves the previous rows
        /// on screen.
        /// </summary>
        private List<CrmAktiviteTurModel> DataSource { get; set; } = new();
        private YGrid<CrmAktiviteTurModel>? grid { get; set; }
        private GridViewTemplate? gridViewTemplate { get; set; }
        private ToastProvider? Toast { get; set; }
        private MessageBox? MessageBox { get; set; }
        /// <summary>
        /// Target of the popup form: ClickedAddButton swaps in a blank model with id 0, and
        /// EditAsync swaps in the server's copy of the record.
        /// </summary>
        private CrmAktiviteTurModel ModelObject { get; set; } = new();
        private bool IsPopupVisible { get; set; } = false;

        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        /// <summary>
        /// Expression-bodied, so every render builds and passes a fresh GridConfig instance with
        /// the same settings.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "crm_aktivitetipi_grid",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            ShowCommandColumn = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Row
        };

        // --- Layout ---
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers must stay fixed for each source position so the renderer can diff
            // frames; the numbers keep rising inside the nested fragments as well.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddAttribute(3, "Visible", LoadingPanelVisible);
            builder.AddAttribute(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { LoadingPanelVisible = value; }));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(panelBuilder =>
            {
                panelBuilder.OpenComponent<GridViewTemplate>(6);
                // The grid reference is captured only after the grid renders, so on the first
                // render GridViewTemplate receives null and gets the real reference on a later
                // render.
                panelBuilder.AddAttribute(7, "grid", grid?.GridRef);
                panelBuilder.AddAttribute(8, "pageId", Id);
                panelBuilder.AddAttribute(9, "gridId", "CrmAktiviteTurModel");
                panelBuilder.AddAttribute(10, "GridBody", (RenderFragment)(gridBuilder =>
                {
                    gridBuilder.OpenComponent<YGrid<CrmAktiviteTurModel>>(11);
                    gridBuilder.AddAttribute(12, "Config", GridConfig);
                    gridBuilder.AddAttribute(13, "Columns", GridColumns);
                    gridBuilder.AddAttribute(14, "IsReadOnly", true);
                    gridBuilder.AddAttribute(15, "DataSource", DataSource);
                    // A double click opens the popup through gridDoubleClickedRow, which reloads
                    // the record from the server by id.
                    gridBuilder.AddAttribute(16, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    gridBuilder.AddAttribute(17, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, e =>
                    {
                        // Selecting the right-clicked row first keeps the grid selection matching
                        // the row the menu acts on, so the footer edit and delete buttons target
                        // it too.
                        grid?.SelectRow(e.VisibleIndex, true);
                        // Reload runs fire-and-forget through TriggerReload because the menu item
                        // callback is a synchronous action.
                        GridHelper.AddCustomItem(e, Localizer["yenile"].Value, () => { TriggerReload(); }, "fas fa-arrows-rotate", true, false, "", null);
                        GridHelper.AddCustomItem(e, Localizer["duzenle"].Value, () =>
                        {
                            // If the index no longer maps to a data item, the pattern match fails
                            // and nothing happens.
                            if (grid?.GetDataItem(e.VisibleIndex) is CrmAktiviteTurModel row)
                            {
                                Edit(row);
                            }
                        }, "fas fa-edit", true, false, "", null);
                    }));
                    gridBuilder.AddComponentReferenceCapture(18, value => grid = (YGrid<CrmAktiviteTurModel>)value);
                    gridBuilder.CloseComponent();
                }));
                panelBuilder.AddComponentReferenceCapture(19, value => gridViewTemplate = (GridViewTemplate)value);
                panelBuilder.CloseComponent();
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
            builder.AddAttribute(28, "HeaderText", "Tür");
            builder.AddAttribute(29, "Scrollable", true);
            builder.AddAttribute(30, "ShowFooter", true);
            builder.AddAttribute(31, "Width", "500px");
            // The two-way binding pairs Visible with VisibleChanged so closing the popup from its
            // own UI also clears IsPopupVisible.
            builder.AddAttribute(32, "Visible", IsPopupVisible);
            builder.AddAttribute(33, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => { IsPopupVisible = value; }));
            builder.AddAttribute(34, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => bodyBuilder =>
            {
                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(35);
                bodyBuilder.AddAttribute(36, "Type", InputGroupType.Code);
                // The code is capped at 30 characters and the name at 100 by the inputs only;
                // SubmitAsync itself checks only that the name is not blank.
                bodyBuilder.AddAttribute(37, "MaxLength", (int?)30);
                bodyBuilder.AddAttribute(38, "Caption", Localizer["kodu"].Value);
                bodyBuilder.AddAttribute(39, "Value", ModelObject.kod);
                bodyBuilder.AddAttribute(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.kod = value; }));
                bodyBuilder.AddAttribute(41, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.kod));
                bodyBuilder.CloseComponent();
                bodyBuilder.AddMarkupContent(42, "\r\n        ");
                bodyBuilder.OpenComponent<QUAVINEXInput<string>>(43);
                bodyBuilder.AddAttribute(44, "Type", InputGroupType.Text);
                bodyBuilder.AddAttribute(45, "MaxLength", (int?)100);
                bodyBuilder.AddAttribute(46, "Caption", Localizer["adi"].Value);
                bodyBuilder.AddAttribute(47, "Value", ModelObject.adi);
                bodyBuilder.AddAttribute(48, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ModelObject.adi = value; }));
                bodyBuilder.AddAttribute(49, "ValueExpression", (Expression<Func<string>>)(() => ModelObject.adi));
                bodyBuilder.CloseComponent();
            }));
            builder.AddAttribute(50, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footerBuilder =>
            {
                footerBuilder.OpenComponent<DxButton>(51);
                footerBuilder.AddAttribute(52, "RenderStyle", ButtonRenderStyle.Danger);
                footerBuilder.AddAttribute(53, "Text", Localizer["vazgec"].Value);
                footerBuilder.AddAttribute(54, "style", "margin-right:5px;");
                footerBuilder.AddAttribute(55, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsPopupVisible = false; }));
                footerBuilder.CloseComponent();
                footerBuilder.AddMarkupContent(56, "\r\n        ");
                footerBuilder.OpenComponent<DxButton>(57);
                footerBuilder.AddAttribute(58, "RenderStyle", ButtonRenderStyle.Primary);
                // The button caption follows the same id test as SubmitAsync: id 0 shows the add
                // caption, any other id shows the update caption.
                footerBuilder.AddAttribute(59, "Text", ModelObject.id == 0 ? Localizer["ekle"].Value : Localizer["guncelle"].Value);
                footerBuilder.AddAttribute(60, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitAsync));
                footerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Success needs both HTTP 200 and a DURUM equal to the message for NUMARATOR.Basarili; a
        /// null Response compares null with a string, so it counts as failure.
        /// </summary>
        private bool ApiBasarili<T>(RequestResultModel<T> result)
        {
            return result.Status == HttpStatusCode.OK &&
                   result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili);
        }

        /// <summary>
        /// The server's MESAJ wins when present; otherwise the fallback text is used, with the HTTP
        /// code appended when one is set. Example: no message and status 500 gives "Tür eklenemedi.
        /// [HTTP 500]", while status 0 gives just "Tür eklenemedi.".
        /// </summary>
        private string ApiHataMesaji<T>(RequestResultModel<T> result, string fallback)
        {
            if (!string.IsNullOrWhiteSpace(result.Response?.MESAJ))
            {
                return result.Response.MESAJ;
            }

            // HttpStatusCode is an enum, so this tests for any nonzero status code.
            if (result.Status > 0)
            {
                return $"{fallback} [HTTP {(int)result.Status}]";
            }

            return fallback;
        }

        // --- Lifecycle ---
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Title = "Tür Tanımları";

            // Columns and footer are set before the data load is awaited, so the page has its full
            // layout when creation completes.
            InitializeColumnConfigs();
            SetFooterButtons();
            await LoadGridDataAsync();
        }

        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int ix = 0;
            
            // The command column gets the literal index 0; ix post-increments, so Id, Kod and Adı
            // get 0, 1 and 2.
            builder.AddOpenDocumentCommandColumn(0);
            // The Id column is hidden and formatted with "D" as a plain integer.
            builder.AddReadOnlyColumn("Id", "id", ix++).MinWidth(130).Width("auto").Hidden().Format("D");
            builder.AddReadOnlyColumn("Kod", "kod", ix++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Adı", "adi", ix++).MinWidth(180).Width("auto");

            GridColumns = builder.Build();
            
        }

        protected virtual void SetFooterButtons()
        {
            // The footer holds five icon buttons: add, edit, delete, reload and close. Each one is
            // wired to a handler on this page.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(61, "div");
                builder.AddAttribute(62, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<QuavinexTooltipButton>(63);
                builder.AddAttribute(64, "TooltipText", Localizer["ekle"].Value);
                builder.AddAttribute(65, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(66, "IconCssClass", "fas fa-plus fs-4");
                builder.AddAttribute(67, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedAddButton));
                builder.CloseComponent();
                builder.AddMarkupContent(68, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(69);
                builder.AddAttribute(70, "TooltipText", Localizer["duzenle"].Value);
                builder.AddAttribute(71, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(72, "IconCssClass", "fas fa-edit fs-4");
                builder.AddAttribute(73, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedEditButton));
                builder.CloseComponent();
                builder.AddMarkupContent(74, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(75);
                builder.AddAttribute(76, "TooltipText", Localizer["sil"].Value);
                builder.AddAttribute(77, "CssClass", "w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                builder.AddAttribute(78, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(79, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButtonAsync));
                builder.CloseComponent();
                builder.AddMarkupContent(80, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(81);
                builder.AddAttribute(82, "TooltipText", Localizer["yenile"].Value);
                builder.AddAttribute(83, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(84, "IconCssClass", "bi bi-repeat fs-4");
                // Reload is bound straight to LoadGridDataAsync, so the EventCallback awaits the
                // load before re-rendering.
                builder.AddAttribute(85, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridDataAsync));
                builder.CloseComponent();
                builder.AddMarkupContent(86, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(87);
                builder.AddAttribute(88, "TooltipText", Localizer["kapat"].Value);
                builder.AddAttribute(89, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddAttribute(90, "IconCssClass", "fas fa-times fs-4");
                builder.AddAttribute(91, "Click", EventCallback.Factory.Create<MouseEventArgs>(
                    this,
                    async _ =>
                    {
                        // If no tab layout is available, the close button does nothing.
                        var pm = TabPageManager.GetTabLayout();
                        if (pm is not null)
                            await pm.ClosePage(this, true);
                    })
                );
                builder.CloseComponent();
                builder.CloseElement();
            };
            // Re-renders so that a host reading FooterFragment picks up the new fragment.
            StateHasChanged();
        }

        // --- Data ---
        protected async Task LoadGridDataAsync()
        {
            LoadingPanelVisible = true;
            // The finally block hides the loading panel and re-renders even when the load throws.
            try
            {
                var result = Api.Send<List<CrmAktiviteTurModel>>(EndPoints.CrmAktiviteTurGetList);
                if (ApiBasarili(result))
                {
                    // A null ICERIK becomes an empty list, and rows are sorted by ascending id
                    // regardless of the server's order.
                    DataSource = (result.Response?.ICERIK ?? new List<CrmAktiviteTurModel>())
                        .OrderBy(x => x.id)
                        .ToList();
                }
                else
                {
                    // On failure DataSource is left untouched and only a toast is shown.
                    Toast?.ShowError(ApiHataMesaji(result, "Tür listesi yüklenemedi."));
                }
            }
            finally
            {
                LoadingPanelVisible = false;
                StateHasChanged();
            }
        }

        private void TriggerReload()
        {
            // The returned task is discarded, so an exception from the load is not observed here.
            _ = LoadGridDataAsync();
        }

        protected async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // A double click on an index with no data item is ignored.
            if (grid?.GetDataItem(e.VisibleIndex) is CrmAktiviteTurModel selectedRow)
            {
                // Editing fetches by id instead of using the grid row object. The popup therefore
                // shows the server's current copy, and typing in it does not change the grid row
                // until a reload.
                await EditAsync(selectedRow.id);
            }
        }

        private async Task EditAsync(int id)
        {
            var result = Api.Send<CrmAktiviteTurModel>(EndPoints.CrmAktiviteTurGet, new { id = id });
            // Both a failed call and a successful call with no content show an error, and the
            // popup stays closed.
            if (!ApiBasarili(result) || result.Response?.ICERIK is null)
            {
                Toast?.ShowError(ApiHataMesaji(result, "Tür bilgisi alınamadı."));
                return;
            }

            // The fetched object becomes the form model, so its fields not shown in the form are
            // sent back unchanged on update.
            ModelObject = result.Response.ICERIK;

            IsPopupVisible = true;
            // InvokeAsync is used because this method is also started fire-and-forget from Edit,
            // outside an event callback that would re-render on its own.
            await InvokeAsync(StateHasChanged);
        }

        // --- CRUD ---
        private void Edit(CrmAktiviteTurModel m)
        {
            // Synchronous wrapper for the context menu and footer edit button; the task is
            // discarded.
            _ = EditAsync(m.id);
        }

        // --- UI Helpers ---
        private void ClickedAddButton()
        {
            // A blank model has id 0, which makes SubmitAsync take the insert path. No explicit
            // re-render is needed because the EventCallback re-renders this component after the
            // handler.
            ModelObject = new CrmAktiviteTurModel();
            IsPopupVisible = true;
        }

        private void ClickedEditButton()
        {
            // Edit works on the selected row, not on a double-clicked or right-clicked index; with
            // no selection the user gets an error toast.
            if (grid?.SelectedDataItem is CrmAktiviteTurModel selectedRow)
            {
                Edit(selectedRow);
            }
            else
            {
                Toast?.ShowError(Localizer["duzenlemekistediginizisatirseciniz"]);
            }
        }

        private async Task ClickedDeleteButtonAsync()
        {
            var selectedRow = grid?.SelectedDataItem;
            // The pattern match covers both a null grid and no selection.
            if (selectedRow is not CrmAktiviteTurModel row)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // Deletion goes ahead only on an explicit Yes in the confirmation dialog; any other
            // answer returns quietly.
            DialogResult answer = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (answer != DialogResult.Yes) return;

            // The id is sent as a name/value string pair, unlike EditAsync, which passes an
            // anonymous object.
            var result = Api.Send<bool>(EndPoints.CrmAktiviteTurDelete, new[] { ("id", row.id.ToString()) });
            if (!ApiBasarili(result))
            {
                Toast?.ShowError(ApiHataMesaji(result, "Tür silinemedi."));
                return;
            }

            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            // The grid reloads only after a confirmed, successful delete.
            await LoadGridDataAsync();
        }

        private async Task SubmitAsync()
        {
            // Only the name is required; an empty code passes through to the server.
            if (string.IsNullOrWhiteSpace(ModelObject.adi))
            {
                Toast?.ShowError(Localizer["adialanizorunludur"]);
                return;
            }

            // An id of 0 means a record not yet saved, so it is inserted; any other id updates the
            // existing record.
            if (ModelObject.id == 0)
            {
                var saveResult = Api.Send<int>(EndPoints.CrmAktiviteTurInsert, ModelObject);
                if (!ApiBasarili(saveResult))
                {
                    Toast?.ShowError(ApiHataMesaji(saveResult, "Tür eklenemedi."));
                    return;
                }
            }
            else
            {
                var updateResult = Api.Send<bool>(EndPoints.CrmAktiviteTurUpdate, ModelObject);
                if (!ApiBasarili(updateResult))
                {
                    Toast?.ShowError(ApiHataMesaji(updateResult, "Tür güncellenemedi."));
                    return;
                }
            }

            // The popup closes only after a successful save; on failure it stays open with the
            // user's input intact.
            IsPopupVisible = false;
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        // --- Dispose ---
        public void Dispose()
        {
        }

        /// <summary>
        /// Record shape exchanged with the server; only id, kod and adi appear in the grid or the
        /// form, and the other fields travel with the object.
        /// </summary>
        public class CrmAktiviteTurModel
        {
            public int id { get; set; }
            public string kod { get; set; }
            public string adi { get; set; }
            public int? silindi { get; set; }
            public int? kayit_kullanici { get; set; }
            public DateTime? kayit_tarihi { get; set; }
            public int? degistiren_kullanici { get; set; }
            public DateTime? degistirilme_tarihi { get; set; }
        }
    }
}
