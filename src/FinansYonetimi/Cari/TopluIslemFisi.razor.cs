/*
 * Shows bulk transaction vouchers (toplu işlem fişi) for a date range as a tab page in the tab
 * layout. The render tree puts a loading panel around a grid template. Its header holds two date
 * editors and a find button, and its body is a grid whose columns come from the static GridColumns
 * table. The find button sends both dates to the CariTopluIslemFisiGet endpoint and swaps in the
 * returned list, with toasts for empty or failed results. OnInitializedAsync builds the tab footer
 * buttons, and double-clicking a row opens TopluIslemFisiKayit for that row. The grid and Toast
 * references are only captured during rendering, so the code reaches them with null-conditional
 * calls.
 */
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Client.Components.InputGroups;

namespace Client.Pages.FinansYonetimi.Cari
{
    public class TopluIslemFisi : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Only the starting value; OnInitializedAsync replaces it with the localized
        /// "topluislemfisi" text.
        /// </summary>
        public string Title { get; set; } = "Toplu İşlem Fişi";
        public string Id { get; set; } = "finansyonetimi_cari_topluislemfisilist";
        /// <summary>
        /// Paired with FooterFragment, which OnInitializedAsync fills with this page's own footer
        /// buttons.
        /// </summary>
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.CustomFooterButton;


        /// <summary>
        /// Stays null until OnInitializedAsync assigns the footer closure to it.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
        public ITabLayoutPage? Parent { get; set; }

