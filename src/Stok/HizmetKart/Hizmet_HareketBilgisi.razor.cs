/*
 * Shows a filter header and a grid of movement rows for the StokModel passed in as Hizmet. The
 * whole UI is built in code through RenderTreeBuilder, not markup. The date, cari and ambar inputs
 * write into the Filter_ properties through ValueChanged callbacks. The search button then reads
 * those same properties in StokDevirliHareketButton, which calls the StokDevirliHareketGet
 * endpoint off the render path and comes back through InvokeAsync. On success the grid's list is
 * replaced; on failure a toast shows an error. The parent page's loader is closed once, after the
 * first render, so HizmetPage must be set by then.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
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
using Starterkit._keenthemes.libs;

namespace Client.Pages.Stok.HizmetKart
{
    /// <summary>
    /// The component has no markup of its own. All layout, parameters and diff sequence numbers
    /// live in BuildRenderTree and the helper builders below.
    /// </summary>
    public class Hizmet_HareketBilgisi : ComponentBase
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
        /// Only its id is read, and only when a search runs. If it is null at that point, the
        /// lambda inside Task.Run throws before the loading panel is hidden.
        /// </summary>
        [Parameter] public StokModel Hizmet { get; set; }
        /// <summary>
        /// Used only to call CloseLoader after the first render. A null value throws there.
        /// </summary>
        [Parameter] public Hizmet HizmetPage { get; set; }

        /// <summary>
        /// Assigned by the reference capture in BuildGridBody. Blazor fills references only after a
        /// render, so the first render passes null to GridViewTemplate. Later re-renders pass the
        /// captured GridView.
        /// </summary>
        private GridView gridDevir;

        protected GridViewTemplate DevirliGridViewTemplate { get; set; }
        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// A null selection is sent to the server as an empty string, because ToString on an int?
        /// with no value returns "".
        /// </summary>
        private int? Filter_SelectedCari { get; set; } = null;
        private int? Filter_SelectedAmbar { get; set; } = null;
        private int? Filter_SelectedDurum { get; set; } = null;

        /// <summary>
        /// Both dates start at the current date, so a search left unchanged covers one day. Only
        /// the date part is sent, as yyyy-MM-dd.
        /// </summary>
        private DateTime Filter_StartDate { get; set; } = DateTime.Now;
        private DateTime Filter_EndDate { get; set; } = DateTime.Now;

        private int? Filter_Islem { get; set; } = 1;




        /// <summary>
        /// Always replaced rather than changed in place, so the grid gets a new list reference on
        /// the next render.
        /// </summary>
        protected List<StokDevirliHareketModel> StokDevirDataSource = new List<StokDevirliHareketModel>();
        protected bool LoadingPanelVisible { get; set; } = false;

        private string Text(string key) => Localizer[key];

        /// <summary>
        /// The loading panel wraps the grid template, and the toast sits outside the bordered div.
        /// Each builder call uses a fixed literal sequence number so Blazor's diff can match frames
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");

            builder.OpenComponent<LoadingPanelComponent>(3);
            builder.AddComponentParameter(4, "Visible", LoadingPanelVisible);
            // Lets the panel report its own visibility change back, keeping LoadingPanelVisible in
            // step with what is shown.
            builder.AddComponentParameter(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<GridViewTemplate>(0);
                content.AddComponentParameter(1, "grid", gridDevir);
                content.AddComponentParameter(2, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25");
                // The header and body are passed as method-group fragments. They run again each
                // time the template renders them, so they always read the current filter values
                // and data list.
                content.AddAttribute(3, "GridHeader", (RenderFragment)BuildFilterHeader);
                content.AddAttribute(4, "GridBody", (RenderFragment)BuildGridBody);
                content.AddComponentReferenceCapture(5, reference => DevirliGridViewTemplate = (GridViewTemplate)reference);
                content.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<ToastProvider>(7);
            // Only the error path reads this reference, and it uses a null-conditional call. A
            // failure before the capture simply shows no message.
            builder.AddComponentReferenceCapture(8, reference => Toast = (ToastProvider)reference);
            builder.CloseComponent();
        }

        private void BuildFilterHeader(RenderTreeBuilder header)
        {
            header.OpenElement(0, "div");
            header.AddAttribute(1, "class", "d-flex flex-center flex-column flex-lg-row justify-content-start p-2 w-100");

            // Each date input is wrapped in its own region by AddDateInput. That lets the inner
            // sequence numbers 0–7 restart without clashing with this header's own numbers 2 and
            // 3.
            AddDateInput(header, 2, "tooltip_hizmet_hareketbilgisi_baslangicarihi", "baslangictarihi",
                Filter_StartDate, value => Filter_StartDate = value, () => Filter_StartDate);
            AddDateInput(header, 3, "tooltip_hizmet_hareketbilgisi_bitisarihi", "bitistarihi",
                Filter_EndDate, value => Filter_EndDate = value, () => Filter_EndDate);

            // The type argument picks which entity the select box lists. Its int? value is null
            // until the user chooses an item.
            header.OpenComponent<QUAVINEXSelectBoxInput<CariModel>>(4);
            header.AddComponentParameter(5, "InfoTooltip", Text("tooltip_hizmet_hareketbilgisi_cari"));
            header.AddComponentParameter(6, "Label", Text("cari"));
            header.AddComponentParameter(7, "Value", Filter_SelectedCari);
            header.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedCari = value));
            header.CloseComponent();

            header.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(9);
            header.AddComponentParameter(10, "InfoTooltip", Text("tooltip_hizmet_hareketbilgisi_depo"));
            header.AddComponentParameter(11, "Label", Text("depo"));
            header.AddComponentParameter(12, "Value", Filter_SelectedAmbar);
            header.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Filter_SelectedAmbar = value));
            header.CloseComponent();

            header.OpenComponent<DxButton>(14);
            header.AddComponentParameter(15, "Text", Text("hareketleribul"));
            // EventCallback runs StokDevirliHareketButton and re-renders this component when the
            // returned task finishes. The method also calls StateHasChanged itself, both before
            // the request and after the result.
            header.AddComponentParameter(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, StokDevirliHareketButton));
            header.AddComponentParameter(17, "IconCssClass", "fs-2x fas fa-magnifying-glass me-1");
            header.AddComponentParameter(18, "CssClass", "btn btn-light-primary hover-elevate-up form-control ms-2 p-1 m-2 d-flex align-items-lg-center justify-content-center");
            header.AddComponentParameter(19, "style", "width:220px;");
            header.CloseComponent();

            header.CloseElement();
        }

        private void AddDateInput(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey,
            DateTime value, Action<DateTime> setValue, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<DateTime>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", Text(tooltipKey));
            builder.AddComponentParameter(2, "InputType", InputGroupType.Date);
            builder.AddComponentParameter(3, "Mask", DateTimeMask.ShortDate);
            builder.AddComponentParameter(4, "Label", Text(labelKey));
            builder.AddComponentParameter(5, "Value", value);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, setValue));
            builder.AddComponentParameter(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildGridBody(RenderTreeBuilder body)
        {
            body.OpenComponent<GridView>(0);
            // The list is cast to object before being passed as Data. Row virtualization replaces
            // paging here, since Pager is off.
            body.AddComponentParameter(1, "Data", (object)StokDevirDataSource);
            body.AddComponentParameter(2, "style", "height: 55vh;");
            body.AddComponentParameter(3, "VirtualScrollingEnabled", true);
            body.AddComponentParameter(4, "FocusedRowEnabled", true);
            body.AddComponentParameter(5, "ShowFilterRow", true);
            body.AddComponentParameter(6, "ShowRowContextMenu", true);
            body.AddComponentParameter(7, "TextWrapEnabled", false);
            body.AddComponentParameter(8, "Pager", false);
            body.AddAttribute(9, "Columns", (RenderFragment)BuildGridColumns);
            // Runs on every render of the body, so gridDevir follows the current GridView
            // instance.
            body.AddComponentReferenceCapture(10, reference => gridDevir = (GridView)reference);
            body.CloseComponent();
        }

        /// <summary>
        /// A selection column is pinned to the left first, then the data columns. AddColumn wraps
        /// each data column in its own region keyed by the numbers 3–40, so every column's inner
        /// numbering can restart at 0.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<DxGridSelectionColumn>(0);
            columns.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
            columns.AddComponentParameter(2, "Width", "60px");
            columns.CloseComponent();

            AddColumn(columns, 3, "ID", "a_id", visible: false);
            AddColumn(columns, 4, Text("tarih"), "a_tarih");
            AddColumn(columns, 5, Text("evrakadi"), "Evrak_Adi");
            AddColumn(columns, 6, Text("carikodu"), "Musteri_Kodu");
            AddColumn(columns, 7, Text("cariadi"), "Musteri_Adi");
            AddColumn(columns, 8, Text("belgeno"), "Belge_No");
            AddColumn(columns, 9, Text("cikismiktar"), "CMik");
            AddColumn(columns, 10, Text("netbirimfiyat"), "Net_Birim_Fiyat", numeric: true);
            AddColumn(columns, 11, Text("dovizkur"), "a_dkur", numeric: true);
            AddColumn(columns, 12, Text("aciklama"), "Aciklama");
            AddColumn(columns, 13, Text("dovizbirimfiyat"), "dbrmfiy", visible: false, numeric: true);
            AddColumn(columns, 14, Text("belgeparabirimi"), "para_birimi_det", visible: false);
            AddColumn(columns, 15, Text("cikisdeposu"), "", visible: false);
            AddColumn(columns, 16, Text("evrakno"), "Evrak_No", visible: false);
            AddColumn(columns, 17, Text("gc"), "a_gc", visible: false);
            AddColumn(columns, 18, Text("girisdeposu"), "", visible: false);
            AddColumn(columns, 19, Text("guncellemesaati"), "a_mtime", visible: false);
            AddColumn(columns, 20, Text("guncellemetarihi"), "a_mdate", visible: false);
            AddColumn(columns, 21, Text("doviztutar"), "a_dtut", visible: false, numeric: true);
            AddColumn(columns, 22, Text("miktar"), "a_mik", visible: false);
            AddColumn(columns, 23, Text("olusturmasaati"), "a_ctime", visible: false);
            AddColumn(columns, 24, Text("olusturmatarihi"), "a_cdate", visible: false);
            AddColumn(columns, 25, Text("satisparabirimi"), "para_birimi_mas", visible: false);
            AddColumn(columns, 26, Text("subeadi"), "a_sube", visible: false);
            AddColumn(columns, 27, Text("tur"), "a_tur", visible: false);
            AddColumn(columns, 28, Text("tutar"), "a_tutar", visible: false, numeric: true);
            AddColumn(columns, 29, Text("giristutari"), "GTutar", visible: false);
            AddColumn(columns, 30, Text("cikistutar"), "CTutar", visible: false);
            AddColumn(columns, 31, Text("iskontoorani"), "Iskonto_Orani", visible: false);
            AddColumn(columns, 32, Text("iskonto") + " 1", "Iskonto_Orani1", visible: false);
            AddColumn(columns, 33, Text("iskonto") + " 2", "Iskonto_Orani2", visible: false);
            AddColumn(columns, 34, Text("iskonto") + " 3", "Iskonto_Orani3", visible: false);
            AddColumn(columns, 35, Text("iskonto") + " 4", "Iskonto_Orani4", visible: false);
            AddColumn(columns, 36, Text("iskonto") + " 5", "Iskonto_Orani5", visible: false);
            AddColumn(columns, 37, "Dev.K.Miktar", "KMik", visible: false);
            AddColumn(columns, 38, Text("vergidahilnetbirimfiyat"), "bfiyat_net_dahil", visible: false, numeric: true);
            AddColumn(columns, 39, Text("birim"), "a_birim", visible: false);
            AddColumn(columns, 40, Text("girismiktar"), "GMik", visible: false);
        }

        /// <summary>
        /// Visible is set only when it is false, so visible columns keep the grid's default.
        /// Numeric columns get N2 format and right alignment; for example, 1234.5 shows as 1,234.50
        /// under an en-US culture, and the separators follow the current culture. Every column has
        /// a 120px minimum width and an auto width.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName,
            bool visible = true, bool numeric = false)
        {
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
            if (numeric)
            {
                builder.AddComponentParameter(6, "DisplayFormat", "N2");
                builder.AddComponentParameter(7, "TextAlignment", GridTextAlignment.Right);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// First it shows the loading panel and forces a render so the panel appears before the
        /// request. Api.Send returns its result directly rather than a Task, so it is run inside
        /// Task.Run.
        /// </summary>
        protected virtual async Task StokDevirliHareketButton()
        {
            LoadingPanelVisible = true;
            StateHasChanged();
            await Task.Run(() =>
            {

                RequestResultModel<List<StokDevirliHareketModel>> result = Api.Send<List<StokDevirliHareketModel>>(
EndPoints.StokDevirliHareketGet,
new ("id", Hizmet.id + ""),
new ("baslangicTarih", Filter_StartDate.ToString("yyyy-MM-dd")),
new ("bitisTarih", Filter_EndDate.ToString("yyyy-MM-dd")),
new ("cari", Filter_SelectedCari.ToString()),
new ("ambar", Filter_SelectedAmbar.ToString())
);



                // The UI update is sent back to the renderer through InvokeAsync, because
                // component state and StateHasChanged belong on that dispatcher. The task it
                // returns is discarded, so the outer Task.Run can finish before the grid
                // refreshes.
                _ = InvokeAsync(() =>
                {
                    // Success needs both HTTP 200 and DURUM equal to the Basarili message. A 200
                    // response with any other DURUM, or with no Response, takes the error branch.
                    if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                    {
                        // A null ICERIK becomes an empty list, so the grid clears instead of being
                        // given null.
                        StokDevirDataSource = result.Response.ICERIK ?? new List<StokDevirliHareketModel>();
                    }
                    else
                    {
                        // Shows the server's MESAJ when there is one. Otherwise it falls back to
                        // the localized generic error message, which also covers a null Response.
                        Toast?.ShowError(result.Response?.MESAJ ?? Localizer["islemtamamlanirkenhataolustu"]);
                    }
                    // The panel is hidden and the component re-rendered in both branches, so
                    // success and failure end in the same UI state.
                    LoadingPanelVisible = false;
                    StateHasChanged();
                });
            });
        }


        /// <summary>
        /// Closes the parent page's loader only on the first render, after this component's content
        /// has rendered once. Later renders skip it.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                HizmetPage.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
    }
}
