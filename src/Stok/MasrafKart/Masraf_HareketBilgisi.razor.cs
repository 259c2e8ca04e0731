/*
 * A hand-built Blazor component that shows the movement rows of one stock record in a filterable
 * grid. The header holds start and end date inputs, cari and ambar select boxes, and a search
 * button. The button runs StokDevirliHareketButton, which sends the record id and the filters to
 * StokDevirliHareketGet on a background task. It then returns to the renderer to either replace
 * StokDevirDataSource or show an error toast. The filter properties, the data source,
 * LoadingPanelVisible and the captured component references are shared between the render methods
 * and the handler, and MasrafPage must be set before the first render.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Requests;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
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
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Client.Pages.Stok.MasrafKart
{
    public class Masraf_HareketBilgisi: ComponentBase
    {
        #region Injects

        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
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

        #endregion


        #region Parameter & Property


        /// <summary>
        /// The record whose movements are listed; its id is sent as the "id" query value, so a null
        /// Masraf makes the background request throw.
        /// </summary>
        [Parameter] public StokModel Masraf { get; set; }

        /// <summary>
        /// Parent page whose loader is closed after this component's first render; it must be
        /// supplied or OnAfterRenderAsync throws.
        /// </summary>
        [Parameter] public Masraf MasrafPage { get; set; }


        #endregion

        #region Filter & GridView Setting States
        protected GridViewTemplate DevirliGridViewTemplate { get; set; }
        protected ToastProvider Toast { get; set; }
        /// <summary>
        /// Both dates start at the current moment, so an unchanged search covers a single day; only
        /// the yyyy-MM-dd part reaches the request, so the time of day never matters.
        /// </summary>
        DateTime Filter_StartDate { get; set; } = DateTime.Now;
        DateTime Filter_EndDate { get; set; } = DateTime.Now;
        int? Filter_Islem { get; set; } = 1;
        /// <summary>
        /// Null means no cari filter: a null int? turns into an empty string, so the "cari"
        /// parameter is still sent, just without a value; 42 is sent as "42". The same holds for
        /// Filter_SelectedAmbar.
        /// </summary>
        int? Filter_SelectedCari { get; set; }
        int? Filter_SelectedAmbar { get; set; }
        int? Filter_SelectedDurum { get; set; }

        #endregion

        #region GridView Variable

        /// <summary>
        /// Filled by the reference capture in BuildGridBody and passed to GridViewTemplate; it is
        /// null during the first render and holds the instance only on later renders.
        /// </summary>
        private GridView gridDevir;

        /// <summary>
        /// Replaced as a whole after a successful search rather than changed in place; the grid
        /// picks up the new list on the next render, and a failed search leaves the old rows.
        /// </summary>
        protected List<StokDevirliHareketModel> StokDevirDataSource = new List<StokDevirliHareketModel>();

        /// <summary>
        /// Raised before the request and lowered when the result is handled, whether it succeeded
        /// or failed; the loading panel can also clear it through VisibleChanged.
        /// </summary>
        protected bool LoadingPanelVisible { get; set; }
        #endregion

        DateTime DateTimeValue { get; set; } = DateTime.Now;


        #region Layout
        /// <summary>
        /// Sequence numbers are fixed per call site so Blazor's diff can match frames between
        /// renders. The loading panel wraps the whole grid template, and ToastProvider sits outside
        /// the bordered div. Its reference is only captured after a render completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");

            builder.OpenComponent<LoadingPanelComponent>(3);
            builder.AddComponentParameter(4, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility changes back to the field, so the next render does
            // not show it again.
            builder.AddComponentParameter(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            // The method group becomes a RenderFragment that runs with its own builder, so its
            // sequence numbers restart at 0 without clashing with these.
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)BuildGridTemplate);
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(7);
            builder.AddComponentReferenceCapture(8, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        private void BuildGridTemplate(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridViewTemplate>(0);
            // gridDevir is read at render time, so the template sees the grid captured during the
            // previous render, not the one being built now.
            builder.AddComponentParameter(1, "grid", gridDevir);
            builder.AddComponentParameter(2, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25");
            builder.AddComponentParameter(3, "GridHeader", (RenderFragment)BuildGridHeader);
            builder.AddComponentParameter(4, "GridBody", (RenderFragment)BuildGridBody);
            // Keeps a handle on the template instance after render; nothing in this component
            // needs it before then.
            builder.AddComponentReferenceCapture(5, value => DevirliGridViewTemplate = (GridViewTemplate)value);
            builder.CloseComponent();
        }

        private void BuildGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-center flex-column flex-lg-row justify-content-start p-2 w-100");

            builder.OpenComponent<QUAVINEXInput<DateTime>>(2);
            builder.AddComponentParameter(3, "InfoTooltip", (string)Localizer["tooltip_masraf_hareketbilgisi_baslangictarihi"]);
            builder.AddComponentParameter(4, "Type", InputGroupType.Date);
            builder.AddComponentParameter(5, "Mask", DateTimeMask.ShortDate);
            builder.AddComponentParameter(6, "Label", (string)Localizer["baslangictarihi"]);
            builder.AddComponentParameter(7, "Value", Filter_StartDate);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => Filter_StartDate = value));
            // Gives the input an expression that points at the bound property, in the usual Blazor
            // two-way binding pattern alongside Value and ValueChanged.
            builder.AddComponentParameter(9, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => Filter_StartDate));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXInput<DateTime>>(10);
            builder.AddComponentParameter(11, "InfoTooltip", (string)Localizer["tooltip_masraf_hareketbilgisi_bitistarihi"]);
            builder.AddComponentParameter(12, "Type", InputGroupType.Date);
            builder.AddComponentParameter(13, "Mask", DateTimeMask.ShortDate);
            builder.AddComponentParameter(14, "Label", (string)Localizer["bitistarihi"]);
            builder.AddComponentParameter(15, "Value", Filter_EndDate);
            builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => Filter_EndDate = value));
            builder.AddComponentParameter(17, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => Filter_EndDate));
            builder.CloseComponent();

            // The select boxes bind an int? key rather than a model, so a cleared box yields null
            // and drops that filter from the search.
            builder.OpenComponent<QUAVINEXSelectBoxInput<CariModel>>(18);
            builder.AddComponentParameter(19, "InfoTooltip", (string)Localizer["tooltip_masraf_hareketbilgisi_cari"]);
            builder.AddComponentParameter(20, "Label", (string)Localizer["cari"]);
            builder.AddComponentParameter(21, "Value", Filter_SelectedCari);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedCari = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(23);
            builder.AddComponentParameter(24, "InfoTooltip", (string)Localizer["tooltip_masraf_hareketbilgisi_depo"]);
            builder.AddComponentParameter(25, "Label", (string)Localizer["depo"]);
            builder.AddComponentParameter(26, "Value", Filter_SelectedAmbar);
            builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedAmbar = value));
            builder.CloseComponent();

            builder.OpenComponent<DxButton>(28);
            builder.AddComponentParameter(29, "Text", (string)Localizer["hareketleribul"]);
            // The parameterless method group is accepted through the Func<Task> overload of
            // EventCallback.Factory.Create, so the click arguments are ignored.
            builder.AddComponentParameter(30, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, StokDevirliHareketButton));
            builder.AddComponentParameter(31, "IconCssClass", "fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(32, "CssClass", "btn btn-light-primary hover-elevate-up form-control ms-2 p-1 m-2 d-flex align-items-lg-center justify-content-center");
            builder.AddComponentParameter(33, "style", "width:220px;");
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(0);
            // Passed as the current field value on each render, which is why reassigning
            // StokDevirDataSource followed by StateHasChanged is enough to refresh the rows.
            builder.AddComponentParameter(1, "Data", (object)StokDevirDataSource);
            builder.AddComponentParameter(2, "style", "height: 55vh;");
            builder.AddComponentParameter(3, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(4, "FocusedRowEnabled", true);
            builder.AddComponentParameter(5, "ShowFilterRow", true);
            builder.AddComponentParameter(6, "ShowRowContextMenu", true);
            builder.AddComponentParameter(7, "TextWrapEnabled", false);
            builder.AddComponentParameter(8, "Pager", false);
            builder.AddComponentParameter(9, "Columns", (RenderFragment)BuildGridColumns);
            // Stores the grid instance for the template on later renders.
            builder.AddComponentReferenceCapture(10, value => gridDevir = (GridView)value);
            builder.CloseComponent();
        }

        private void BuildGridColumns(RenderTreeBuilder builder)
        {
            // The selection checkbox column stays pinned on the left while the others scroll
            // horizontally.
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
            builder.AddComponentParameter(2, "Width", "60px");
            builder.CloseComponent();

            // Each call gets its own outer sequence from 10 to 47 and wraps its frames in a
            // region, so the inner numbers 0 to 7 repeat without colliding. Only the columns left
            // at the default visibility show at first; the others start hidden.
            AddDataColumn(builder, 10, "ID", "a_id", false);
            AddDataColumn(builder, 11, Localizer["tarih"], "a_tarih");
            AddDataColumn(builder, 12, Localizer["evrakadi"], "Evrak_Adi");
            AddDataColumn(builder, 13, Localizer["carikodu"], "Musteri_Kodu");
            AddDataColumn(builder, 14, Localizer["cariadi"], "Musteri_Adi");
            AddDataColumn(builder, 15, Localizer["belgeno"], "Belge_No");
            AddDataColumn(builder, 16, Localizer["cikismiktar"], "CMik");
            AddDataColumn(builder, 17, Localizer["netbirimfiyat"], "Net_Birim_Fiyat", true, "N2");
            AddDataColumn(builder, 18, Localizer["dovizkur"], "a_dkur", true, "N2");
            AddDataColumn(builder, 19, Localizer["aciklama"], "Aciklama");
            AddDataColumn(builder, 20, Localizer["dovizbirimfiyat"], "dbrmfiy", false, "N2");
            AddDataColumn(builder, 21, Localizer["belgeparabirimi"], "para_birimi_det", false);
            AddDataColumn(builder, 22, Localizer["cikisdeposu"], "", false);
            AddDataColumn(builder, 23, Localizer["evrakno"], "Evrak_No", false);
            AddDataColumn(builder, 24, Localizer["gc"], "a_gc", false);
            AddDataColumn(builder, 25, Localizer["girisdeposu"], "", false);
            AddDataColumn(builder, 26, Localizer["guncellemesaati"], "a_mtime", false);
            AddDataColumn(builder, 27, Localizer["guncellemetarihi"], "a_mdate", false);
            AddDataColumn(builder, 28, Localizer["doviztutar"], "a_dtut", false, "N2");
            AddDataColumn(builder, 29, Localizer["miktar"], "a_mik", false);
            AddDataColumn(builder, 30, Localizer["olusturmasaati"], "a_ctime", false);
            AddDataColumn(builder, 31, Localizer["olusturmatarihi"], "a_cdate", false);
            AddDataColumn(builder, 32, Localizer["satisparabirimi"], "para_birimi_mas", false);
            AddDataColumn(builder, 33, Localizer["subeadi"], "a_sube", false);
            AddDataColumn(builder, 34, Localizer["tur"], "a_tur", false);
            AddDataColumn(builder, 35, Localizer["tutar"], "a_tutar", false, "N2");
            AddDataColumn(builder, 36, Localizer["giristutari"], "GTutar", false);
            AddDataColumn(builder, 37, Localizer["cikistutar"], "CTutar", false);
            AddDataColumn(builder, 38, Localizer["iskontoorani"], "Iskonto_Orani", false);
            // The localized caption is converted to string before the suffix is added, so the
            // captions read as the translated word followed by 1 to 5.
            AddDataColumn(builder, 39, Localizer["iskonto"] + " 1", "Iskonto_Orani1", false);
            AddDataColumn(builder, 40, Localizer["iskonto"] + " 2", "Iskonto_Orani2", false);
            AddDataColumn(builder, 41, Localizer["iskonto"] + " 3", "Iskonto_Orani3", false);
            AddDataColumn(builder, 42, Localizer["iskonto"] + " 4", "Iskonto_Orani4", false);
            AddDataColumn(builder, 43, Localizer["iskonto"] + " 5", "Iskonto_Orani5", false);
            AddDataColumn(builder, 44, "Dev.K.Miktar", "KMik", false);
            AddDataColumn(builder, 45, Localizer["vergidahilnetbirimfiyat"], "bfiyat_net_dahil", false, "N2");
            AddDataColumn(builder, 46, Localizer["birim"], "a_birim", false);
            AddDataColumn(builder, 47, Localizer["girismiktar"], "GMik", false);
        }

        /// <summary>
        /// Adds one DxGridDataColumn with a 120px minimum and automatic width. Visible is only
        /// passed when false, so the grid's default applies otherwise. A display format also
        /// right-aligns the column; for example "N2" shows 1234.5 with two decimals and group
        /// separators according to the current culture.
        /// </summary>
        private static void AddDataColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool visible = true, string displayFormat = null)
        {
            // The region scopes the fixed inner sequence numbers to this call's outer sequence.
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", 120);
            builder.AddComponentParameter(4, "Width", "auto");
            if (!visible)
            {
                builder.AddComponentParameter(5, "Visible", false);
            }
            if (displayFormat != null)
            {
                builder.AddComponentParameter(6, "DisplayFormat", displayFormat);
                builder.AddComponentParameter(7, "TextAlignment", GridTextAlignment.Right);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }
        #endregion


        #region İnit & After Render AsynC
        /// <summary>
        /// On the first render the grid is in place, so the parent page's loader is closed then and
        /// only once. Later renders only call the base implementation.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                MasrafPage.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        #endregion
        #region  StokDevirliHareketButton
        /// <summary>
        /// The spinner is shown and rendered before the request starts. The API call is made
        /// synchronously inside Task.Run so the UI thread is not blocked. The result is then
        /// handled through InvokeAsync, because state changes and StateHasChanged must run on the
        /// renderer's context rather than the thread-pool thread.
        /// </summary>
        protected virtual async Task StokDevirliHareketButton()
        {
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Run(() =>
            {
                // Api.Send returns its result directly, so this line blocks the background thread
                // until the response arrives. The dates go out as yyyy-MM-dd and the null filters
                // as empty strings.
                var result = Api.Send<List<StokDevirliHareketModel>>(EndPoints.StokDevirliHareketGet,
                    ("id", this.Masraf.id.ToString()),
										("baslangicTarih", Filter_StartDate.ToString("yyyy-MM-dd")),
										("bitisTarih", Filter_EndDate.ToString("yyyy-MM-dd")),
                                        ("cari", Filter_SelectedCari.ToString()),
                                        ("ambar", Filter_SelectedAmbar.ToString())
                	);
                InvokeAsync(() =>
                {
                    // Success needs both an HTTP 200 and a DURUM value equal to the message for
                    // NUMARATOR.MAIN; a 200 with any other DURUM is treated as an error.
                    if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.MAIN))
                    {
                        // A successful response without ICERIK clears the grid with an empty list
                        // instead of leaving null as the data source.
                        StokDevirDataSource = result.Response.ICERIK ?? new List<StokDevirliHareketModel>();
                    }
                    else
                    {
                        // Shows the server's MESAJ when the response carries one, otherwise the
                        // localized generic error. Toast is null-checked because the reference
                        // exists only after the first render.
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                    // Runs on both paths, so the loading panel always closes once the result has
                    // been handled.
                    LoadingPanelVisible = false;
                    StateHasChanged();
                });
            });
        }

        #endregion
    }
}
