/*
 * Shows a filterable grid of movement records for the StokModel passed in as Hizmet and fills it
 * from the API on demand. BuildRenderTree nests a header fragment (two date inputs, two select
 * boxes and a search button) and a body fragment (a loading panel wrapping a GridView whose
 * columns come from BuildGridColumns). The button runs StokDevirliHareketButton, which sends the
 * filter values on a background thread, then returns to the renderer to swap in the result list or
 * show a toast. After the first render the parent page's loader is closed.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Base;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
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
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.Stok.AbonelikTanimi
{
    /// <summary>
    /// Rendered inside the AbonelikTanimi page, which it reaches through HizmetPage to close that
    /// page's loader once this grid has rendered.
    /// </summary>
    public class AbonelikTanimi_HareketBilgisi : ComponentBase
    {
        /// <summary>
        /// Its id is read on every search, so it must be set before the button is clicked.
        /// </summary>
        [Parameter] public StokModel Hizmet { get; set; }
        [Parameter] public AbonelikTanimi HizmetPage { get; set; }
        /// <summary>
        /// Set by the reference capture in BuildRenderTree once the template has rendered.
        /// </summary>
        protected GridViewTemplate DevirliGridViewTemplate { get; set; }
        /// <summary>
        /// Captured from the body fragment, so it is still null when the template first receives
        /// it; a later render passes the captured instance.
        /// </summary>
        private GridView gridDevir;
        #region Services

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
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        #endregion Services

        #region Filter

        /// <summary>
        /// Both dates start at the current moment, so a search before any edit asks for a single
        /// calendar day once formatted as yyyy-MM-dd.
        /// </summary>
        private DateTime Filter_StartDate { get; set; } = DateTime.Now;

        private DateTime Filter_EndDate { get; set; } = DateTime.Now;

        private int? Filter_Islem { get; set; } = 1;
        /// <summary>
        /// Null means no selection; a null int? turns into an empty string when sent to the API.
        /// </summary>
        private int? Filter_SelectedCari { get; set; }

        private int? Filter_SelectedAmbar { get; set; }

        private int? Filter_SelectedDurum { get; set; }

        #endregion Filter

        #region Props
        /// <summary>
        /// Captured after the first render; callers use null-conditional access because it may not
        /// exist yet.
        /// </summary>
        protected ToastProvider Toast { get; set; }


        /// <summary>
        /// Replaced as a whole on each successful search, never mutated in place, so the grid gets
        /// a new Data reference.
        /// </summary>
        protected List<StokDevirliHareketModel> StokDevirDataSource = new List<StokDevirliHareketModel>();


        /// <summary>
        /// Bound both ways to the loading panel, so the panel can also clear it.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; }
        #endregion Props

        #region Layout

        /// <summary>
        /// Sequence numbers 0 to 10 identify the frames within this method's own render tree.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenComponent<GridViewTemplate>(3);
            // Holds whatever gridDevir contains at render time.
            builder.AddComponentParameter(4, "grid", gridDevir);
            builder.AddComponentParameter(5, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25");
            // The header and body are passed as delegates, so they are built when GridViewTemplate
            // renders them and read the fields' current values at that point.
            builder.AddComponentParameter(6, "GridHeader", (RenderFragment)BuildGridHeader);
            builder.AddComponentParameter(7, "GridBody", (RenderFragment)BuildGridBody);
            builder.AddComponentReferenceCapture(8, value => DevirliGridViewTemplate = (GridViewTemplate)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Sits outside the bordered div so toasts do not depend on the grid layout.
            builder.OpenComponent<ToastProvider>(9);
            builder.AddComponentReferenceCapture(10, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        private void BuildGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-center flex-column flex-lg-row justify-content-start p-2 w-100");

            // Each date input gets the current value, a setter for ValueChanged and a lambda for
            // ValueExpression, which gives two-way binding to the filter property.
            AddDateInput(builder, Localizer["tooltip_hizmet_hareketbilgisi_baslangicarihi"], Localizer["baslangictarihi"],
                Filter_StartDate, value => Filter_StartDate = value, () => Filter_StartDate);
            AddDateInput(builder, Localizer["tooltip_hizmet_hareketbilgisi_bitisarihi"], Localizer["bitistarihi"],
                Filter_EndDate, value => Filter_EndDate = value, () => Filter_EndDate);

            builder.OpenComponent<QUAVINEXSelectBoxInput<CariModel>>(2);
            builder.AddComponentParameter(3, "InfoTooltip", (string)Localizer["tooltip_hizmet_hareketbilgisi_cari"]);
            builder.AddComponentParameter(4, "Label", (string)Localizer["cari"]);
            builder.AddComponentParameter(5, "Value", Filter_SelectedCari);
            // Writes the chosen id straight into the filter field; nothing is fetched until the
            // button is pressed.
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedCari = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(7);
            builder.AddComponentParameter(8, "InfoTooltip", (string)Localizer["tooltip_hizmet_hareketbilgisi_depo"]);
            builder.AddComponentParameter(9, "Label", (string)Localizer["depo"]);
            builder.AddComponentParameter(10, "Value", Filter_SelectedAmbar);
            builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedAmbar = value));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(12);
            builder.AddComponentParameter(13, "Text", (string)Localizer["hareketleribul"]);
            // Bound with this component as the receiver, so the grid re-renders after the
            // handler's task completes.
            builder.AddComponentParameter(14, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, StokDevirliHareketButton));
            builder.AddComponentParameter(15, "IconCssClass", "fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(16, "CssClass", "btn btn-light-primary hover-elevate-up form-control ms-2 p-1 m-2 d-flex align-items-lg-center justify-content-center");
            builder.AddComponentParameter(17, "style", "width:220px;");
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The expression lets the input component identify the bound property, while setValue is
        /// wrapped as its ValueChanged callback.
        /// </summary>
        private void AddDateInput(RenderTreeBuilder builder, string tooltip, string label, DateTime value,
            Action<DateTime> setValue, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<DateTime>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", tooltip);
            builder.AddComponentParameter(2, "Type", InputGroupType.Date);
            builder.AddComponentParameter(3, "Mask", DateTimeMask.ShortDate);
            builder.AddComponentParameter(4, "Label", label);
            builder.AddComponentParameter(5, "Value", value);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, setValue));
            builder.AddComponentParameter(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }

        /// <summary>
        /// The grid is the panel's ChildContent, so the panel can cover it while a search is
        /// running.
        /// </summary>
        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<LoadingPanelComponent>(0);
            builder.AddComponentParameter(1, "Visible", LoadingPanelVisible);
            builder.AddComponentParameter(2, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<GridView>(4);
                // Reads StokDevirDataSource on each render, which is how a replaced list reaches
                // the grid.
                content.AddComponentParameter(5, "Data", StokDevirDataSource);
                content.AddComponentParameter(6, "style", "height: 55vh;");
                // Virtual scrolling stands in for the disabled pager, so every returned row stays
                // in one scrollable 55vh area.
                content.AddComponentParameter(7, "VirtualScrollingEnabled", true);
                content.AddComponentParameter(8, "FocusedRowEnabled", true);
                content.AddComponentParameter(9, "ShowFilterRow", true);
                content.AddComponentParameter(10, "ShowRowContextMenu", true);
                content.AddComponentParameter(11, "TextWrapEnabled", false);
                content.AddComponentParameter(12, "Pager", false);
                content.AddComponentParameter(13, "Columns", (RenderFragment)BuildGridColumns);
                // The captured grid is stored in gridDevir and passed to the template on later
                // renders.
                content.AddComponentReferenceCapture(14, value => gridDevir = (GridView)value);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Column order here is the grid's initial order: the selection column first, then the data
        /// columns, with most of the visible ones near the start.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            // Pinned to the left so the check boxes stay in view when the wide column set scrolls
            // sideways.
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
            builder.AddComponentParameter(2, "Width", "60px");
            builder.CloseComponent();

            AddColumn(builder, "ID", "a_id", false);
            AddColumn(builder, Localizer["tarih"], "a_tarih", true);
            AddColumn(builder, Localizer["evrakadi"], "Evrak_Adi", true);
            AddColumn(builder, Localizer["carikodu"], "Musteri_Kodu", true);
            AddColumn(builder, Localizer["cariadi"], "Musteri_Adi", true);
            AddColumn(builder, Localizer["belgeno"], "Belge_No", true);
            AddColumn(builder, Localizer["cikismiktar"], "CMik", true);
            // Visible and marked as an amount, so AddColumn adds the N2 format and right
            // alignment, for example 1234.5 shows as 1,234.50 in an en-US culture.
            AddColumn(builder, Localizer["netbirimfiyat"], "Net_Birim_Fiyat", true, true);
            AddColumn(builder, Localizer["dovizkur"], "a_dkur", true, true);
            AddColumn(builder, Localizer["aciklama"], "Aciklama", true);
            AddColumn(builder, Localizer["dovizbirimfiyat"], "dbrmfiy", false, true);
            AddColumn(builder, Localizer["belgeparabirimi"], "para_birimi_det", false);
            AddColumn(builder, Localizer["cikisdeposu"], "", false);
            AddColumn(builder, Localizer["evrakno"], "Evrak_No", false);
            AddColumn(builder, Localizer["gc"], "a_gc", false);
            AddColumn(builder, Localizer["girisdeposu"], "", false);
            AddColumn(builder, Localizer["guncellemesaati"], "a_mtime", false);
            AddColumn(builder, Localizer["guncellemetarihi"], "a_mdate", false);
            AddColumn(builder, Localizer["doviztutar"], "a_dtut", false, true);
            AddColumn(builder, Localizer["miktar"], "a_mik", false);
            AddColumn(builder, Localizer["olusturmasaati"], "a_ctime", false);
            AddColumn(builder, Localizer["olusturmatarihi"], "a_cdate", false);
            AddColumn(builder, Localizer["satisparabirimi"], "para_birimi_mas", false);
            AddColumn(builder, Localizer["subeadi"], "a_sube", false);
            AddColumn(builder, Localizer["tur"], "a_tur", false);
            AddColumn(builder, Localizer["tutar"], "a_tutar", false, true);
            AddColumn(builder, Localizer["giristutari"], "GTutar", false);
            AddColumn(builder, Localizer["cikistutar"], "CTutar", false);
            AddColumn(builder, Localizer["iskontoorani"], "Iskonto_Orani", false);
            AddColumn(builder, Localizer["iskonto"] + " 1", "Iskonto_Orani1", false);
            AddColumn(builder, Localizer["iskonto"] + " 2", "Iskonto_Orani2", false);
            AddColumn(builder, Localizer["iskonto"] + " 3", "Iskonto_Orani3", false);
            AddColumn(builder, Localizer["iskonto"] + " 4", "Iskonto_Orani4", false);
            AddColumn(builder, Localizer["iskonto"] + " 5", "Iskonto_Orani5", false);
            AddColumn(builder, "Dev.K.Miktar", "KMik", false);
            AddColumn(builder, Localizer["vergidahilnetbirimfiyat"], "bfiyat_net_dahil", false, true);
            AddColumn(builder, Localizer["birim"], "a_birim", false);
            AddColumn(builder, Localizer["girismiktar"], "GMik", false);
        }

        /// <summary>
        /// visible=false adds an explicit Visible=false parameter; a visible column simply omits
        /// it. amount=true adds two-decimal formatting and right alignment for money-like fields.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, string caption, string fieldName, bool visible, bool amount = false)
        {
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", 120);
            builder.AddComponentParameter(4, "Width", "auto");
            if (!visible)
            {
                // Hidden columns keep their definition, so they can still be made visible from the
                // grid.
                builder.AddComponentParameter(5, "Visible", false);
            }
            if (amount)
            {
                builder.AddComponentParameter(6, "DisplayFormat", "N2");
                builder.AddComponentParameter(7, "TextAlignment", GridTextAlignment.Right);
            }
            builder.CloseComponent();
        }

        #endregion Layout

        #region Methods

        /// <summary>
        /// Shows the loading panel, runs the API call on a thread-pool thread, then queues the
        /// result handling onto the renderer's context.
        /// </summary>
        protected async virtual System.Threading.Tasks.Task StokDevirliHareketButton()
        {
            LoadingPanelVisible = true;
            // Forces a render now so the panel appears before the background work starts.
            StateHasChanged();
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Dates go out as yyyy-MM-dd strings and the optional ids as their ToString text,
                // which is empty when no cari or ambar is chosen.
                RequestResultModel<List<StokDevirliHareketModel>> result =
                    Api.Send<List<StokDevirliHareketModel>>(EndPoints.StokDevirliHareketGet,
                        ("id", Hizmet.id.ToString()),
                        ("baslangicTarih", Filter_StartDate.ToString("yyyy-MM-dd")),
                        ("bitisTarih", Filter_EndDate.ToString("yyyy-MM-dd")),
                        ("cari", Filter_SelectedCari.ToString()),
                        ("ambar", Filter_SelectedAmbar.ToString()));

                // The background thread is outside the component's synchronization context; field
                // updates, toasts and StateHasChanged go through InvokeAsync to run on it.
                InvokeAsync(() =>
                {
                    // Success needs both an HTTP 200 status and a DURUM value equal to the
                    // BASARILI message; on any other outcome the old rows stay in the grid.
                    if (result.Status == HttpStatusCode.OK)
                    {
                        if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                        {
                            // A missing ICERIK becomes an empty list so the grid never receives
                            // null data.
                            StokDevirDataSource = result.Response.ICERIK ?? new List<StokDevirliHareketModel>();
                        }
                        else Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                    else Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    // Runs on both success and error paths, so the panel is always hidden once a
                    // response has been handled.
                    LoadingPanelVisible = false;
                    StateHasChanged();
                });
            });
        }
        #endregion Methods

        /// <summary>
        /// Only the first render closes the parent loader; later renders just call the base method.
        /// </summary>
        protected override System.Threading.Tasks.Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                HizmetPage.CloseLoader();
            }
            return base.OnAfterRenderAsync(firstRender);
        }
    }


}
