/*
 * A popup component fetches record counts for a given type and filter list, appends a grand-total
 * row, and shows the rows in a grid. Init is the entry point: it stores tur, calls the API without
 * awaiting, and on success fills dataSource and opens the popup; otherwise it shows an error
 * toast. BuildRenderTree creates the popup and toast and captures references to them, so popup and
 * Toast stay null until the first render, and the null-conditional calls skip them before that.
 * Which columns appear depends on tur.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;

namespace Client.Pages.SatisDagitim.Components
{
    public class KayitSayisi : ComponentBase
    {
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        protected Client.Components.General.ToastProvider Toast { get; set; } = null!;
        protected Popup popup = null!;
        protected Client.Components.General.GridView grid = null!;
        /// <summary>
        /// The same list instance is passed to the grid as Data, so rows added to it are shown on
        /// the grid's next render.
        /// </summary>
        public List<KayitSayisiModel> dataSource { get; set; } = [];
        public string tur { get; set; }

        /// <summary>
        /// Init must be called by the owner after this component has rendered; until then the popup
        /// and toast references are unset.
        /// </summary>
        public void Init(string tur, List<Filtre> filters)
        {
            this.tur = tur;
            // This re-render lets RenderColumns rebuild the column set for the new tur before data
            // arrives.
            StateHasChanged();
            // The filters are sent as a JSON string inside the request body, not as a nested
            // object, and Send's result is used directly without await.
            var sonuc = Api.Send<List<KayitSayisiModel>>(Client.Utilities.EndPoints.GetKayitSayisi, new
            {
                tur = tur,
                filters = JsonConvert.SerializeObject(filters)
            });
            if (sonuc.Status == System.Net.HttpStatusCode.OK)
            {
                // Success needs both a completed DURUM value and a non-null ICERIK. An OK HTTP
                // status with any other DURUM also falls through to the error toast below.
                if (sonuc.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Tamamlandı) && sonuc.Response.ICERIK != null)
                {
                    dataSource = sonuc.Response.ICERIK;
                    StateHasChanged();
                    popup?.Show();

                    // Each Sum runs before Add, so the totals row never counts itself. For
                    // example, rows with kayit_sayisi 3 and 5 give a totals row of 8.
                    dataSource.Add(new KayitSayisiModel()
                    {
                        belge_turu = "Genel Toplamlar",
                        kayit_sayisi = dataSource.Sum(x => x.kayit_sayisi),
                        kumulatif_toplam = dataSource.Sum(x => x.kumulatif_toplam),
                        kumulatif_toplam2 = dataSource.Sum(x => x.kumulatif_toplam2)
                    }
                    );
                    // This return skips the error toast, which is reached only on failure.
                    return;
                }
            }
            // The server's MESAJ is preferred. A localized generic message is used when the
            // response or its message is null.
            Toast?.ShowError(sonuc.Response?.MESAJ ?? Localizer["birhataolustu"]);
        }

        /// <summary>
        /// The totals row is found only by its belge_turu text, which must match the label set in
        /// Init exactly. Any data row with that same text would also get the top border.
        /// </summary>
        protected void Grid_CustomizeElement(DevExpress.Blazor.GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == DevExpress.Blazor.GridElementType.DataRow)
            {
                string belgeTuru = (string)e.Grid.GetRowValue(e.VisibleIndex, "belge_turu");
                if (belgeTuru == "Genel Toplamlar")
                {
                    e.CssClass = "border-top-3";
                }
            }

        }

        /// <summary>
        /// The sequence numbers are fixed constants so that Blazor's diffing can match frames
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "50vh");
            builder.AddComponentParameter(3, "HeaderText", (string)Localizer["kayitsayisi"]);
            // The popup's context argument is ignored, and the body and footer are rendered from
            // this component's own state.
            builder.AddComponentParameter(4, "Body", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => RenderBody));
            builder.AddComponentParameter(5, "FooterTemplate", (RenderFragment<DevExpress.Blazor.IPopupElementInfo>)(context => RenderFooter));
            // The captured reference is what Init uses to open the popup and the footer button
            // uses to close it.
            builder.AddComponentReferenceCapture(6, value => popup = (Popup)value);
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.General.ToastProvider>(7);
            builder.AddComponentReferenceCapture(8, value => Toast = (Client.Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-12");

            // The grid turns off paging and uses virtual scrolling at a fixed 50vh height, so
            // every row, the totals row included, sits in one scrollable list.
            builder.OpenComponent<Client.Components.General.GridView>(9);
            builder.AddComponentParameter(10, "FocusedRowEnabled", true);
            builder.AddComponentParameter(11, "Data", (object)dataSource);
            builder.AddComponentParameter(12, "TextWrapEnabled", false);
            builder.AddComponentParameter(13, "Pager", false);
            builder.AddComponentParameter(14, "style", "height: 50vh");
            builder.AddComponentParameter(15, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(16, "CustomizeElement", (Action<DevExpress.Blazor.GridCustomizeElementEventArgs>)Grid_CustomizeElement);
            builder.AddComponentParameter(17, "Columns", (RenderFragment)RenderColumns);
            builder.AddComponentReferenceCapture(18, value => grid = (Client.Components.General.GridView)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderColumns(RenderTreeBuilder builder)
        {
            AddColumn(builder, 0, Localizer["belgeturu"], "belge_turu", false);
            AddColumn(builder, 1, Localizer["kayitsayisi"], "kayit_sayisi", false);
            // For CISVIR, kumulatif_toplam and kumulatif_toplam2 each get their own column. Any
            // other tur shows only kumulatif_toplam, and kumulatif_toplam2 is left out.
            if (tur == "CISVIR")
            {
                // The branches use distinct sequence numbers (2–3 against 4) so the diff does not
                // reuse a column from the other branch.
                AddColumn(builder, 2, Localizer["borckumulatiftoplam"], "kumulatif_toplam", true);
                AddColumn(builder, 3, Localizer["alacakkumulatiftoplam"], "kumulatif_toplam2", true);
            }
            else
            {
                AddColumn(builder, 4, Localizer["kumulatiftoplam"], "kumulatif_toplam", true);
            }
        }

        private static void AddColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool alignRight)
        {
            // Each region gets its own sequence scope, so the inner numbers 0–5 can repeat on
            // every AddColumn call without clashing.
            builder.OpenRegion(sequence);
            builder.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "Width", "auto");
            builder.AddComponentParameter(4, "MinWidth", 90);
            // Only the cumulative total columns are right-aligned; the others keep the grid's
            // default alignment.
            if (alignRight)
            {
                builder.AddComponentParameter(5, "TextAlignment", DevExpress.Blazor.GridTextAlignment.Right);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<QuavinexTooltipButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", DevExpress.Blazor.ButtonRenderStyle.Primary);
            builder.AddComponentParameter(2, "Text", (string)Localizer["kapat"]);
            builder.AddComponentParameter(3, "CssClass", "btn btn-light-danger btn-sm");
            // The Close button hides the popup through the captured reference. dataSource is not
            // cleared here, and the next Init call replaces it.
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)(() => popup?.Close())));
            builder.CloseComponent();
        }
    }
}