        public Guid GUID { get; set; }
        public bool SinglePage => true;

        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; } = TabLayoutFooterButtonType.None;
        public Dictionary<string, object>? PageParameters { get; set; }

        /// <summary>
        /// OnInitializedAsync assigns the backing field without any check, so a fragment set from
        /// outside before initialization is overwritten.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        public bool FromPopup { get; set; } = false;

        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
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
        [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Set by the reference capture at the end of BuildRenderTree, so it is null until the
        /// first render completes.
        /// </summary>
        private ToastProvider Toast { get; set; }
        /// <summary>
        /// Filled by the reference capture on the GridView. On the first render it is still null
        /// when it is passed to GridViewTemplate.
        /// </summary>
        private GridView grid { get; set; }
        /// <summary>
        /// Two-way bound to the loading panel's Visible and VisibleChanged, so the panel and this
        /// flag stay in sync.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = false;

        /// <summary>
        /// Both ends default to now, so the first search covers just today. Only the date part
        /// reaches the API, because the handler formats with yyyy-MM-dd.
        /// </summary>
        DateTime baslangicTarihiTopluIslemFısı { get; set; } = DateTime.Now;
        DateTime bitisTarihiTopluIslemFısı { get; set; } = DateTime.Now;

        /// <summary>
        /// The find handler replaces this list instead of mutating it, and the grid picks up the
        /// new reference on the next render.
        /// </summary>
        protected List<CariTopluIslemFisiModel> TopluIslemFisiDataSource = new List<CariTopluIslemFisiModel>();

        /// <summary>
        /// One tuple per grid column. Caption is a localizer key, FieldName the bound model
        /// property, and a null DisplayFormat or TextAlignment means the parameter is not passed at
        /// all. For example, ("borc", "BTUT", 150, "N2", true, null) gives a column captioned
        /// Localizer["borc"], bound to BTUT, at least 150 wide and shown with two decimals.
        /// </summary>
        private static readonly (string Caption, string FieldName, int MinWidth, string? DisplayFormat, bool Visible, GridTextAlignment? TextAlignment)[] GridColumns =
        {
            ("kodu", "KOD", 120, null, true, null),
            ("aciklama", "ACK", 150, null, true, null),
            ("tarih", "TAR", 150, null, true, null),
            ("borc", "BTUT", 150, "N2", true, null),
            ("alacak", "ATUT", 150, "N2", true, null),
            ("onay", "ONAY", 150, null, true, null),
            ("sube", "SUBEADI", 150, null, true, null),
            ("subeid", "SUBEID", 150, null, true, null),
            ("yetkikodu", "YETKOD", 150, null, true, null),
            ("eklemetarihi", "CDATE", 150, null, true, null),
            ("dovizalacak", "DTUTA", 150, "N2", true, null),
            ("dovizborc", "DTUT", 150, "N2", true, null),
            ("dovizid", "DID", 150, null, false, null),
            ("dovizkuru", "DKUR", 150, null, false, GridTextAlignment.Right),
            ("ekleyenid", "CUSER", 150, null, false, null),
            ("guncellemetarihi", "MDATE", 150, null, false, null),
            ("guncelleyenid", "MUSER", 150, null, false, null),
            ("muhid", "MUHID", 150, null, false, null),
            ("muhtur", "MUHTUR", 150, null, false, null),
        };

        /// <summary>
        /// Written by hand against RenderTreeBuilder. Each sequence number has to stay fixed for
        /// its call site so the diffing can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");

            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            // Localized once per render and cast to string, because the panel parameter is typed
            // as a string.
            builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<GridViewTemplate>(11);
                // Passes the current grid reference, which is null on the first render;
                // OnAfterRenderAsync forces a second render so the captured instance reaches the
                // template.
                contentBuilder.AddComponentParameter(12, "grid", grid);
                contentBuilder.AddAttribute(13, "GridHeader", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenElement(14, "div");
                    headerBuilder.AddAttribute(15, "class", "d-flex flex-row");

                    headerBuilder.OpenElement(16, "div");
                    headerBuilder.AddAttribute(17, "class", "d-flex flex-column justify-content-center");

                    headerBuilder.OpenComponent<QuavinexDateEdit>(18);
                    headerBuilder.AddComponentParameter(19, "Label", (string)Localizer["baslangictarihi"]);
                    headerBuilder.AddComponentParameter(20, "Value", baslangicTarihiTopluIslemFısı);
                    // Only stores the date; nothing reloads until the find button is pressed.
                    headerBuilder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => baslangicTarihiTopluIslemFısı = value));
                    headerBuilder.CloseComponent();

                    headerBuilder.OpenComponent<QuavinexDateEdit>(23);
                    headerBuilder.AddComponentParameter(24, "Label", (string)Localizer["bitistarihi"]);
                    headerBuilder.AddComponentParameter(25, "Value", bitisTarihiTopluIslemFısı);
                    headerBuilder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => bitisTarihiTopluIslemFısı = value));
                    headerBuilder.CloseComponent();

                    headerBuilder.CloseElement();

                    headerBuilder.OpenElement(28, "div");
                    headerBuilder.AddAttribute(29, "class", "d-flex flex-column justify-content-center");

                    headerBuilder.OpenComponent<DxButton>(30);
                    headerBuilder.AddComponentParameter(31, "Text", (string)Localizer["bul"]);
                    headerBuilder.AddComponentParameter(32, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
                    headerBuilder.AddComponentParameter(33, "IconCssClass", "fas fa-magnifying-glass");
                    // The find button is the only place the search runs; the footer refresh button
                    // calls LoadGridData instead.
                    headerBuilder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CariTopluIslemFısıButton));
                    headerBuilder.CloseComponent();

                    headerBuilder.CloseElement();
                    headerBuilder.CloseElement();
                }));
                contentBuilder.AddAttribute(35, "GridBody", (RenderFragment)(bodyBuilder =>
                {
                    bodyBuilder.OpenElement(36, "div");
                    bodyBuilder.AddAttribute(37, "class", "col-12");

                    bodyBuilder.OpenComponent<GridView>(38);
                    bodyBuilder.AddComponentParameter(39, "Data", TopluIslemFisiDataSource);
                    bodyBuilder.AddComponentParameter(40, "style", "height: 65vh;");
                    bodyBuilder.AddComponentParameter(41, "AllowSelectRowByClick", true);
                    bodyBuilder.AddComponentParameter(42, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    bodyBuilder.AddComponentParameter(43, "FocusedRowEnabled", true);
                    bodyBuilder.AddComponentParameter(44, "ShowFilterRow", true);
                    bodyBuilder.AddComponentParameter(45, "ShowRowContextMenu", true);
                    bodyBuilder.AddComponentParameter(46, "TextWrapEnabled", false);
                    // Clears the page's selection and then selects the right-clicked row, so that
                    // row becomes the only selected row on the page when the context menu opens.
                    bodyBuilder.AddComponentParameter(47, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, context =>
                    {
                        grid?.DeselectAllOnPage();
                        grid?.SelectRow(context.VisibleIndex, true);
                    }));
                    bodyBuilder.AddAttribute(48, "Columns", (RenderFragment)(columnBuilder =>
                    {
                        // Loop iterations reuse sequence numbers 49–56, which is the expected
                        // pattern for frames emitted inside a loop.
                        foreach (var column in GridColumns)
                        {
                            columnBuilder.OpenComponent<DxGridDataColumn>(49);
                            columnBuilder.AddComponentParameter(50, "Caption", (string)Localizer[column.Caption]);
                            columnBuilder.AddComponentParameter(51, "FieldName", column.FieldName);
                            columnBuilder.AddComponentParameter(52, "MinWidth", column.MinWidth);
                            columnBuilder.AddComponentParameter(53, "Width", "auto");
                            // Optional parameters are added only when set, so columns without them
                            // keep the grid column's defaults.
                            if (column.DisplayFormat != null)
                            {
                                columnBuilder.AddComponentParameter(54, "DisplayFormat", column.DisplayFormat);
                            }
                            // Visible is passed only to hide a column; visible columns rely on the
                            // default.
                            if (!column.Visible)
                            {
                                columnBuilder.AddComponentParameter(55, "Visible", false);
                            }
                            if (column.TextAlignment.HasValue)
                            {
                                columnBuilder.AddComponentParameter(56, "TextAlignment", column.TextAlignment.Value);
                            }
                            columnBuilder.CloseComponent();
                        }
                    }));
                    // Runs after the grid component is created and stores it in the grid field
                    // used by the context menu and double-click handlers.
                    bodyBuilder.AddComponentReferenceCapture(174, value => grid = (GridView)value);
                    bodyBuilder.CloseComponent();

                    bodyBuilder.CloseElement();
                }));
                contentBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // Rendered after the loading panel's container as a sibling element, and its reference
            // is captured into Toast.
            builder.OpenComponent<ToastProvider>(176);
            builder.AddComponentReferenceCapture(177, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sets the localized title and builds the footer closure before the initial LoadGridData
        /// call, so the footer exists when the layout first asks for it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            Title = Localizer["topluislemfisi"];
            // The context argument is not used; each call of the fragment renders the same buttons
            // bound to this instance.
            _footerFragment = context => builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddComponentParameter(3, "TooltipText", (string)Localizer["ekle"]);
                builder.AddComponentParameter(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(5, "IconCssClass", "fas fa-plus fs-4");
                builder.AddComponentParameter(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // GetTabLayout can return null, and in that case the add button does nothing.
                    TabPageLayout tabPageManager = TabPageManager.GetTabLayout();
                    if (tabPageManager != null)
                    {
                        // Passes this page itself, whereas the double-click handler passes an
                        // ("id", value) tuple.
                        await tabPageManager.OpenPage<TopluIslemFisiKayit>(this);
                    }
                }));
                builder.CloseComponent();

                // The markup strings only reproduce the whitespace between buttons.
                builder.AddMarkupContent(7, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(8);
                builder.AddComponentParameter(9, "TooltipText", (string)Localizer["duzenle"]);
                builder.AddComponentParameter(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(11, "IconCssClass", "fas fa-edit fs-4");
                builder.CloseComponent();

                builder.AddMarkupContent(12, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(13);
                builder.AddComponentParameter(14, "TooltipText", (string)Localizer["kopyala"]);
                builder.AddComponentParameter(15, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(16, "IconCssClass", "fas fa-copy fs-4");
                builder.CloseComponent();

                builder.AddMarkupContent(17, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(18);
                builder.AddComponentParameter(19, "TooltipText", (string)Localizer["yenile"]);
                builder.AddComponentParameter(20, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(21, "IconCssClass", "fas fa-repeat fs-4");
                // Refresh routes through the virtual LoadGridData, so a derived page's override
                // also applies here.
                builder.AddComponentParameter(22, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.AddMarkupContent(23, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(24);
                builder.AddComponentParameter(25, "TooltipText", (string)Localizer["sil"]);
                builder.AddComponentParameter(26, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(27, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddComponentParameter(28, "Enabled", false);
                builder.CloseComponent();

                builder.AddMarkupContent(29, "\r\n                ");
                builder.OpenComponent<QuavinexTooltipButton>(30);
                builder.AddComponentParameter(31, "TooltipText", (string)Localizer["kapat"]);
                builder.AddComponentParameter(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddComponentParameter(33, "IconCssClass", "fas fa-times fs-4");
                builder.AddComponentParameter(34, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout tabPageManager = TabPageManager.GetTabLayout();
                    if (tabPageManager != null)
                    {
                        // Closes this tab through the same layout lookup, and is a no-op when no
                        // layout is found.
                        await tabPageManager.ClosePage(this, true);
                    }
                }));

                builder.CloseComponent();
                builder.CloseElement();
            };

            await LoadGridData();
        }

        /// <summary>
        /// The extra StateHasChanged after the first render triggers a second render, and by then
        /// the grid reference captured in the first render exists.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);

        }

        /// <summary>
        /// Virtual, and called both from initialization and from the footer refresh button.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            await Task.Delay(0);
        }

        /// <summary>
        /// Maps the visible index back to the data item. If the row is not a
        /// CariTopluIslemFisiModel the cast yields null and nothing opens.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0);
            var selectedItem = grid?.GetDataItem(e.VisibleIndex) as CariTopluIslemFisiModel;

            if (selectedItem != null)
            {
                TabPageLayout tabPageManager = TabPageManager.GetTabLayout();
                if (tabPageManager != null)
                {
                    // The id parameter falls back to 0 only when a_id is null, because
                    // selectedItem is already known to be non-null here.
                    await tabPageManager.OpenPage<TopluIslemFisiKayit>(new ValueTuple<string, object>("id", selectedItem?.a_id ?? 0));
                }
            }
        }
        /// <summary>
        /// Shows the panel, queries with the current date range and then handles three outcomes: a
        /// non-OK HTTP status, an OK reply whose DURUM is not the success message, and a success
        /// with data.
        /// </summary>
        protected virtual async Task CariTopluIslemFısıButton()
        {
            LoadingPanelVisible = true;
            // The query parameter names come from nameof on the two date fields, so renaming those
            // fields changes the keys the endpoint receives.
            var request = Api.Send<List<CariTopluIslemFisiModel>>(EndPoints.CariTopluIslemFisiGet,
                (nameof(baslangicTarihiTopluIslemFısı), baslangicTarihiTopluIslemFısı.ToString("yyyy-MM-dd")),
                (nameof(bitisTarihiTopluIslemFısı), bitisTarihiTopluIslemFısı.ToString("yyyy-MM-dd"))
            );

            if (request.Status == System.Net.HttpStatusCode.OK)
            {
                // Success is decided by comparing DURUM with the message string for
                // NUMARATOR.BAŞARILI, not by a status code.
                if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BAŞARILI))
                {
                    // A null ICERIK becomes an empty list, which then leads to the "no rows" toast
                    // rather than an exception.
                    TopluIslemFisiDataSource = request.Response.ICERIK ?? [];

                    if (TopluIslemFisiDataSource.Count == 0)
                    {
                        // An empty result still replaces the previous list, so the grid is cleared
                        // along with the toast.
                        Toast?.ShowError(Localizer["gosterileceksatiryok"]);
                    }
                }
                else
                {
                    // On either failure branch the previous data source is left untouched and only
                    // the generic error toast is shown.
                    Toast?.ShowError(Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
                }
            }
            else
            {
                Toast?.ShowError(Localizer["birhatailekarsilastimlutfendahasonratekrardeneyiniz"]);
            }

            // Every non-throwing branch falls through to here, so the panel is hidden whatever the
            // response was.
            LoadingPanelVisible = false;
        }

        public void Dispose()
        {

        }


    }


}
