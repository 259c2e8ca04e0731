/*
 * Lists service records in a grid on a tab page, with a footer toolbar and a row context menu for
 * opening, adding, refreshing, deleting and closing. OnInitializedAsync builds the footer fragment
 * and then calls LoadGridData, which fetches the list through ApiService and replaces
 * ServisIslemleriDataSource, the collection the grid renders. BuildRenderTree captures the grid
 * and the MessageBox while it renders, so both fields stay null until the first render has
 * finished. OnAfterRenderAsync renders once more so the captured grid reaches the template.
 * Editing opens ServisIslemleriKayit through the tab layout with the row's identifiers, and
 * deleting sends one request per selected row before reloading.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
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
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.ServisYonetimi
{
    /// <summary>
    /// Serves as a page inside the tab layout through ITabLayoutPage; the layout reads Title, Id,
    /// the footer settings and FooterFragment from it.
    /// </summary>
    public class ServisIslemleri : ComponentBase, ITabLayoutPage, IDisposable
    {
        public string Title { get; set; } = "Servis İşlemleri";
        /// <summary>
        /// Identifier of this page in the tab layout, kept as a fixed string.
        /// </summary>
        public string Id { get; set; } = "servisyonetimi_servisislemlerilist";


        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }

        /// <summary>
        /// The getter returns a constant, so this setting cannot differ between instances.
        /// </summary>
        public bool SinglePage { get { return true; } }
        // ** ----- FOOTER KULLANMA INIT
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Bottom;
        // ** ----- FOOTER KULLANMA FINISH

        public Dictionary<string, object>? PageParameters { get; set; }

        // ** ----- FOOTER KULLANMA INIT
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Backed by _footerFragment, which OnInitializedAsync fills; until then the getter returns
        /// null.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        // ** ----- FOOTER KULLANMA FINISH

        [Inject]
        private IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private EnumService EnumService { get; set; }
        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        IKTTheme KTTheme { get; set; }

        //VERILER
        protected List<ServisIslemModel> ServisIslemleriDataSource = new List<ServisIslemModel>();
        protected virtual ServisIslemModel ServisIslem { get; set; } = new ServisIslemModel();

        //COMPONENTLER
        protected MessageBox MessageBox { get; set; }

        //DIGER
        private bool LoadingPanelVisible { get; set; } = false;
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null before the first render, which
        /// is why every use goes through the null-conditional operator. It is cast to DxGrid for
        /// selection and row lookup, so those casts need the captured GridView to be a DxGrid.
        /// </summary>
        private GridView grid { get; set; }

        public void Dispose()
        {
        }

        /// <summary>
        /// Builds the markup by hand: a loading panel wraps a GridViewTemplate whose body holds the
        /// grid, and the shared MessageBox follows it. Sequence numbers are fixed literals so the
        /// renderer can diff frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<LoadingPanelComponent>(2);
            __builder.AddComponentParameter(3, "IsContentBlocked", true);
            __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            __builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            __builder.AddComponentParameter(6, "Text", "Yükleniyor...");
            __builder.AddComponentParameter(7, "ZIndex", (int?)10);
            __builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility changes back into LoadingPanelVisible, so the
            // binding is two-way and the next render does not reopen the panel.
            __builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridViewTemplate>(11);
                // Passes the current grid reference; during the first render it is still null,
                // because the capture further down runs after this parameter is set.
                __builder2.AddComponentParameter(12, "grid", grid);
                __builder2.AddAttribute(13, "GridBody", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenElement(14, "div");
                    __builder3.AddAttribute(15, "class", "col-12");
                    __builder3.OpenComponent<GridView>(16);
                    // The grid receives the list instance itself; LoadGridData assigns a new list
                    // to the field, and the next render passes that one instead.
                    __builder3.AddComponentParameter(17, "Data", (object)ServisIslemleriDataSource);
                    __builder3.AddComponentParameter(18, "style", "height: 70vh;");
                    __builder3.AddComponentParameter(19, "AllowSelectRowByClick", true);
                    __builder3.AddComponentParameter(20, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                    __builder3.AddComponentParameter(21, "FocusedRowEnabled", true);
                    __builder3.AddComponentParameter(22, "ShowFilterRow", true);
                    __builder3.AddComponentParameter(23, "ShowRowContextMenu", true);
                    __builder3.AddComponentParameter(24, "TextWrapEnabled", false);
                    // Before the menu appears, the selection is reduced to the right-clicked row
                    // only. This keeps the row the menu acts on the same as the grid selection
                    // used elsewhere, for example by the delete button.
                    __builder3.AddComponentParameter(25, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async (RowContextMenuItemTemplateContext context) =>
                    {
                        await ((DxGrid)grid)?.DeselectAllAsync();
                        ((DxGrid)grid)?.SelectRow(context.VisibleIndex, true);
                    }));
                    __builder3.AddAttribute(26, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => __builder4 =>
                    {
                        __builder4.OpenComponent<QuavinexRowContextMenuItem>(27);
                        __builder4.AddComponentParameter(28, "Text", "Yenile");
                        __builder4.AddComponentParameter(29, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<QuavinexRowContextMenuItem>(31);
                        __builder4.AddComponentParameter(32, "Text", "Düzenle");
                        // Looks up the row by its visible index when clicked and opens the record
                        // form with the cid as the only parameter, boxed as an int.
                        __builder4.AddComponentParameter(33, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, async () =>
                        {
                            var value = ((DxGrid)grid)?.GetDataItem(context.VisibleIndex) as ServisIslemModel;
                            if (value != null)
                            {
                                TabPageLayout tbp = TabPageManager.GetTabLayout();
                                if (tbp != null)
                                {
                                    await tbp.OpenPage<ServisIslemleriKayit>(("id", (object)(value?.a_cid ?? 0)));
                                }
                            }
                        }));
                        __builder4.CloseComponent();

                        __builder4.OpenComponent<QuavinexRowContextMenuItem>(35);
                        __builder4.AddComponentParameter(36, "Text", "Sil");
                        __builder4.CloseComponent();
                    }));
                    // Columns are declared in display order; only Geliş Sıra is hidden, and
                    // columns given a null minimum width get no MinWidth parameter at all.
                    __builder3.AddAttribute(37, "Columns", (RenderFragment)(__builder4 =>
                    {
                        AddGridColumn(__builder4, "Gir. Tarih", "a_girtar", null, "150");
                        AddGridColumn(__builder4, "Çık. Tarih", "a_ciktar", 150, "auto");
                        AddGridColumn(__builder4, "Durumu", "a_durum", null, "150");
                        AddGridColumn(__builder4, "Cihaz Kodu", "a_kod", 200, "auto");
                        AddGridColumn(__builder4, "Cihaz Türü", "AD_TUR", 200, "auto");
                        AddGridColumn(__builder4, "Cihaz Markası", "AD_MAR", 200, "auto");
                        AddGridColumn(__builder4, "Cihaz Modeli", "AD_MOD", 200, "auto");
                        AddGridColumn(__builder4, "Cihaz Firması", "AD_FIR", 200, "auto");
                        AddGridColumn(__builder4, "Firma Tel", "AD_TEL", 200, "auto");
                        AddGridColumn(__builder4, "Firma GSM", "AD_GSM", 200, "auto");
                        AddGridColumn(__builder4, "Cihaz Id", "a_cid", 200, "auto");
                        AddGridColumn(__builder4, "Firma Id", "a_fid", 200, "auto");
                        AddGridColumn(__builder4, "Marka Id", "a_maid", 200, "auto");
                        AddGridColumn(__builder4, "Model Id", "a_moid", 200, "auto");
                        AddGridColumn(__builder4, "Not", "a_not3", 200, "auto");
                        AddGridColumn(__builder4, "Tür Id", "a_tuid", 200, "auto");
                        AddGridColumn(__builder4, "Geliş Sıra", "a_sira", 200, "auto", false);
                    }));
                    // Captures the grid instance during this render so grid-dependent handlers and
                    // the next render can use it.
                    __builder3.AddComponentReferenceCapture(138, value => grid = (GridView)value);
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();

            __builder.OpenComponent<MessageBox>(140);
            // MessageBox stays null until this capture runs, so any code that runs during
            // initialisation has to check it before showing a dialog.
            __builder.AddComponentReferenceCapture(141, value => MessageBox = (MessageBox)value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Adds one DxGridDataColumn and emits the optional parameters only when needed: MinWidth
        /// only when a value is given, and Visible only when it is false. For example,
        /// AddGridColumn(b, "Not", "a_not3", 200, "auto") sets Caption, FieldName, MinWidth 200 and
        /// Width "auto", and leaves the column visible.
        /// </summary>
        private static void AddGridColumn(RenderTreeBuilder builder, string caption, string fieldName, int? minWidth, string width, bool visible = true)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            if (minWidth.HasValue)
            {
                builder.AddComponentParameter(3, "MinWidth", minWidth.Value);
            }
            builder.AddComponentParameter(4, "Width", width);
            if (!visible)
            {
                builder.AddComponentParameter(5, "Visible", false);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Assigns the footer fragment first so the tab layout can render the toolbar, then awaits
        /// the first data load.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The fragment is created once and captures this page, so every button click is routed
            // back to this instance. Ekle opens the record form, Yenile and Sil reuse LoadGridData
            // and ClickedDeleteButton, and Kapat asks the tab layout to close this page.
            _footerFragment = context =>__builder =>
            {
                const string buttonCss = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

                __builder.OpenElement(142, "div");
                __builder.AddAttribute(143, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                __builder.OpenComponent<QuavinexTooltipButton>(144);
                __builder.AddComponentParameter(145, "TooltipText", "Ekle");
                __builder.AddComponentParameter(146, "CssClass", buttonCss);
                __builder.AddComponentParameter(147, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(148, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout tbp = TabPageManager.GetTabLayout();
                    if (tbp != null)
                    {
                        // Passes this page itself rather than id parameters, so the form is opened
                        // without record identifiers.
                        await tbp.OpenPage<ServisIslemleriKayit>(this);
                    }
                }));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(150);
                __builder.AddComponentParameter(151, "TooltipText", "Düzenle");
                __builder.AddComponentParameter(152, "CssClass", buttonCss);
                __builder.AddComponentParameter(153, "IconCssClass", "fas fa-edit fs-4");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(155);
                __builder.AddComponentParameter(156, "TooltipText", "Kopyala");
                __builder.AddComponentParameter(157, "CssClass", buttonCss);
                __builder.AddComponentParameter(158, "IconCssClass", "fas fa-copy fs-4");
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(160);
                __builder.AddComponentParameter(161, "TooltipText", "Yenile");
                __builder.AddComponentParameter(162, "CssClass", buttonCss);
                __builder.AddComponentParameter(163, "IconCssClass", "fas fa-repeat fs-4");
                __builder.AddComponentParameter(164, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(166);
                __builder.AddComponentParameter(167, "TooltipText", "Sil");
                __builder.AddComponentParameter(168, "CssClass", buttonCss);
                __builder.AddComponentParameter(169, "IconCssClass", "fas fa-trash-alt fs-4");
                __builder.AddComponentParameter(170, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClickedDeleteButton));
                __builder.CloseComponent();

                __builder.OpenComponent<QuavinexTooltipButton>(172);
                __builder.AddComponentParameter(173, "TooltipText", "Kapat");
                __builder.AddComponentParameter(174, "CssClass", buttonCss);
                __builder.AddComponentParameter(175, "IconCssClass", "fas fa-times fs-4");
                __builder.AddComponentParameter(176, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    TabPageLayout tbp = TabPageManager.GetTabLayout();
                    if (tbp != null)
                    {
                        await tbp.ClosePage(this, true);
                    }
                }));
                __builder.CloseComponent();

                __builder.CloseElement();
            };

            await LoadGridData();
        }

        /// <summary>
        /// Asks for confirmation, deletes each selected row with its own request, reports the
        /// outcome from a count of failures, and then reloads the list.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            if (await MessageBox?.ShowQuestion("Silmek istediğinize emin misiniz?", "Soru") == DialogResult.Yes)
            {
                // Turns the selected rows into (cid, sira) pairs, where the cid is named pid. If
                // the grid has not been captured yet, the list is empty.
                List<(int pid, int sira)> Selecteds = (grid?.SelectedDataItems.Cast<ServisIslemModel>().Select(p1 => (p1.a_cid, p1.a_sira)).ToList()) ?? new List<(int,int)>();

                int hasError = 0;
                foreach (var selected in Selecteds)
                {
                    // The call returns its result directly, so rows are deleted one after another
                    // in selection order; both keys are sent as strings.
                    var result = Api.Send<bool>(EndPoints.ServisDelete, ("sira", $"{selected.sira}"), ("cid", $"{selected.pid}"));
                    if (result.Status == System.Net.HttpStatusCode.OK)
                    {
                        // A request counts as failed when the status is not OK, or when the body's
                        // ICERIK flag is missing or false.
                        if (!(result.Response?.ICERIK ?? false)) hasError++;
                    }
                    else { hasError++; }

                }

                // The count leads to one of three outcomes: all failed, some failed, or none
                // failed. With 3 rows and 1 failure, the warning reports 1 failed and 2 succeeded.
                // With no rows selected, both values are 0, so this first branch is taken.
                if (hasError == Selecteds.Count)
                {
                    await MessageBox?.ShowError("İşleminiz gerçekleştirilemedi lütfan daha sonra tekrar deneyiniz.", "Hata");
                }
                else if (hasError != 0)
                {
                    await MessageBox?.ShowWarning($"{hasError} adetinde işleminiz gerçekleştirilemedi. {Selecteds.Count - hasError} adetinde işlem başarıyla gerçekleştirildi.", "Uyarı");
                }
                else
                {
                    await MessageBox?.ShowSuccess("İşleminiz başarıyla gerçekleştirildi.", "Başarılı");
                }

                // The grid is reloaded whatever the outcome, so deleted rows disappear and the
                // rest stay.
                await LoadGridData();
            }
        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender)
            {

                // On the first render the template received the grid while it was still null; this
                // extra render passes the captured instance to it.
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        //GRID-METHODS
        protected virtual async Task LoadGridData()
        {
            // The panel blocks the content while loading. It is set back to false once the request
            // has finished, whatever the outcome.
            LoadingPanelVisible = true;

            // Api.Send returns its result directly. Success needs both an OK HTTP status and a
            // DURUM equal to the message of NUMARATOR.Basarili.
            RequestResultModel<List<ServisIslemModel>> Response = Api.Send<List<ServisIslemModel>>(EndPoints.ServisGetList);
            if (Response.Status == System.Net.HttpStatusCode.OK)
            {
                if (Response.Response?.DURUM == NUMARATOR.Basarili.GetMessage())
                {
                    // This is the first await in the method, so it lets Blazor render the visible
                    // loading panel before the new data is put in place.
                    await Task.Delay(100);
                    // A null ICERIK becomes an empty list, so the grid always receives a non-null
                    // source.
                    ServisIslemleriDataSource = Response.Response.ICERIK ?? new List<ServisIslemModel>();
                    LoadingPanelVisible = false;
                    return;
                }

            }
            // Reached on a non-OK status, a missing body or any other DURUM value; all of them
            // show the same generic error.
            LoadingPanelVisible = false;
            // When this runs from OnInitializedAsync, the MessageBox may not be captured yet, and
            // the error is then skipped without a dialog.
            if (MessageBox != null)
            {
                await MessageBox.ShowError("İşleminiz gerçekleştirilemedi lütfan daha sonra tekrar deneyiniz.", "Hata");
            }
        }

        /// <summary>
        /// Opens the record form for the double-clicked row.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            await Task.Delay(0); // Arayüzük güncellensin diye yapıyoruz

            // Reads the row from the grid by visible index rather than from the event data, so the
            // lookup follows the grid's current visible order.
            var value = ((DxGrid)grid)?.GetDataItem(e.VisibleIndex) as ServisIslemModel;
            if (value != null)
            {
                TabPageLayout tbp = TabPageManager.GetTabLayout();
                if (tbp != null)
                {
                    // Unlike the context menu's edit item, this passes both cid and sira, and both
                    // as strings.
                    await tbp.OpenPage<ServisIslemleriKayit>(("id", value?.a_cid.ToString() ?? ""),("sira",value.a_sira.ToString()));
                }
            }
        }

    }
}
