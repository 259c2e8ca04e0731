/*
 * Shows contact records in a read-only grid inside a tab page and edits one record at a time
 * through a popup form. The host opens the page through OnCreatingPage, which builds the column
 * list and the footer buttons and then loads rows from the list endpoint. The render tree is built
 * by hand in BuildRenderTree. Add, row double click, the row context menu and the footer edit
 * button all open the popup. Each of them first fills the shared ModelObject: Add with an empty
 * model, the others through EditAsync. SubmitAsync then sends ModelObject to the insert endpoint
 * when its id is 0 and to the update endpoint otherwise, and reloads the grid. Every API result
 * goes through ApiBasarili to decide success and through ApiHataMesaji to build the error toast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.CRM.Tanimlar
{
    /// <summary>
    /// Tab-page component whose fields hold both the grid state and the single record being edited
    /// in the popup, so the grid and the popup share state through this instance.
    /// </summary>
    public class MuhatapTanimlari : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Set to true while LoadGridDataAsync runs and back to false in its finally block. It is
        /// also two-way bound to the loading panel.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// Captured by the reference capture in BuildRenderTree, so it stays null until the first
        /// render completes. That is why every use goes through the null-conditional operator.
        /// </summary>
        YGrid<CrmMuhatapModel> grid { get; set; }
        GridViewTemplate gridViewTemplate { get; set; }
        /// <summary>
        /// Captured after the first render like the grid; error and success messages are skipped
        /// while it is still null.
        /// </summary>
        ToastProvider Toast { get; set; }
        MessageBox MessageBox { get; set; }

        [Inject]
        ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        PermissionManager permissionManager { get; set; }
        [Inject]
        MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        HttpClient HttpClient { get; set; }
        [Inject]
        TabLayoutManager TabPageManager { get; set; }
        [Inject]
        EnumService EnumService { get; set; }
        [Inject]
        DateTimeService DateTimeService { get; set; }
        [Inject]
        IJSRuntime JsRuntime { get; set; }
        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        ParametreService parametreler { get; set; }
        [Inject]
        NavigationManager Navigation { get; set; }
        [Inject]
        ShortcutManager ShortcutManager { get; set; }
        [Inject]
        ApiService Api { get; set; }
        [Inject]
        LoadingManager LoadingManager { get; set; }
        [Inject]
        Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }


        /// <summary>
        /// Also reassigned to the same text in OnCreatingPage.
        /// </summary>
        public string Title { get; set; } = "Muhatap Tanımları";

        /// <summary>
        /// Passed as pageId to GridViewTemplate, so the page and its grid view template are keyed
        /// by this value.
        /// </summary>
        public string Id { get; set; } = "crm_muhatap_list";

        public ITabLayoutPage Parent { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FooterButtons;
        public Guid GUID { get; set; }
        public bool SinglePage => true;

        /// <summary>
        /// Sayfa parametreleri
        /// </summary>
        public Dictionary<string, object> PageParameters { get; set; } = new();

        /// <summary>
        /// Footer'da ignore edilecek butonlar
        /// </summary>
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }

        /// <summary>
        /// Footer RenderFragment
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
        /// <summary>
        /// Backing field for FooterFragment, filled by SetFooterButtons.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public bool FromPopup { get; set; } = false;

        /// <summary>
        /// Grid verilerini tutan DataSource
        /// </summary>
        List<CrmMuhatapModel> DataSource { get; set; } = new();

        /// <summary>
        /// The record bound to every popup input. ClickedAddButton replaces it with an empty model
        /// and EditAsync replaces it with the record fetched from the server. Its id decides both
        /// the footer button text and whether SubmitAsync inserts or updates.
        /// </summary>
        CrmMuhatapModel ModelObject { get; set; } = new();
        /// <summary>
        /// The expression body builds a new GridConfig on every read, so each render hands the grid
        /// a fresh configuration object.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "crm_muhatap_grid",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            ShowCommandColumn = true,
            SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Single
        };
        /// <summary>
        /// Empty until InitializeColumnConfigs runs from OnCreatingPage.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        bool IsPopupVisible { get; set; }
        List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        /// <summary>
        /// Created lazily on the first popup render by the ??= in BuildRenderTree and reused
        /// afterwards, so the cari select box keeps one data source across renders.
        /// </summary>
        QuavinexSelectBoxGridDataSource<CariModel, CariListModel, Cari> _cariDataSource;
        /// <summary>
        /// The cari last chosen in the popup, kept in step with ModelObject.cari_id by the select
        /// box handlers and by EditAsync.
        /// </summary>
        CariModel SecilenCari { get; set; } = new();

        /// <summary>
        /// Sequence numbers are fixed constants per call site so the diff algorithm can match
        /// frames between renders. The helper methods consume ranges of them, which is why the
        /// numbers in the popup body jump by ten.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<GridViewTemplate>(6);
                // On the first render grid is still null, so null is passed here until the
                // reference capture below has run and a later render occurs.
                panel.AddComponentParameter(7, "grid", grid?.GridRef);
                panel.AddComponentParameter(8, "pageId", Id);
                panel.AddComponentParameter(9, "gridId", "CrmMuhatapModel");
                panel.AddAttribute(10, "GridBody", (RenderFragment)(gridBody =>
                {
                    gridBody.OpenComponent<YGrid<CrmMuhatapModel>>(11);
                    gridBody.AddComponentParameter(12, "Config", GridConfig);
                    gridBody.AddComponentParameter(13, "Columns", GridColumns);
                    gridBody.AddComponentParameter(14, "IsReadOnly", true);
                    gridBody.AddComponentParameter(15, "DataSource", DataSource);
                    gridBody.AddComponentParameter(16, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    // Right-clicking selects the clicked row first, so the footer edit and delete
                    // buttons act on the same row. It then adds Refresh and Edit items to the
                    // menu.
                    gridBody.AddComponentParameter(17, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);
                        GridHelper.AddCustomItem(e, Localizer["yenile"], TriggerReload, "fas fa-arrows-rotate", true, false, "", null);
                        GridHelper.AddCustomItem(e, Localizer["duzenle"], () =>
                        {
                            // The row is looked up by the visible index captured from the
                            // right-click, not by the current selection.
                            var selectedData = grid?.GetDataItem(e.VisibleIndex) as CrmMuhatapModel;
                            if (selectedData is not null)
                                Edit(selectedData);
                        }, "fas fa-edit", true, false, "", null);
                    }));
                    // Stores the grid instance so other methods can read the selected row and data
                    // items.
                    gridBody.AddComponentReferenceCapture(18, reference => grid = (YGrid<CrmMuhatapModel>)reference);
                    gridBody.CloseComponent();
                }));
                panel.AddComponentReferenceCapture(19, reference => gridViewTemplate = (GridViewTemplate)reference);
                panel.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(21);
            builder.AddComponentReferenceCapture(22, reference => Toast = (ToastProvider)reference);
            builder.CloseComponent();

            builder.OpenComponent<MessageBox>(24);
            builder.AddComponentReferenceCapture(25, reference => MessageBox = (MessageBox)reference);
            builder.CloseComponent();

            // Popup holding the edit form. Its visibility is driven by IsPopupVisible, which the
            // add, edit and submit paths set.
            builder.OpenComponent<DxPopup>(27);
            builder.AddComponentParameter(28, "HeaderText", "Muhatap");
            builder.AddComponentParameter(29, "Scrollable", true);
            builder.AddComponentParameter(30, "ShowFooter", true);
            builder.AddComponentParameter(31, "Width", "700px");
            builder.AddComponentParameter(32, "Visible", IsPopupVisible);
            builder.AddComponentParameter(33, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsPopupVisible = value));
            // Each field writes straight into ModelObject through its ValueChanged callback, so
            // edits change the shared model immediately, before Submit.
            builder.AddAttribute(34, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenElement(35, "div");
                body.AddAttribute(36, "class", "row");

                // AddTextInput uses nine sequence numbers, seq to seq+8. Starting at 37 it uses
                // 37–45, and the next call starts at 47, leaving a gap.
                AddTextInput(body, 37, "col-md-6", 100, Localizer["adi"], ModelObject.adi, value => ModelObject.adi = value, () => ModelObject.adi);
                AddTextInput(body, 47, "col-md-6", 100, Localizer["soyadi"], ModelObject.soyadi, value => ModelObject.soyadi = value, () => ModelObject.soyadi);
                AddTextInput(body, 57, "col-md-6", 100, Localizer["gorevi"], ModelObject.gorevi, value => ModelObject.gorevi = value, () => ModelObject.gorevi);
                AddTextInput(body, 67, "col-md-6", 100, "E-Posta", ModelObject.eposta, value => ModelObject.eposta = value, () => ModelObject.eposta);

                body.OpenElement(77, "div");
                body.AddAttribute(78, "class", "col-md-12");
                // Cari picker bound to cari_id. Selecting, SelectedItemChanged and ValueChanged
                // all write cari_id, so any of the three paths keeps the model in step.
                body.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Cari>>(79);
                body.AddComponentParameter(80, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                body.AddComponentParameter(81, "For", (Expression<Func<int?>>)(() => ModelObject.cari_id));
                body.AddComponentParameter(82, "Label", "Cari");
                body.AddComponentParameter(83, "InfoTooltip", "Muhatabın bağlı olduğu cari kaydını seçin.");
                body.AddComponentParameter(84, "HeaderText", "Cari");
                body.AddComponentParameter(85, "NullText", "Cari Seçiniz");
                body.AddComponentParameter(86, "PopupModelIsTModel", false);
                body.AddComponentParameter(87, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<CariModel>>(this, OnCariSelecting));
                body.AddComponentParameter(88, "SelectedItemChanged", EventCallback.Factory.Create<CariModel>(this, OnCariChanged));
                body.AddComponentParameter(89, "DivCssClass", "align-items-center d-flex form-floating pb-2 w-100");
                body.AddComponentParameter(90, "GridColumns", ModernSelectBoxGridColumns.Cari());
                // ??= creates the cari data source only once and passes the same instance on later
                // renders.
                body.AddComponentParameter(91, "DevExtremeDataSource", _cariDataSource ??= modernSelectBoxGridDataSources.Cari());
                body.AddComponentParameter(92, "Value", ModelObject.cari_id);
                body.AddComponentParameter(93, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ModelObject.cari_id = value));
                body.CloseComponent();
                body.CloseElement();

                // AddPhoneInput uses ten numbers, seq to seq+9. Starting at 95 it takes 95–104, so
                // the Dahili text input starts at 106.
                AddPhoneInput(body, 95, "Telefon", "Muhatabın sabit telefon numarasını girin.", "Telefon numarası giriniz", ModelObject.tel, value => ModelObject.tel = value, () => ModelObject.tel);
                AddTextInput(body, 106, "col-md-4", 20, "Dahili", ModelObject.dahili, value => ModelObject.dahili = value, () => ModelObject.dahili);
                AddPhoneInput(body, 116, "GSM", "Muhatabın cep telefonu numarasını girin.", "GSM numarası giriniz", ModelObject.gsm, value => ModelObject.gsm = value, () => ModelObject.gsm);

                body.OpenElement(127, "div");
                body.AddAttribute(128, "class", "col-md-12");
                body.OpenComponent<QUAVINEXMemo>(129);
                body.AddComponentParameter(130, "InfoTooltip", "Alan bilgisi");
                body.AddComponentParameter(131, "Label", (string)Localizer["aciklama"]);
                body.AddComponentParameter(132, "Rows", 5);
                body.AddComponentParameter(133, "CssClass", "w-100 form-control");
                body.AddComponentParameter(134, "ResizeMode", MemoResizeMode.Disabled);
                body.AddComponentParameter(135, "Text", ModelObject.ack);
                body.AddComponentParameter(136, "TextChanged", EventCallback.Factory.Create<string>(this, value => ModelObject.ack = value));
                // TextExpression lets the memo identify the ack field for binding and validation.
                body.AddComponentParameter(137, "TextExpression", (Expression<Func<string>>)(() => ModelObject.ack));
                body.CloseComponent();
                body.CloseElement();

                body.CloseElement();
            }));
            builder.AddAttribute(138, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<DxButton>(139);
                footer.AddComponentParameter(140, "RenderStyle", ButtonRenderStyle.Danger);
                footer.AddComponentParameter(141, "Text", (string)Localizer["vazgec"]);
                footer.AddComponentParameter(142, "style", "margin-right:5px;");
                // Cancel only hides the popup. Values typed into ModelObject stay in memory until
                // the next Add or Edit replaces the model.
                footer.AddComponentParameter(143, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsPopupVisible = false));
                footer.CloseComponent();

                footer.OpenComponent<DxButton>(145);
                footer.AddComponentParameter(146, "RenderStyle", ButtonRenderStyle.Primary);
                // Uses the same id == 0 test as SubmitAsync. A new model shows the add text and a
                // fetched one shows the update text.
                footer.AddComponentParameter(147, "Text", ModelObject.id == 0 ? Localizer["ekle"].Value : Localizer["guncelle"].Value);
                footer.AddComponentParameter(148, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitAsync));
                footer.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders a column div with a text input two-way bound through setValue and
        /// valueExpression. It consumes sequence numbers seq through seq+8, so callers must space
        /// their seq arguments at least nine apart.
        /// </summary>
        private void AddTextInput(RenderTreeBuilder builder, int seq, string cssClass, int maxLength, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenElement(seq, "div");
            builder.AddAttribute(seq + 1, "class", cssClass);
            builder.OpenComponent<QUAVINEXInput<string>>(seq + 2);
            builder.AddComponentParameter(seq + 3, "InputType", InputGroupType.Text);
            builder.AddComponentParameter(seq + 4, "MaxLength", maxLength);
            builder.AddComponentParameter(seq + 5, "Label", label);
            builder.AddComponentParameter(seq + 6, "Value", value);
            builder.AddComponentParameter(seq + 7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(seq + 8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Like AddTextInput but for phone numbers, with a fixed col-md-4 width and a max length of
        /// 15. It consumes seq through seq+9, so callers must leave ten numbers.
        /// </summary>
        private void AddPhoneInput(RenderTreeBuilder builder, int seq, string label, string infoTooltip, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenElement(seq, "div");
            builder.AddAttribute(seq + 1, "class", "col-md-4");
            builder.OpenComponent<QUAVINEXPhoneInput>(seq + 2);
            builder.AddComponentParameter(seq + 3, "Label", label);
            builder.AddComponentParameter(seq + 4, "InfoTooltip", infoTooltip);
            builder.AddComponentParameter(seq + 5, "Placeholder", placeholder);
            builder.AddComponentParameter(seq + 6, "MaxLength", 15);
            builder.AddComponentParameter(seq + 7, "Value", value);
            builder.AddComponentParameter(seq + 8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(seq + 9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Success requires both HTTP 200 and a DURUM field equal to the message of
        /// NUMARATOR.BasariliOrNot. A 200 reply carrying any other DURUM counts as failure.
        /// </summary>
        private bool ApiBasarili<T>(RequestResultModel<T> result)
        {
            if (result.Status != HttpStatusCode.OK)
                return false;

            return result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BasariliOrNot);
        }

        /// <summary>
        /// Prefers the server's MESAJ text. Otherwise it returns the fallback, with the numeric
        /// status appended when it is positive. Example: status 500 with no MESAJ and fallback
        /// "Muhatap silinemedi." gives "Muhatap silinemedi. [HTTP 500]".
        /// </summary>
        private string ApiHataMesaji<T>(RequestResultModel<T> result, string fallback)
        {
            if (!string.IsNullOrWhiteSpace(result.Response?.MESAJ))
                return result.Response.MESAJ;

            // A status that casts to 0 or below yields the bare fallback with no HTTP suffix.
            if ((int)result.Status <= 0)
                return fallback;

            return $"{fallback} [HTTP {(int)result.Status}]";
        }
        /// <summary>
        /// Columns and footer are built before the data load, so the grid already has its column
        /// list when the rows arrive.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Title = "Muhatap Tanımları";
            InitializeColumnConfigs();
            SetFooterButtons();
            await LoadGridDataAsync();
        }

        /// <summary>
        /// Kolon konfigürasyonlarını başlatır
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            // Only the command column takes the literal 0. The order++ calls yield 0 first as
            // well, so Id also gets 0, then Kod 1, Adı 2 and so on up to E-Posta at 7.
            var builder = new GridColumnsBuilder();
            int order = 0;
            builder.AddOpenDocumentCommandColumn(0);
            // The Id column stays hidden but keeps the id value in the row data that the edit and
            // delete paths read.
            builder.AddReadOnlyColumn("Id", nameof(CrmMuhatapModel.id), order++).MinWidth(130).Width("auto").Hidden().Format("D");
            builder.AddReadOnlyColumn("Kod", nameof(CrmMuhatapModel.kod), order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Adı", nameof(CrmMuhatapModel.adi), order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Soyadı", nameof(CrmMuhatapModel.soyadi), order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Görevi", nameof(CrmMuhatapModel.gorevi), order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("Telefon", nameof(CrmMuhatapModel.tel), order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("GSM", nameof(CrmMuhatapModel.gsm), order++).MinWidth(180).Width("auto");
            builder.AddReadOnlyColumn("E-Posta", nameof(CrmMuhatapModel.eposta), order++).MinWidth(180).Width("auto");

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Footer buton konfigürasyonlarını başlatır
        /// </summary>
        protected virtual void SetFooterButtons()
        {
            // Five buttons in one div. The div uses 0 and its class uses 1, and each button
            // consumes five numbers, seq to seq+4. That is why seq advances by 5, giving starts of
            // 2, 7, 12, 17 and 22.
            _footerFragment = (context) => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                int seq = 2;

                builder.OpenComponent<QuavinexTooltipButton>(seq);
                builder.AddComponentParameter(seq + 1, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["ekle"]);
                builder.AddComponentParameter(seq + 2, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(seq + 3, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-plus fs-4");
                // Add opens the popup with an empty model.
                builder.AddComponentParameter(seq + 4, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickedAddButton));
                builder.CloseComponent();
                seq += 5;

                builder.OpenComponent<QuavinexTooltipButton>(seq);
                builder.AddComponentParameter(seq + 1, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["duzenle"]);
                builder.AddComponentParameter(seq + 2, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(seq + 3, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-edit fs-4");
                builder.AddComponentParameter(seq + 4, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickedEditButton));
                builder.CloseComponent();
                seq += 5;

                builder.OpenComponent<QuavinexTooltipButton>(seq);
                builder.AddComponentParameter(seq + 1, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["sil"]);
                builder.AddComponentParameter(seq + 2, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-danger hover-elevate-up me-2");
                builder.AddComponentParameter(seq + 3, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(seq + 4, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButtonAsync));
                builder.CloseComponent();
                seq += 5;

                builder.OpenComponent<QuavinexTooltipButton>(seq);
                builder.AddComponentParameter(seq + 1, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["yenile"]);
                builder.AddComponentParameter(seq + 2, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(seq + 3, nameof(QuavinexTooltipButton.IconCssClass), "bi bi-repeat fs-4");
                // Refresh is bound directly to LoadGridDataAsync, so the panel and state handling
                // are the same as on the first load.
                builder.AddComponentParameter(seq + 4, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridDataAsync));
                builder.CloseComponent();
                seq += 5;
                builder.OpenComponent<QuavinexTooltipButton>(seq);
                builder.AddComponentParameter(seq + 1, nameof(QuavinexTooltipButton.TooltipText), (string)Localizer["kapat"]);
                builder.AddComponentParameter(seq + 2, nameof(QuavinexTooltipButton.CssClass), "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up me-2");
                builder.AddComponentParameter(seq + 3, nameof(QuavinexTooltipButton.IconCssClass), "fas fa-times fs-4");
                builder.AddComponentParameter(seq + 4, nameof(QuavinexTooltipButton.Click), EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Close asks the current tab layout to close this page. When there is no
                    // layout, nothing happens.
                    TabPageLayout tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout is not null)
                        await tabLayout.ClosePage(this, true);
                }));
                builder.CloseComponent();

                builder.CloseElement();
            };

            // Re-renders after assigning the fragment so the host can pick up the new footer.
            StateHasChanged();
        }

        /// <summary>
        /// Grid verilerini yükler
        /// </summary>
        protected async Task LoadGridDataAsync()
        {
            // Shows the loading panel for the duration of the call. The finally block hides it and
            // re-renders on both the success and the failure path.
            LoadingPanelVisible = true;
            try
            {
                var response = Api.Send<List<CrmMuhatapModel>>(EndPoints.CrmMuhatapGetList);
                // On failure the toast is shown and DataSource keeps its previous rows.
                if (!ApiBasarili(response))
                {
                    Toast?.ShowError(ApiHataMesaji(response, "Muhatap listesi yüklenemedi."));
                    return;
                }

                // A null ICERIK becomes an empty list. Rows are sorted by ascending id, and the
                // new list replaces DataSource, so the grid receives a new reference.
                DataSource = (response.Response?.ICERIK ?? new List<CrmMuhatapModel>()).OrderBy(x => x.id).ToList();
            }
            finally
            {
                LoadingPanelVisible = false;
                StateHasChanged();
            }

        }


        /// <summary>
        /// Veriyi tekrar alır
        /// </summary>
        private void TriggerReload()
        {
            // The context menu item takes a parameterless callback, so the reload is started here
            // without being awaited.
            LoadGridDataAsync();
        }



        /// <summary>
        /// Datagridde Çift tıklama eventi
        /// </summary>
        protected async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            // The double-clicked row is resolved by its visible index. Clicks that do not resolve
            // to a contact record are ignored.
            var selectedData = grid?.GetDataItem(e.VisibleIndex) as CrmMuhatapModel;
            if (selectedData is not null)
            {
                await EditAsync(selectedData.id);
            }
        }
        /// <summary>
        /// Fetches the record fresh from the server by id instead of reusing the grid row. On
        /// failure, or when the content is null, it shows a toast and leaves the popup closed with
        /// ModelObject unchanged.
        /// </summary>
        private async Task EditAsync(int id)
        {
            var response = Api.Send<CrmMuhatapModel>(EndPoints.CrmMuhatapGet, new { id });
            if (!ApiBasarili(response) || response.Response?.ICERIK is null)
            {
                Toast?.ShowError(ApiHataMesaji(response, "Muhatap bilgisi alınamadı."));
                return;
            }

            ModelObject = response.Response.ICERIK;
            // SecilenCari is rebuilt with only the id, or left empty when the record has no
            // cari_id.
            SecilenCari = !ModelObject.cari_id.HasValue
                ? new CariModel()
                : new CariModel { id = ModelObject.cari_id };
            IsPopupVisible = true;
            // The call is marshalled through InvokeAsync so the popup opens after the awaited
            // fetch.
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Synchronous wrapper that discards the EditAsync task. The context menu item and the
        /// footer edit button use it.
        /// </summary>
        private void Edit(CrmMuhatapModel m) => _ = EditAsync(m.id);
        /// <summary>
        /// A fresh model has id 0, so Submit will insert and the popup button shows the add text.
        /// </summary>
        private void ClickedAddButton()
        {
            ModelObject = new CrmMuhatapModel();
            SecilenCari = new CariModel();
            IsPopupVisible = true;
        }


        /// <summary>
        /// A null model becomes an empty CariModel, and cari_id is then set to that empty model's
        /// id.
        /// </summary>
        private void OnCariSelecting(SelectBoxSelectingEventArgs<CariModel> cari)
        {
            SecilenCari = cari.Model ?? new CariModel();
            ModelObject.cari_id = SecilenCari.id;
        }

        /// <summary>
        /// Same rule as OnCariSelecting, applied when the selected item changes.
        /// </summary>
        private void OnCariChanged(CariModel cari)
        {
            SecilenCari = cari ?? new CariModel();
            ModelObject.cari_id = SecilenCari.id;
        }
        private void ClickedEditButton()
        {
            // Uses the grid's current selection. The grid is configured for single selection, so
            // at most one row is read.
            var selected = grid?.SelectedDataItem as CrmMuhatapModel;
            if (selected is not null)
            {
                Edit(selected);
                return;
            }

            Toast?.ShowError(Localizer["duzenlemekistediginizisatirseciniz"]);
        }

        private async Task ClickedDeleteButtonAsync()
        {
            var selected = grid?.SelectedDataItem as CrmMuhatapModel;
            if (selected is null)
            {
                Toast?.ShowError(Localizer["silmekicinsatirseciniz"]);
                return;
            }

            // Any answer other than Yes cancels without calling the API.
            var dialogResult = await MessageBox.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");
            if (dialogResult != DialogResult.Yes)
                return;

            // The id is sent as a name and string pair, whereas EditAsync passes an anonymous
            // object.
            var response = Api.Send<bool>(EndPoints.CrmMuhatapDelete, ("id", selected.id.ToString()));
            if (!ApiBasarili(response))
            {
                Toast?.ShowError(ApiHataMesaji(response, "Muhatap silinemedi."));
                return;
            }

            // The grid is reloaded only after a confirmed successful delete.
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        private async Task SubmitAsync()
        {
            // Only adi is required on the client. The other fields are sent as entered.
            if (string.IsNullOrWhiteSpace(ModelObject.adi))
            {
                Toast?.ShowError(Localizer["adialanizorunludur"]);
                return;
            }

            // An id of 0 marks a new record. The insert result is checked only for success.
            if (ModelObject.id == 0)
            {
                var response = Api.Send<int>(EndPoints.CrmMuhatapInsert, ModelObject);
                if (!ApiBasarili(response))
                {
                    Toast?.ShowError(ApiHataMesaji(response, "Muhatap eklenemedi."));
                    return;
                }
            }
            else
            {
                var response = Api.Send<bool>(EndPoints.CrmMuhatapUpdate, ModelObject);
                if (!ApiBasarili(response))
                {
                    Toast?.ShowError(ApiHataMesaji(response, "Muhatap güncellenemedi."));
                    return;
                }
            }

            // Only the success path closes the popup. On failure it stays open with the entered
            // values so the user can correct them and retry.
            IsPopupVisible = false;
            Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
            await LoadGridDataAsync();
        }

        public void Dispose()
        {
        }
    }
}
