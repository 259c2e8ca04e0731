/*
 * Renders a document-tracking panel for a current account: a row with add and delete tooltip
 * buttons above a grid of that account's document records. During initialization it checks an edit
 * permission to decide whether the add button is enabled. If a Cari model was passed, it then
 * loads that account's documents through the API and puts them in the list bound to the grid.
 * After the first render it asks the parent Page to close its loader.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public class Cari_DokumanTakibi : ComponentBase
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = default!;
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; } = default!;
        [Inject] NavigationManager Navigation { get; set; } = default!;
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        private GridView gridDokuman = default!;
        /// <summary>
        /// Starts as true and becomes false only when the user lacks the edit permission. It is
        /// passed as the add button's Enabled value.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public Cari Page { get; set; }
        protected List<CariDokumanModel> CariDokumanDataSource = new();

        /// <summary>
        /// Shared by the add and delete buttons so both render with the same size and styling.
        /// </summary>
        private const string ButtonCssClass = "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        /// <summary>
        /// Each entry holds the localizer key for the column caption, the CariDokumanModel field
        /// the column binds to, and an optional width. A null width means Width is not set at all,
        /// as for the tarih column.
        /// </summary>
        private static readonly (string Caption, string FieldName, string Width)[] DokumanColumns =
        {
            ("tarih", "a_tarih", null),
            ("grupadi", "gaadi", "auto"),
            ("dokumanadi", "a_adi", "auto"),
            ("dokumanno", "a_no", "auto"),
            ("aciklama", "a_ack", "auto"),
            ("asildosya", "a_s_dosya", "auto"),
            ("arsivkopyasi", "a_i_dosya", "auto"),
        };

        /// <summary>
        /// Builds the markup by hand with fixed sequence numbers. Each open call here is matched by
        /// a close call further down.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "m-auto d-flex mb-2");

            // The add button is enabled only while BelgeKilit is true. No click handler is
            // attached to it here.
            builder.OpenComponent<QuavinexTooltipButton>(15);
            builder.AddComponentParameter(16, "TooltipText", (string)Localizer["ekle"]);
            builder.AddComponentParameter(17, "CssClass", ButtonCssClass);
            builder.AddComponentParameter(18, "IconCssClass", "fas fa-plus");
            builder.AddComponentParameter(19, "Enabled", BelgeKilit);
            builder.CloseComponent();

            // Enabled is passed as a constant false, so the delete button always renders disabled.
            builder.OpenComponent<QuavinexTooltipButton>(21);
            builder.AddComponentParameter(22, "TooltipText", (string)Localizer["sil"]);
            builder.AddComponentParameter(23, "CssClass", ButtonCssClass);
            builder.AddComponentParameter(24, "IconCssClass", "fas fa-trash-alt");
            builder.AddComponentParameter(25, "Enabled", false);
            builder.CloseComponent();

            builder.CloseElement();

            // The columns fragment uses its own builder, so its sequence numbers start again at 0.
            // Each column reuses numbers 0 to 4 on every pass of the loop.
            RenderFragment columns = columnBuilder =>
            {
                foreach (var column in DokumanColumns)
                {
                    columnBuilder.OpenComponent<DxGridDataColumn>(0);
                    columnBuilder.AddComponentParameter(1, "Caption", (string)Localizer[column.Caption]);
                    columnBuilder.AddComponentParameter(2, "FieldName", column.FieldName);
                    columnBuilder.AddComponentParameter(3, "MinWidth", 120);
                    // Example: the tarih entry has a null width, so that column gets only MinWidth
                    // 120. The other entries get Width "auto" as well.
                    if (column.Width != null)
                    {
                        columnBuilder.AddComponentParameter(4, "Width", column.Width);
                    }
                    columnBuilder.CloseComponent();
                }
            };

            builder.OpenComponent<GridView>(27);
            // Passes the current list reference. OnInitializedAsync may replace the list, and the
            // next render then hands the new list to the grid.
            builder.AddComponentParameter(28, "Data", (object)CariDokumanDataSource);
            builder.AddComponentParameter(29, "style", "height: 30vh;");
            builder.AddComponentParameter(30, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(31, "FocusedRowEnabled", true);
            builder.AddComponentParameter(32, "ShowFilterRow", true);
            builder.AddComponentParameter(33, "ShowRowContextMenu", true);
            builder.AddComponentParameter(34, "TextWrapEnabled", false);
            builder.AddComponentParameter(35, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(36, "Pager", false);
            builder.AddAttribute(37, "Columns", columns);
            // Keeps the rendered GridView instance in gridDokuman once the component has been
            // rendered.
            builder.AddComponentReferenceCapture(78, value => gridDokuman = (GridView)value);
            builder.CloseComponent();

            // Closes the six divs opened at the top of the method. The button row div was already
            // closed before the grid.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // The check runs before any data is loaded, so the add button's state is settled by
            // the first render.
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
            {
                BelgeKilit = false;
            }
            
            // With no Cari, no request is made and the grid shows the initial empty list.
            if (Cari is not null)
            {

                // Passes the account id as the a_id parameter. The returned result is read
                // directly, with no await.
                var docResult = Api.Send<List<CariDokumanModel>>(EndPoints.CariDokumanGet, ("a_id", Cari.id.ToString()));
                // The list is replaced only when the HTTP status is OK and DURUM equals the
                // success message. Otherwise the previous contents stay in place.
                if (docResult.Status == System.Net.HttpStatusCode.OK)
                {
                    if (docResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Sucsess))
                    {
                        // A null ICERIK becomes an empty list, so the grid is never handed null.
                        CariDokumanDataSource = docResult.Response.ICERIK ?? new List<CariDokumanModel>();
                    }
                }
            }
        }

        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs only once, after the first render. It calls CloseLoader on Page, so the Page
            // parameter has to be set.
            if (firstRender)
            {
                Page.CloseLoader();
            }

            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
