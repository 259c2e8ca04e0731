/*
 * Lists KasaIslemListModel records in a tab page: a paged, server-filtered grid on medium and
 * larger screens, and a separate mobile component below that size. Both are always rendered, and
 * Bootstrap display classes choose which one shows. OnCreatingPage fills the filter lists and the
 * default date range, and OnInitialized builds the grid columns and the footer toolbar. The first
 * OnAfterRender creates the HTTP data source, which reads the filter panel and grid that rendering
 * has captured. Footer buttons, the row context menu, double-click and the mobile item callback
 * all lead to shared methods that open a record in the KasaIslemi editor, delete through the API,
 * call Yedekle or open the KasaMakbuzu report tab. Handlers set popup flags (showWhatsappDialog,
 * showKasaDialog) and the pending link fields, and the next render reads them.
 */
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Comps;
using Client.Pages.FinansYonetimi.Kasa.KasaIslemMobil;
using Client.Pages.FinansYonetimi.Kasa.Raporlar;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Xpo;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;
using Client.Components.FilterComponent;

using QUAVINEXModels.Enums;
using Enums = QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Utilities;
using Client.Components.Resources;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Models;

namespace Client.Pages.FinansYonetimi.Kasa
{
    /// <summary>
    /// Implements ITabLayoutPage so a tab layout can host it. The footer toolbar is not drawn in
    /// BuildRenderTree; it is handed to the layout through FooterFragment, which OnInitialized
    /// assigns.
    /// </summary>
    public class KasaIslemleri : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// All JS interop calls in this class go through this property: window.open for WhatsApp
        /// and mailto links, and navigator.clipboard.writeText.
        /// </summary>
        [Inject] private IJSRuntime JSRuntime { get; set; } = default!;

        /// <summary>
        /// IStringLocalizer returns the key itself when no resource entry exists, so a mistyped key
        /// shows up as raw key text on screen rather than throwing.
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;

        /// <summary>
        /// Checked directly only in the two gridDoubleClickedRow overloads. The footer buttons
        /// instead pass permission strings such as Finans.Kasa.KasaIslemleri.Sil to
        /// QuavinexTooltipButton.
        /// </summary>
        [Inject] PermissionManager permissionManager { get; set; } = default!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
        /// <summary>
        /// Cast through object to CustomAuthStateProvider wherever the user token or UserFrm is
        /// needed. The cast throws InvalidCastException if a different provider type is registered.
        /// </summary>
        [Inject] AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] HttpClient HttpClient { get; set; } = default!;
        /// <summary>
        /// Used to find the current tab layout, both to open the KasaMakbuzu report page and to
        /// close this page from the footer.
        /// </summary>
        [Inject] TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] EnumService EnumService { get; set; } = default!;
        [Inject] DateTimeService DateTimeService { get; set; } = default!;
        [Inject] IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = default!;

        [Inject]
        ParametreService parametreler { get; set; } = default!;


        [Inject]
        NavigationManager Navigation { get; set; } = default!;

        [Inject] ShortcutManager ShortcutManager { get; set; } = default!;

        /// <summary>
        /// Send calls in this class return a RequestResultModel directly, not a Task. Success is
        /// always judged by HTTP status OK together with DURUM matching the TAMAMLANDI message.
        /// </summary>
        [Inject] ApiService Api { get; set; } = default!;

        [Inject] LoadingManager LoadingManager { get; set; } = default!;

        [Inject]
        IKTTheme KTTheme { get; set; } = default!;   //Tema degistirme

        /// <summary>
        /// Replaced with the localized "kasaislemleri" text in OnInitialized; this literal shows
        /// only until then.
        /// </summary>
        public string Title { get; set; } = "Kasa İşlemleri";
        public string Id { get; set; } = "finansyonetimi_kasa_kasaislemlerilist";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Standart;
        /// <summary>
        /// This same List instance is passed to the KasaIslemi component in BuildRenderTree, so
        /// callbacks that component queues land here and run in OnPopupItemSelected.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

        /// <summary>
        /// Part of the ITabLayoutPage contract; nothing in this class reads or sets it.
        /// </summary>
        public ITabLayoutPage Parent { get; set; } = default!;
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; } = default!;

        /// <summary>
        /// Backing field for FooterFragment; null until OnInitialized assigns the toolbar fragment.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment = default!;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        /// <summary>
        /// Captured during the first render and null before it, which is why OnAfterRender tests it
        /// before loading mobile data.
        /// </summary>
        private KasaIslemMobil.KasaIslemMobil kasaIslemMobil = default!;
        /// <summary>
        /// Drives the WhatsApp number popup's Visible parameter; the popup's VisibleChanged
        /// callback writes it back when the user closes the popup.
        /// </summary>
        private bool showWhatsappDialog;
        /// <summary>
        /// pendingLink and pendingCari carry the link and recipient text from
        /// ShowCariLinkMessageBox to SendWhatsapp across the number-entry popup.
        /// </summary>
        private string pendingLink = default!;
        private string pendingCari = default!;

        /// <summary>
        /// Starts true so the loading panel covers the grid until the first data request finishes
        /// and the data source callback clears it.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; } = true;

        /// <summary>
        /// Stays an empty sequence unless OnCreatingPage receives a completed response with
        /// content. It feeds both the "tur" filter and the mobile component.
        /// </summary>
        protected IEnumerable<MaxIdModel> Filter_FaturaTurId { get; set; } = new List<MaxIdModel>().AsEnumerable();

        /// <summary>
        /// Passed to the "sube" filter both as its items and as its default values, so every branch
        /// in the list starts selected.
        /// </summary>
        protected List<SubeModel> Filter_SubeList { get; set; } = new List<SubeModel>();

        protected List<KasaModel> Filter_KasaList { get; set; } = new List<KasaModel>();

        /// <summary>
        /// Filled once by InitializeColumnConfigs and passed unchanged to the grid on every render.
        /// </summary>
        protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();


        /// <summary>
        /// Two-way bound to the WhatsApp text box. Nothing clears it after sending, so the last
        /// number entered is prefilled the next time the popup opens.
        /// </summary>
        private string whatsappNumber = string.Empty;
        /// <summary>
        /// Sent as the "id" parameter when the KasaMakbuzu page is opened from either MakbuzYazdir
        /// overload.
        /// </summary>
        public string IdMakbuz { get; set; } = "rapor_kasa_makbuz";

        /// <summary>
        /// Switches the outer container classes and the grid height in GridConfig between embedded
        /// and full-page layouts.
        /// </summary>
        public bool FromPopup { get; set; }

        /// <summary>
        /// Closed, if set, before a receipt page is opened.
        /// </summary>
        protected Popup popup { get; set; } = default!;
        public void Dispose()
        {
        }

        #region UI-Only Methods

        /// <summary>
        /// Drops any queued popup callbacks without running them.
        /// </summary>
        public async Task ClearPopupSelectedFunctions()
        {
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Runs every queued callback in order, awaiting each one, then clears the list, so each
        /// registration fires for one selection only. An exception in a callback stops the loop
        /// before the Clear.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            foreach (var func in PageSelectBox_PopupSelectFunctions)
            {
                await func(data!);
            }
            PageSelectBox_PopupSelectFunctions.Clear();
        }
        #endregion

        /// <summary>
        /// The key -1 together with the label "Özel" marks a custom range built in OnCreatingPage
        /// from page parameters; otherwise the value comes from Constants.GetDefaultSelectedDate.
        /// </summary>
        public KeyValuePair<int, Tuple<string, DateTime, DateTime>> DefaultDate { get; set; }

        /// <summary>
        /// Captured from the rendered GridViewTemplate. The data source callback reads the current
        /// filter values from it on every request.
        /// </summary>
        protected GridViewTemplate gridView { get; set; } = default!;

        /// <summary>
        /// Captured from the rendered YGrid. Selection, reload, the item count and focused-row
        /// lookups all go through it, so every use is null-conditional.
        /// </summary>
        protected YGrid<KasaIslemListModel> grid { get; set; } = default!;

        protected MessageBox MessageBox { get; set; } = default!;

        protected ToastProvider Toast { get; set; } = default!;
        /// <summary>
        /// Created anew on each LoadGridData call. The grid receives the new instance on the render
        /// that follows.
        /// </summary>
        protected GridDevExtremeDataSource<KasaIslemListModel> DataSource { get; set; } = default!;

        /// <summary>
        /// The editor used for new, opened and edited records; its onClose callback reloads the
        /// grid.
        /// </summary>
        protected KasaIslemi KasaIslemiComponent { get; set; } = default!;

        /// <summary>
        /// Its Show returns the companies the user picks for Yedekle, or null when nothing is
        /// returned.
        /// </summary>
        private SelectCompanyList SelectCompanyList { get; set; } = default!;

        private decimal GirisToplam { get; set; }
        private decimal CikisToplam { get; set; }

        /// <summary>
        /// Builds a new GridConfig on every access, so each render passes a fresh object. Example:
        /// FromPopup false gives the height "calc(100vh - 100px)", while true subtracts from 80vh
        /// so the grid fits inside a popup.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig
        {
            Id = "grid-kasaislemi-ara",
            Height = FromPopup ? $"calc(80vh - 110px);" : "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowCommandColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple
        };

        /// <summary>
        /// Builds by hand what a Razor template would produce. Blazor diffs by these literal
        /// sequence numbers, so each must stay unique within its builder and unchanged between
        /// renders. Renumbering or reusing one can make the diff mismatch elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FromPopup ? "d-flex flex-column h-100 w-100 position-relative" : "d-flex flex-column mx-2");

            // Mobile view: shown below the md breakpoint by d-block d-md-none. It is still
            // instantiated on desktop, only hidden by CSS.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-block d-md-none");
            builder.OpenComponent<KasaIslemMobil.KasaIslemMobil>(4);
            // The mobile component reports an action string together with the row; HandleItemClick
            // dispatches on that string.
            builder.AddComponentParameter(5, "OnItemClick", EventCallback.Factory.Create<(string, KasaIslemListModel)>(this, HandleItemClick));
            builder.AddComponentParameter(6, "Filter_FaturaTurId", Filter_FaturaTurId);
            builder.AddComponentParameter(7, "Filter_SubeList", Filter_SubeList);
            builder.AddComponentParameter(8, "Filter_KasaList", Filter_KasaList);
            builder.AddComponentReferenceCapture(9, value => kasaIslemMobil = (KasaIslemMobil.KasaIslemMobil)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Desktop view: hidden below md and shown from md up.
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-none d-md-block");
            builder.OpenComponent<LoadingPanelComponent>(12);
            builder.AddComponentParameter(13, "Text", Localizer["yukleniyor"].Value);
            builder.AddComponentParameter(14, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(15, "ZIndex", (int?)10);
            // Visible and VisibleChanged form a two-way binding with LoadingPanelVisible, which
            // the data source callback also sets.
            builder.AddComponentParameter(16, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(17, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<GridViewTemplate>(19);
                // On the first render grid is still null, so null is passed here. The
                // StateHasChanged in OnAfterRender re-renders and hands over the captured GridRef.
                panel.AddComponentParameter(20, "grid", grid?.GridRef);
                // The Name values "tarih", "tur", "sube" and "kasa" identify the filters inside
                // the GridViewTemplate that the data source later queries with GetFilters.
                panel.AddAttribute(21, "Filters", (RenderFragment)(filters =>
                {
                    filters.OpenComponent<DateFilterComponent>(22);
                    // Seeds the date filter with the range chosen in OnCreatingPage, including the
                    // custom -1 range taken from page parameters.
                    filters.AddComponentParameter(23, "DefaultDate", DefaultDate);
                    filters.AddComponentParameter(24, "Caption", Localizer["tarih"].Value);
                    filters.AddComponentParameter(25, "Name", "tarih");
                    filters.CloseComponent();

                    filters.OpenComponent<CustomFilterComponent<MaxIdModel>>(26);
                    filters.AddComponentParameter(27, "Caption", Localizer["islemturu"].Value);
                    filters.AddComponentParameter(28, "Items", Filter_FaturaTurId.ToList());
                    filters.AddComponentParameter(29, "Name", "tur");
                    filters.AddComponentParameter(30, "TextFieldName", "Adi");
                    filters.AddComponentParameter(31, "ValueFieldName", "Id");
                    filters.CloseComponent();

                    filters.OpenComponent<CustomFilterComponent<SubeModel>>(32);
                    filters.AddComponentParameter(33, "Items", Filter_SubeList);
                    // Passing the full branch list as DefaultValues starts the filter with every
                    // branch selected.
                    filters.AddComponentParameter(34, "DefaultValues", Filter_SubeList);
                    filters.AddComponentParameter(35, "Caption", Localizer["sube"].Value);
                    filters.AddComponentParameter(36, "Name", "sube");
                    filters.AddComponentParameter(37, "TextFieldName", "adi");
                    filters.AddComponentParameter(38, "ValueFieldName", "id");
                    filters.CloseComponent();

                    filters.OpenComponent<CustomFilterComponent<KasaModel>>(39);
                    filters.AddComponentParameter(40, "Items", Filter_KasaList);
                    filters.AddComponentParameter(41, "Caption", Localizer["kasa"].Value);
                    filters.AddComponentParameter(42, "Name", "kasa");
                    filters.AddComponentParameter(43, "TextFieldName", "adi");
                    filters.AddComponentParameter(44, "ValueFieldName", "id");
                    filters.CloseComponent();
                }));
                // The grid is read-only; records are changed only through the KasaIslemi editor
                // opened on double-click or from the footer menu.
                panel.AddAttribute(45, "GridBody", (RenderFragment)(body =>
                {
                    body.OpenComponent<YGrid<KasaIslemListModel>>(46);
                    body.AddComponentParameter(47, "Config", GridConfig);
                    body.AddComponentParameter(48, "Columns", GridColumns);
                    body.AddComponentParameter(49, "IsReadOnly", true);
                    // Resolves to the GridRowClickEventArgs overload of gridDoubleClickedRow; the
                    // mobile path uses the overload that takes a model.
                    body.AddComponentParameter(50, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    body.AddComponentParameter(51, "DevExtremeDataSource", DataSource);
                    // Selects the right-clicked row first, so SelectedDataItem inside the added
                    // menu item's action refers to that row rather than an earlier selection.
                    body.AddComponentParameter(52, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, (RowContextMenuArgs e) =>
                    {
                        grid?.SelectRow(e.VisibleIndex, true);
                        Client.Utilities.GridHelper.AddCustomItem(e, Localizer["kayitsayisi"], () =>
                        {
                            if (grid?.SelectedDataItem is KasaIslemListModel selected)
                            {
                                // A row without a giris or cikis amount shows 0 in the summary
                                // popup, because GetValueOrDefault turns null into zero.
                                OpenKasaDialog(selected.giris_tutar.GetValueOrDefault(), selected.cikis_tutar.GetValueOrDefault());
                            }
                        }, "fas fa-flag", true, true, "", null);
                    }));
                    // Each render reassigns grid to the live YGrid instance, which the data source
                    // callback and the footer handlers rely on.
                    body.AddComponentReferenceCapture(53, value => grid = (YGrid<KasaIslemListModel>)value);
                    body.CloseComponent();
                }));
                panel.AddComponentReferenceCapture(54, value => gridView = (GridViewTemplate)value);
                panel.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // WhatsApp number popup, shown when the user picks WhatsApp in ShowCariLinkMessageBox.
            builder.OpenComponent<DxPopup>(55);
            builder.AddComponentParameter(56, "HeaderText", "WhatsApp Numarası Girin");
            builder.AddComponentParameter(57, "CloseOnOutsideClick", true);
            builder.AddComponentParameter(58, "ShowCloseButton", true);
            builder.AddComponentParameter(59, "Width", "300px");
            builder.AddComponentParameter(60, "Height", "120");
            // Two-way visibility: VisibleChanged writes back when the user closes the popup with
            // the close button or an outside click.
            builder.AddComponentParameter(61, "Visible", showWhatsappDialog);
            builder.AddComponentParameter(62, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => showWhatsappDialog = value));
            builder.AddAttribute(63, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(64, "div");
                content.AddAttribute(65, "class", "p-4");
                content.OpenComponent<DxTextBox>(66);
                content.AddComponentParameter(67, "Placeholder", "905xxxxxxxxx");
                content.AddComponentParameter(68, "Width", "100%");
                content.AddComponentParameter(69, "Text", whatsappNumber);
                content.AddComponentParameter(70, "TextChanged", EventCallback.Factory.Create<string>(this, value => whatsappNumber = value));
                // TextExpression tells DxTextBox which field it is bound to, alongside the Text
                // and TextChanged pair.
                content.AddComponentParameter(71, "TextExpression", (Expression<Func<string>>)(() => whatsappNumber));
                content.CloseComponent();
                content.CloseElement();

                content.OpenElement(72, "div");
                content.AddAttribute(73, "class", "popup-actions");
                content.OpenComponent<DxButton>(74);
                content.AddComponentParameter(75, "Text", "Gönder");
                // The EventCallback re-renders after SendWhatsapp finishes, so setting
                // showWhatsappDialog to false there closes the popup.
                content.AddComponentParameter(76, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SendWhatsapp));
                content.AddComponentParameter(77, "CssClass", "btn btn-primary btn-sm");
                content.CloseComponent();
                content.OpenComponent<DxButton>(78);
                content.AddComponentParameter(79, "Text", "İptal");
                content.AddComponentParameter(80, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CloseWhatsappDialog));
                content.AddComponentParameter(81, "CssClass", "btn btn-secondary btn-sm");
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();

            // Summary popup for one row's giris and cikis amounts, opened from the row context
            // menu through OpenKasaDialog.
            builder.OpenComponent<DxPopup>(82);
            builder.AddComponentParameter(83, "HeaderText", "Kasa İşlem Özeti");
            builder.AddComponentParameter(84, "Width", "500px");
            builder.AddComponentParameter(85, "Height", "180px");
            builder.AddComponentParameter(86, "CloseOnOutsideClick", true);
            builder.AddComponentParameter(87, "ShowCloseButton", true);
            builder.AddComponentParameter(88, "Visible", showKasaDialog);
            builder.AddComponentParameter(89, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => showKasaDialog = value));
            builder.AddAttribute(90, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(91, "div");
                content.AddAttribute(92, "class", "p-4");

                content.OpenElement(93, "div");
                content.AddAttribute(94, "class", "d-flex justify-content-between mb-3");
                content.OpenElement(95, "span");
                content.AddAttribute(96, "class", "fw-bold");
                content.AddContent(97, Localizer["giristoplami"].Value);
                content.AddContent(98, ":");
                content.CloseElement();
                content.OpenElement(99, "span");
                // The double is written with its default ToString formatting, not with the N2
                // format the grid columns use.
                content.AddContent(100, girisToplam);
                content.CloseElement();
                content.CloseElement();

                content.OpenElement(101, "div");
                content.AddAttribute(102, "class", "d-flex justify-content-between");
                content.OpenElement(103, "span");
                content.AddAttribute(104, "class", "fw-bold");
                content.AddContent(105, Localizer["cikistoplami"].Value);
                content.AddContent(106, ":");
                content.CloseElement();
                content.OpenElement(107, "span");
                content.AddContent(108, cikisToplam);
                content.CloseElement();
                content.CloseElement();

                content.CloseElement();

                content.OpenElement(109, "div");
                content.AddAttribute(110, "class", "popup-actions text-end pe-3 pb-2 mt-2");
                content.OpenComponent<DxButton>(111);
                content.AddComponentParameter(112, "Text", "Kapat");
                content.AddComponentParameter(113, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CloseKasaDialog));
                content.AddComponentParameter(114, "CssClass", "btn btn-secondary btn-sm");
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();

            // The .popup-actions rule pins both popups' button rows to the bottom-right corner of
            // the popup body.
            builder.AddMarkupContent(115, "<style>\r\n    .popup-actions {\r\n        position: absolute;\r\n        bottom: 10px;\r\n        right: 10px;\r\n        display: flex;\r\n        gap: 8px;\r\n    }\r\n\r\n    .btn-sm {\r\n        font-size: 12px !important;\r\n        padding: 4px 10px !important;\r\n    }\r\n</style>\r\n\r\n");

            // MessageBox and ToastProvider are rendered here and captured. Their properties stay
            // null until the first render, which is why calls on them are null-conditional.
            builder.OpenComponent<MessageBox>(116);
            builder.AddComponentReferenceCapture(117, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<ToastProvider>(118);
            builder.AddComponentReferenceCapture(119, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            // The editor gets this page as CurrentPage and shares the popup callback list. Closing
            // it reloads the grid so saved changes appear.
            builder.OpenComponent<KasaIslemi>(120);
            builder.AddComponentParameter(121, "CurrentPage", (ITabLayoutPage)this);
            builder.AddComponentParameter(122, "PageSelectBox_PopupSelectFunctions", PageSelectBox_PopupSelectFunctions);
            builder.AddComponentParameter(123, "onClose", EventCallback.Factory.Create(this, () => { grid?.Reload(); }));
            builder.AddComponentReferenceCapture(124, value => KasaIslemiComponent = (KasaIslemi)value);
            builder.CloseComponent();

            builder.OpenComponent<SelectCompanyList>(125);
            builder.AddComponentReferenceCapture(126, value => SelectCompanyList = (SelectCompanyList)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Column indices come from a counter that increments once per data column, so the order of
        /// these calls is the grid's column order. Inserting a line shifts every later index.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();
            int index = 0;

            builder.AddOpenDocumentCommandColumn(0);
            // Columns marked Hidden start out hidden; the rest start visible.
            builder.AddReadOnlyColumn(Localizer["id"], "id", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["islemturu"], "islem_turu", index++).Width("auto").MinWidth(100);
            // The default sort is descending by date; kayit_tarihi and kayit_saati also get
            // descending sort settings with their own SortIndex values.
            builder.AddReadOnlyColumn(Localizer["tarih"], "tarih", index++).Width("auto").MinWidth(100).SortOrder(GridColumnSortOrder.Descending).SortIndex(0);
            builder.AddReadOnlyColumn(Localizer["islemnosu"], "islem_no", index++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["belgenosu"], "belge_no", index++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["kasakodu"], "kasa_kodu", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["kasaadi"], "kasa_adi", index++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["hesapkodu"], "kod", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["hesapadi"], "adi", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["aciklama"], "aciklama", index++).Width("auto").MinWidth(100);
            // Amounts are right-aligned with the N2 format: two decimals with group separators
            // from the current culture, so 1234.5 shows as 1,234.50 in an en-US culture.
            builder.AddReadOnlyColumn(Localizer["giristutari"], "giris_tutar", index++).Width("auto").MinWidth(100).AlignRight().Format("N2");
            builder.AddReadOnlyColumn(Localizer["cikistutar"], "cikis_tutar", index++).Width("auto").MinWidth(100).AlignRight().Format("N2");
            builder.AddReadOnlyColumn(Localizer["kasaid"], "kasa_id", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["turid"], "mf_tur", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["kayittarihi"], "kayit_tarihi", index++).Width("auto").MinWidth(100).SortOrder(GridColumnSortOrder.Descending).SortIndex(0);
            // The HH:mm:ss format applies to the time-of-day field, which also takes part in the
            // descending sort through SortIndex 1.
            builder.AddReadOnlyColumn(Localizer["kayitsaati"], "kayit_saati", index++).Width("auto").MinWidth(100).Hidden().Format("HH:mm:ss").SortOrder(GridColumnSortOrder.Descending).SortIndex(1);
            builder.AddReadOnlyColumn(Localizer["referansid"], "ref_id", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["yeri"], "yer", index++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["yertur"], "yer_tur", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["yerid"], "yer_id", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["hareketozelkod 1"], "deger1", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["hareketozelkod 2"], "deger2", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["hareketozelkod 3"], "deger3", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["hareketozelkod 4"], "deger4", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["hareketozelkod 5"], "deger5", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["subeadi"], "sube_adi", index++).Width("auto").MinWidth(100);
            builder.AddReadOnlyColumn(Localizer["projeadi"], "proje_kod", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["projekodu"], "proje_adi", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["masrafyeriid"], "mf_id", index++).Width("auto").MinWidth(100).Hidden();
            builder.AddReadOnlyColumn(Localizer["masrafturu"], "mf_tur", index++).Width("auto").MinWidth(100).Hidden();

            GridColumns = builder.Build();
        }

        /// <summary>
        /// Columns and the title are set up before the first render, so the grid and the tab header
        /// have their values when the page first renders.
        /// </summary>
        protected override void OnInitialized()
        {
            InitializeColumnConfigs();
            Title = Localizer["kasaislemleri"];

            // The fragment is stored instead of rendered; the tab layout invokes it with its
            // footer context. The DxContextMenu is emitted first so its reference is captured
            // before the add buttons can call ShowAsync on it.
            _footerFragment = context => footer =>
            {
                footer.OpenComponent<DxContextMenu>(0);
                footer.AddComponentParameter(1, "CssClass", "fs-4 mb-6");
                footer.AddComponentParameter(2, "PositionTarget", "#section-Overview .target-container");
                footer.AddAttribute(3, "Items", (RenderFragment)(items =>
                {
                    items.OpenComponent<DxContextMenuItem>(4);
                    items.AddComponentParameter(5, "Text", Localizer["kasatahsilatfisi"].Value);
                    // Each menu item opens a new record in the editor with its own type code (29,
                    // 30, 72) and no id. The task is discarded, so the click returns at once and
                    // an exception from Init is not awaited here.
                    items.AddComponentParameter(6, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => { _ = KasaIslemiComponent?.Init(29, null, null); }));
                    items.AddComponentParameter(7, "IconCssClass", "menu-icon-sort-by menu-icon");
                    items.CloseComponent();

                    items.OpenComponent<DxContextMenuItem>(8);
                    items.AddComponentParameter(9, "Text", Localizer["kasatediyefisi"].Value);
                    items.AddComponentParameter(10, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => { _ = KasaIslemiComponent?.Init(30, null, null); }));
                    items.AddComponentParameter(11, "IconCssClass", "menu-icon-sort-by menu-icon");
                    items.CloseComponent();

                    items.OpenComponent<DxContextMenuItem>(12);
                    items.AddComponentParameter(13, "Text", Localizer["kasavirmanfisi"].Value);
                    items.AddComponentParameter(14, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, () => { _ = KasaIslemiComponent?.Init(72, null, null); }));
                    items.AddComponentParameter(15, "IconCssClass", "menu-icon-sort-by menu-icon");
                    items.CloseComponent();
                }));
                // Both add buttons below call ShowAsync on this captured menu, which is null until
                // the footer has rendered once.
                footer.AddComponentReferenceCapture(16, value => FooterAddContextMenu_FaturaOlustur = (DxContextMenu)value);
                footer.CloseComponent();

                footer.OpenElement(17, "div");
                footer.AddAttribute(18, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                footer.OpenElement(19, "div");
                footer.AddAttribute(20, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-60px hover-elevate-up");
                footer.OpenComponent<QuavinexTooltipButton>(21);
                footer.AddComponentParameter(22, "TooltipText", Localizer["yenifisekle"].Value);
                footer.AddComponentParameter(23, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                footer.AddComponentParameter(24, "IconCssClass", "fas fa-plus fs-4");
                // ShowAsync receives the mouse event, which gives the menu the click position. The
                // plus button and the chevron button open the same menu.
                footer.AddComponentParameter(25, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async e => await FooterAddContextMenu_FaturaOlustur.ShowAsync(e)));
                // QuavinexTooltipButton takes the permission string; add and delete are the only
                // footer actions given one.
                footer.AddComponentParameter(26, "Permission", "Finans.Kasa.KasaIslemleri.Ekle");
                footer.CloseComponent();
                footer.OpenComponent<QuavinexTooltipButton>(27);
                footer.AddComponentParameter(28, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                footer.AddComponentParameter(29, "IconCssClass", "fas fa-angle-down fs-4");
                footer.AddComponentParameter(30, "Permission", "Finans.Kasa.KasaIslemleri.Ekle");
                footer.AddComponentParameter(31, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async e => await FooterAddContextMenu_FaturaOlustur.ShowAsync(e)));
                footer.CloseComponent();
                footer.CloseElement();

                footer.OpenComponent<QuavinexTooltipButton>(32);
                footer.AddComponentParameter(33, "TooltipText", Localizer["yenile"].Value);
                footer.AddComponentParameter(34, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(35, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh rebuilds the data source rather than reloading the grid. The re-render
                // after the click hands the new DataSource to YGrid.
                footer.AddComponentParameter(36, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(37);
                footer.AddComponentParameter(38, "TooltipText", Localizer["yedekle"].Value);
                footer.AddComponentParameter(39, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(40, "IconCssClass", "fas fa-copy fs-4");
                // Acts on the single SelectedDataItem; with nothing selected Yedekle returns
                // without a message.
                footer.AddComponentParameter(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Yedekle));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(42);
                footer.AddComponentParameter(43, "TooltipText", Localizer["yazdir"].Value);
                footer.AddComponentParameter(44, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(45, "IconCssClass", "fas fa-print fs-4");
                footer.AddComponentParameter(46, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Only the single SelectedDataItem is printed; with no selection the click
                    // does nothing.
                    if (grid?.SelectedDataItem is KasaIslemListModel selected)
                    {
                        // The footer prints with the row's id and tur, as the mobile path does
                        // through the other overload.
                        await MakbuzYazdir(selected.id, selected.tur);
                    }
                }));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(47);
                footer.AddComponentParameter(48, "TooltipText", Localizer["sil"].Value);
                footer.AddComponentParameter(49, "CssClass", "d-none d-md-inline-flex w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(50, "IconCssClass", "fas fa-trash-alt fs-4");
                footer.AddComponentParameter(51, "Permission", "Finans.Kasa.KasaIslemleri.Sil");
                // The parameterless overload handles multiple selected rows, falling back to the
                // focused row when none are selected.
                footer.AddComponentParameter(52, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedItems));
                footer.CloseComponent();

                footer.OpenComponent<QuavinexTooltipButton>(53);
                footer.AddComponentParameter(54, "TooltipText", Localizer["kapat"].Value);
                footer.AddComponentParameter(55, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                footer.AddComponentParameter(56, "IconCssClass", "fas fa-times fs-4");
                footer.AddComponentParameter(57, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // Closes this page in whichever tab layout the manager returns; the second
                    // argument is passed as true.
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        await tabLayout.ClosePage(this, true);
                    }
                }));
                footer.CloseComponent();

                footer.CloseElement();
            };

            base.OnInitialized();
        }

        /// <summary>
        /// Runs while the tab layout creates the page and fills the filter sources and default
        /// dates before the first render uses them. The API calls here are synchronous.
        /// </summary>
        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            Filter_SubeList = ApiManager.GetSubeList(Api);
            Filter_KasaList = ApiManager.GetKasaList(Api);


            // Requests the MaxIdModel list for the literal type "KHFIS". Any failure,
            // non-completed DURUM or null ICERIK leaves the filter empty without a message.
            var response = Api.Send<List<MaxIdModel>>(EndPoints.GetMaxIdListByTur, new turParametre<string>("KHFIS"));
            if (response.Status == HttpStatusCode.OK)
            {
                if (response.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAMLANDI)
                    && response.Response.ICERIK != null)
                {
                    Filter_FaturaTurId = response.Response.ICERIK;
                }
            }



            // Starts from the shared default range; page parameters below may replace it.
            DefaultDate = Constants.GetDefaultSelectedDate();

            // A custom range applies only when both baslangic_tarih and bitis_tarih are present
            // and both are DateTime values. If either is missing or has another type, the default
            // range stays.
            if (e.Parameters.Any(l => l.Key == "baslangic_tarih"))
            {
                if (e.Parameters.Any(l => l.Key == "bitis_tarih") &&
      e.Parameters["baslangic_tarih"] is DateTime &&
      e.Parameters["bitis_tarih"] is DateTime)
                {
                    var baslangic = e.Parameters["baslangic_tarih"] as DateTime?;
                    var bitis = e.Parameters["bitis_tarih"] as DateTime?;
                    if (baslangic.HasValue && bitis.HasValue)
                    {



                        // Times are dropped by rebuilding each value from year, month and day, so
                        // a start of 14:30 on some day becomes midnight of that day. The range is
                        // stored under key -1 with the label "Özel".
                        DefaultDate = new KeyValuePair<int, Tuple<string, DateTime, DateTime>>(-1, Tuple.Create("Özel",
                            new DateTime(baslangic.Value.Year, baslangic.Value.Month, baslangic.Value.Day),
                            new DateTime(bitis.Value.Year, bitis.Value.Month, bitis.Value.Day)));
                    }
                }
            }

            // The method has no real await; this keeps the async Task signature required by the
            // page contract.
            await Task.CompletedTask;
        }

        /// <summary>
        /// Loading waits for the first render because the data source reads gridView and grid,
        /// which exist only after rendering has captured their references. The source reaches the
        /// grid through the render asked for here.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            // LoadGridData must wait for the first render; the StateHasChanged after it pushes the
            // new DataSource and the captured GridRef into the grid.
            if (firstRender)
            {
                LoadGridData();
                StateHasChanged();
                // kasaIslemMobil is captured during the first render, so it is set here unless
                // that capture failed.
                if (firstRender && kasaIslemMobil is not null)
                {
                    kasaIslemMobil?.LoadMobileData();
                }
            }
            base.OnAfterRender(firstRender);

        }

        protected virtual void LoadGridData()
        {
            // The pager list endpoint is resolved against the application's base address, and the
            // DevExtreme source sends its paged queries to that URI.
            Uri uri = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/kasa/kasaislem/pagerlist");
            // The callback runs for each data request the grid makes. It shows the loading panel,
            // performs the request with the user's token and the current filters, and returns the
            // rows.
            DataSource = new GridDevExtremeDataSource<KasaIslemListModel>(async (url, cancellationToken) =>
            {
                LoadingPanelVisible = true;
                // InvokeAsync marshals the re-render onto the renderer's context, since the
                // callback may run from an async continuation outside a UI event.
                await InvokeAsync(StateHasChanged);

                // The token is read again on every request, so the latest value from the provider
                // is always used.
                string sanaUzakToken = ((CustomAuthStateProvider)(object)authProvider).UserToken;
                var httpClient = Api.GetHttpClient(sanaUzakToken);

                // Filters are read at request time, so changing a filter affects the next request
                // without rebuilding the source.
                var filters = gridView?.GetFilters(false);
                var res = await Client.Utilities.GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, filters, grid?.GridRef);

                // The helper returns -1 as the count when it has none to report; the grid's
                // ItemCount is then left unchanged.
                if (res.Item2 != -1 && grid != null && grid.GridRef != null)
                {
                    grid.GridRef.ItemCount = res.Item2;
                }

                // The panel is hidden only when CheckRequestLoadingState reports so for this URL;
                // otherwise it stays visible until a later request clears it.
                if (Client.Utilities.GridHelper.CheckRequestLoadingState(url))
                {
                    LoadingPanelVisible = false;
                }
                await InvokeAsync(StateHasChanged);
                return res.Item1;
            }, uri);

            // Request failures go to GridHelper.GridException along with the NavigationManager
            // instead of surfacing as an unhandled exception in the grid.
            DataSource.ExceptionHandler = e => { GridHelper.GridException(Navigation, e); };
        }


        /// <summary>
        /// Opens the double-clicked row in the editor. Users without the Duzenle permission get no
        /// response at all, with no message.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            if (!permissionManager.HasPermission("Finans.Kasa.KasaIslemleri.Duzenle"))
                return;

            // Reads the row by visible index, which works even when the row is not selected.
            KasaIslemListModel? kasaIslem = (KasaIslemListModel?)grid?.GetDataItem(e.VisibleIndex);
            if (kasaIslem == null)
                return;

            // A row can be opened only when yer is exactly "KASA" or starts with "TPK-". Example:
            // "TPK-15" opens, "FAT-3" and a null yer show the error toast, and so does "TPK"
            // because it is shorter than four characters.
            if (kasaIslem.yer != "KASA")
            {
                if (kasaIslem.yer == null || kasaIslem.yer.Length < 4 || kasaIslem.yer.Substring(0, 4) != "TPK-")
                {
                    Toast?.ShowError(Localizer["islemkasaislemlerindenyapilmamistir"]);
                    return;
                }
            }

            // The editor is opened on the row's type and id. KasaIslemiComponent is captured at
            // render and is not null-checked here.
            await KasaIslemiComponent.Init(kasaIslem.tur,kasaIslem.id, null);
        }

        /// <summary>
        /// Mobile counterpart of the grid double-click. It applies the same permission and yer
        /// rules to a model passed in by HandleItemClick.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(KasaIslemListModel kasaIslem)
        {
            if (!permissionManager.HasPermission("Finans.Kasa.KasaIslemleri.Duzenle"))
                return;

            if (kasaIslem == null)
                return;

            if (kasaIslem.yer != "KASA")
            {
                if (kasaIslem.yer == null || kasaIslem.yer.Length < 4 || kasaIslem.yer.Substring(0, 4) != "TPK-")
                {
                    Toast?.ShowError(Localizer["islemkasaislemlerindenyapilmamistir"]);
                    return;
                }
            }

            await KasaIslemiComponent.Init(kasaIslem.tur, kasaIslem.id, null);
        }


        /// <summary>
        /// Maps the mobile component's action strings to the same handlers the desktop uses; the
        /// single-record overloads are chosen, so the grid's selection plays no part.
        /// </summary>
        private async Task HandleItemClick((string clickType, KasaIslemListModel kasaIslem) e)
        {
            switch (e.clickType)
            {
                case "delete":
                    await DeleteSelectedItems(e.kasaIslem);
                    break;
                case "print":
                    await MakbuzYazdir(e.kasaIslem);
                    break;
                case "backup":
                    await Yedekle(e.kasaIslem);
                    break;
                case "open":
                      await gridDoubleClickedRow(e.kasaIslem);
                    break;
                default:
                    // An unknown action string shows an error toast that includes the received
                    // text.
                    Toast?.ShowError($"Bilinmeyen işlem: {e.clickType}");
                    break;
            }
        }


        /// <summary>
        /// Deletes the selected rows one API call at a time after confirmation. Users whose
        /// UserFrm.Silme is not 1 get an error toast, and the grid is not reloaded in that case.
        /// </summary>
        protected virtual async Task DeleteSelectedItems()
        {
            // The question text and title are passed as literals; only a Yes answer proceeds, and
            // every other result exits silently.
            var result = await MessageBox?.ShowQuestion("silmekistediginizdeneminmisiniz", "Soru");
            switch (result)
            {
                case DialogResult.Yes:

                    // Permission comes from the user's UserFrm on the auth provider, not from
                    // PermissionManager as in the edit paths.
                    var userFrm = ((CustomAuthStateProvider)(object)authProvider).UserFrm;
                    if (userFrm.Silme == 1)
                    {
                        // The selected items become a list of nullable models; a null grid or null
                        // selection yields an empty list instead of throwing.
                        var _items = grid?.SelectedDataItems?.ToList()?.Cast<KasaIslemListModel?>()?.ToList() ?? new List<KasaIslemListModel?>();

                        if (_items.Count == 0)
                        {
                            // With no checkbox selection the focused row is used instead, so
                            // deleting a single row needs no explicit selection.
                            var item3 = (KasaIslemListModel?)grid?.GetFocusedDataItem();

                            _items = item3 != null ? new List<KasaIslemListModel?>() { item3 } : new List<KasaIslemListModel?>();
                        }

                        if (_items.Count == 0)
                        {
                            Toast?.ShowError("silmekistenilenkayitsecilmemis");
                            return;
                        }

                        var notDeleted = new List<string>();


                        // Counts successful deletes; refused and failed items go into notDeleted
                        // with their belge_no.
                        int sayac = 0;
                        foreach (KasaIslemListModel? item in _items)
                        {
                            // Only a yer longer than four characters that is neither "KASA" nor
                            // starts with "TPK-" is refused here. A null yer, or one of four
                            // characters or fewer, goes on to the delete call.
                            if (item.yer != "KASA" && item.yer != null && item.yer.Length > 4 && item.yer.Substring(0, 4) != "TPK-")
                            {
                                notDeleted.Add($"{item.belge_no} {Localizer["silinemedi"]}. {Localizer["islemkasamodulundenyapilmamis"]}.<br>");
                            }
                            else
                            {
                                // Each item is deleted in its own synchronous request, so a
                                // failure on one does not stop the rest.
                                RequestResultModel<bool> response = Api.Send<bool>(EndPoints.KasaIslemDelete, new (string, string)[]
                {
                        new("id", item.id.ToString()),
                        new("tur", item.tur.ToString()),
                });

                                // A response counts as deleted only with HTTP OK and a completed
                                // DURUM; otherwise the server's MESAJ, or a generic localized
                                // text, is recorded.
                                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAMLANDI))
                                {
                                    sayac++;
                                }
                                else
                                {
                                    notDeleted.Add($"{item.belge_no} {Localizer["silinemedi"]}. {response.Response?.MESAJ ?? Localizer["silinirkenhataolustu"] }.<br>");
                                }
                            }

                        }

                        // Example: with 3 items and 1 refused, sayac is 2. The success toast then
                        // reads "2 …" followed by the refused belge_no line, because each
                        // notDeleted entry ends in a <br>.
                        if (sayac == _items.Count)
                        {
                            Toast?.ShowSuccess($"{sayac} {Localizer["adetislemsilindi"]}.");
                        }
                        else
                        {
                            Toast?.ShowSuccess($"{sayac} {Localizer["adetislemsilindi"]}.<br>{String.Join(" ", notDeleted)}");
                        }
                    }
                    else
                    {
                        Toast?.ShowError("kayitsilmekicinhakkinizyok");
                        return;
                    }



                    // The reload runs after any delete attempt, even when every item failed, so
                    // the grid always shows what the server now holds.
                    grid?.Reload();

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deletes one record passed in by the mobile component, with the same confirmation and
        /// UserFrm.Silme check as the grid overload.
        /// </summary>
        protected virtual async Task DeleteSelectedItems(KasaIslemListModel kasaIslem)
        {
            var result = await MessageBox?.ShowQuestion("silmekistediginizdeneminmisiniz", "Soru");
            if (result == DialogResult.Yes)
            {
                var userFrm = ((CustomAuthStateProvider)(object)authProvider).UserFrm;
                if (userFrm.Silme == 1)
                {
                    if (kasaIslem == null)
                    {
                        Toast?.ShowError("silmekistenilenkayitsecilmemis");
                        return;
                    }

                    // Same refusal rule as the multi-row delete, written with IsNullOrEmpty, so an
                    // empty or null yer proceeds to the delete call.
                    if (kasaIslem.yer != "KASA" && !String.IsNullOrEmpty(kasaIslem.yer) && kasaIslem.yer.Length > 4 && kasaIslem.yer.Substring(0, 4) != "TPK-")
                    {
                        Toast?.ShowError($"{kasaIslem.belge_no} {Localizer["silinemedi"]}. {Localizer["islemkasamodulundenyapilmamis"]}");
                        return;
                    }

                    RequestResultModel<bool> response = Api.Send<bool>(EndPoints.KasaIslemDelete, new (string, string)[]
                    {
            new("id", kasaIslem.id.ToString()),
            new("tur", kasaIslem.tur.ToString())
                    });


                    if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAMLANDI))
                    {
                        Toast?.ShowSuccess(Localizer["kayitbasarisilindi"]);
                    }
                    else
                    {
                        Toast?.ShowError($"{kasaIslem.belge_no} {Localizer["silinemedi"]}. {response.Response?.MESAJ ?? Localizer["silinirkenhataolustu"] }");
                    }
                }
                else
                {
                    Toast?.ShowError("kayitsilmekicinhakkinizyok");
                    return;
                }
                // Reloads after a success or an API failure; the early returns for a null record
                // or a refused yer skip the reload.
                grid?.Reload();
            }
        }

        /// <summary>
        /// Set by the reference capture in the footer fragment and used by both add buttons to show
        /// the new-record menu.
        /// </summary>
        private DxContextMenu FooterAddContextMenu_FaturaOlustur { get; set; } = default!;

        /// <summary>
        /// Requests a tracking link for the selected row and offers to copy it, mail it or send it
        /// by WhatsApp. Only rows whose yer_tur is 29 or 30, the codes the first two footer menu
        /// items use, are accepted.
        /// </summary>
        protected virtual async Task CariTakipLinki()
        {
            var selectedItem = grid?.SelectedDataItem as KasaIslemListModel;
            if (selectedItem == null)
            {
                Toast?.ShowError(Localizer["linkolusturmakicinsatirseciniz"]);
                return;
            }

            if(selectedItem.yer_tur != 29 && selectedItem.yer_tur != 30)
            {
                Toast?.ShowError(Localizer["sadecekasatahsilatfisivekasatediyefisiicintakiplinkiolusturabilirsiniz"]);
                return;
            }

            // ref_id is kept so its string form can serve as the recipient name in the mail and
            // WhatsApp texts; a null ref_id gives an empty string.
            var refId = selectedItem.ref_id;

            // A missing ref_id is sent as CariId 0. FatId and TurId come from the row's yer_id and
            // yer_tur.
            var requestModel = new CariLinkMRequestModel
            {
                CariId = selectedItem.ref_id ?? 0,
                FatId = selectedItem.yer_id,
                TurId = selectedItem.yer_tur
            };

            var response = Api.Send<CariLinkModel>(EndPoints.CariTakipLinki, requestModel);
            if (response.Status == HttpStatusCode.OK &&
                response.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAMLANDI))
            {
                // A null ICERIK or CariUrl gives a null link, and ShowCariLinkMessageBox then
                // returns without showing anything.
                var cariLink = response.Response.ICERIK?.CariUrl;
                var customerName = refId.ToString();

                await ShowCariLinkMessageBox(cariLink, customerName);
            }
            else
            {
                Toast?.ShowError($"{Localizer["takiplinkiolusturulamadi"]} {response.Response?.MESAJ}");
            }
        }

        /// <summary>
        /// Only stores state; the popup appears on the next render, which the message box handler's
        /// caller triggers.
        /// </summary>
        private void OpenWhatsappDialog(string link, string cari)
        {
            pendingLink = link;
            pendingCari = cari;
            showWhatsappDialog = true;
        }

        /// <summary>
        /// Shows the link with three actions and carries out the one chosen; an empty link means
        /// nothing is shown.
        /// </summary>
        private async Task ShowCariLinkMessageBox(string link, string toCari)
        {
            if (string.IsNullOrEmpty(link)) return;

            var result = await MessageBox?.ShowCariLink(link, "Kasa işlem Takip Linki");

            // Any other dialog result is ignored.
            switch (result)
            {
                case DialogResult.SaveAsync: // Link Kopyala
                    await CopyLinkToClipboard(link);
                    break;

                case DialogResult.SendMail: // Mail ile Gönder
                    await SendLinkByMail(link, toCari);
                    break;

                case DialogResult.SendWhatsapp: // WhatsApp ile Gönder
                    OpenWhatsappDialog(link, toCari);
                    break;
            }
        }

        /// <summary>
        /// Builds a wa.me URL with a prefilled message and opens it in a new window. An empty or
        /// wrong-length number keeps the popup open and shows a toast.
        /// </summary>
        private async Task SendWhatsapp()
        {
            if (string.IsNullOrWhiteSpace(whatsappNumber))
            {
                Toast?.ShowError("Numara giriniz");
                return;
            }

            // The number is taken in the placeholder's form with its country code (905xxxxxxxxx),
            // as wa.me needs it. The length is counted on the raw text, so spaces or a leading +
            // count toward the required 12 characters.
            if (whatsappNumber.Length != 12)
            {
                Toast?.ShowError("lutfen11hanelitelefonnumarasıgiriniz");
                return;
            }

            // %0A is the URL-encoded newline, so the message arrives as several lines. pendingCari
            // and pendingLink are inserted without further escaping.
            var message = $"Merhaba {pendingCari},%0A%0AKasa işlem takip linkiniz aşağıdadır:%0A{pendingLink}%0A%0Aİyi günler.";
            var whatsappUrl = $"https://wa.me/{whatsappNumber}?text={message}";

            // window.open is called through JS interop with "_blank", so the link opens in a new
            // tab or window and this page stays put.
            await JSRuntime.InvokeVoidAsync("open", whatsappUrl, "_blank");
            // Hides the popup only after the open call returns; if the interop call throws, the
            // popup stays visible.
            showWhatsappDialog = false;
        }

        /// <summary>
        /// Attached to the cancel button; the EventCallback re-render applies the hidden state.
        /// </summary>
        private async Task CloseWhatsappDialog()
        {
            showWhatsappDialog = false;
        }

        /// <summary>
        /// Writes the link through the browser clipboard API. If the call fails, for example when
        /// clipboard access is denied, an info toast asks the user to copy it by hand.
        /// </summary>
        private async Task CopyLinkToClipboard(string link)
        {
            try
            {
                await JSRuntime.InvokeVoidAsync("navigator.clipboard.writeText", link);
                Toast?.ShowSuccess("Link panoya kopyalandı!");
            }
            catch (Exception)
            {
                Toast?.ShowInfo("Link'i manuel olarak kopyalayabilirsiniz.");
            }
        }

        /// <summary>
        /// Opens the default mail client with a mailto URL that has an empty recipient, so the user
        /// fills in the address.
        /// </summary>
        private async Task SendLinkByMail(string link, string customerName)
        {
            try
            {
                var subject = "Kasa İşlem Takip Linki";
                var body = $"Merhaba, {customerName}" +
                          $"%0A%0AKasa işlem takibiniz için gerekli bağlantıyı aşağıda bulabilirsiniz:" +
                          $"%0A{link}" +
                          $"%0A%0Aİyi çalışmalar dileriz.";

                // The subject is escaped with EscapeDataString; the body is inserted as built,
                // with %0A already encoding its line breaks.
                var mailtoUrl = $"mailto:?subject={Uri.EscapeDataString(subject)}&body={body}";

                await JSRuntime.InvokeVoidAsync("open", mailtoUrl, "_blank");
            }
            catch (Exception ex)
            {
                Toast?.ShowError($"Mail uygulaması açılamadı: {ex.Message}");
            }
        }


        /// <summary>
        /// Values for the summary popup, set only by OpenKasaDialog from one row's amounts.
        /// </summary>
        private double girisToplam;
        private double cikisToplam;
        private bool showKasaDialog;

        /// <summary>
        /// Sets the amounts and the flag together; the summary popup picks them up on the re-render
        /// after the context menu action.
        /// </summary>
        protected void OpenKasaDialog(double giris, double cikis)
        {
            girisToplam = giris;
            cikisToplam = cikis;
            showKasaDialog = true;
        }

        private void CloseKasaDialog()
        {
            showKasaDialog = false;
        }

        /// <summary>
        /// Footer entry point: resolves the single selected row and returns silently when none is a
        /// KasaIslemListModel.
        /// </summary>
        protected virtual async Task Yedekle()
        {
            var selectedItem = grid?.SelectedDataItem;
            var kasaIslem = selectedItem as KasaIslemListModel;

            if (kasaIslem is null)
                return;

            await Yedekle(kasaIslem);
        }
        /// <summary>
        /// Asks the user for target companies and sends one YedeklemeRequestModelWithTur per
        /// company in a single request. A null result from the picker ends the method with no
        /// request.
        /// </summary>
        protected virtual async Task Yedekle(KasaIslemListModel kasaIslem)
        {
            List<YedeklemeRequestModelWithTur?> list = new List<YedeklemeRequestModelWithTur?>();

            if (kasaIslem != null)
            {
                var selectedCompanies = await SelectCompanyList?.Show();
                if (selectedCompanies == null)
                    return;

                // Null entries in the picker's result are skipped, so the request can hold fewer
                // entries than were returned.
                foreach (var company in selectedCompanies)
                {
                    if (company == null)
                        continue;

                    // Item1 of each picked pair is sent as target_database and Item2 as
                    // target_company; every entry carries the same record id and tur.
                    list.Add(new YedeklemeRequestModelWithTur
                    {
                        target_company = company.Value.Item2,
                        resource_id = kasaIslem.id,
                        resource_tur = kasaIslem.tur,
                        target_database = company.Value.Item1
                    });
                }
                // The list is sent even when empty, which happens when every picked entry was
                // null.
                var response = Api.Send<bool>(EndPoints.KasaIslemYedekle, list);

                // Success here also requires ICERIK to be true, unlike the delete paths, which
                // check only the status and DURUM.
                if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.TAMAMLANDI) && response.Response?.ICERIK == true)
                {
                    Toast?.ShowSuccess(Localizer["islembasariylatamamlandi"]);
                }
                else
                {
                    Toast?.ShowError($"{Localizer["islemtamamlanirkenhataolustu"]} {response.Response?.MESAJ}");
                }
            }
        }

        /// <summary>
        /// Opens the KasaMakbuzu report tab for one record; it does nothing when either the id or
        /// the type is null or no tab layout is available.
        /// </summary>
        protected virtual async Task MakbuzYazdir(int? fisId, int? fisTur)
        {
            if (fisId != null && fisTur != null)
            {
                // Closes popup, if set, before the report tab opens.
                popup?.Close();
                var _tabLayoutManager = TabPageManager.GetTabLayout();
                if (_tabLayoutManager != null)
                {
                    // The report page receives IdMakbuz as its id, the record's id and type as
                    // fisId and fisTur, and a rapor_id of 70.
                    var parameters = new (string, object)[]
                    {
                        ("id", (object)IdMakbuz),
                        ("fisId", (object)fisId.Value),
                        ("fisTur", (object)fisTur.Value),
                        ("rapor_id", 70)
                    };

                    await _tabLayoutManager.OpenPage<KasaMakbuzu>(parameters);
                }
            }
        }
        /// <summary>
        /// Mobile and HandleItemClick counterpart that takes the model directly and sends the same
        /// four parameters as the id-and-type overload.
        /// </summary>
        protected virtual async Task MakbuzYazdir(KasaIslemListModel kasaIslem)
        {
            if (kasaIslem != null)
            {
                popup?.Close();
                var _tabLayoutManager = TabPageManager.GetTabLayout();
                if (_tabLayoutManager != null)
                {
                    var parameters = new (string, object)[]
                    {
                        ("id", (object)IdMakbuz),
                        ("fisId", (object)kasaIslem.id),
                        ("fisTur", (object)kasaIslem.tur),
                        ("rapor_id", 70)
                    };

                    await _tabLayoutManager.OpenPage<KasaMakbuzu>(parameters);
                }
            }
        }
    }
}
