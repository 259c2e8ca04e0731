/*
 * Shows a popup that lists rows from the TeklifBaglaList endpoint for a given tur and cid, lets
 * the user tick rows in a grid, and posts the ticked rows to the TeklifBagla endpoint along with
 * the id, tur, cid, sube_id and depo_id passed to Init. Control flows from Init, which fills
 * DataSource and opens the popup, through BuildRenderTree, BuildBody and BuildColumns, which draw
 * the grid, to the footer button, which calls Aktar. On success Aktar closes the popup and raises
 * OnClose. The pop and grid references are captured during rendering, so Init and Aktar rely on
 * the component having rendered first; until then their null-conditional calls do nothing.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Net.Http;

namespace Client.Pages.SatisDagitim.Siparis
{
    public class TeklifBagla : ComponentBase
    {
        /// <summary>
        /// BuildColumns reads this table. CaptionKey is looked up in Localizer and CaptionSuffix is
        /// appended, so ("isk", " 2", ...) gives the localized isk text followed by " 2". FieldName
        /// binds to a TeklifBaglaList property, Visible false hides the column, and RightAligned
        /// sets right text alignment. Array order is the grid's column order, after the selection
        /// column.
        /// </summary>
        private static readonly (string CaptionKey, string CaptionSuffix, string FieldName, bool Visible, bool RightAligned)[] GridColumns =
        {
            ("sira", "", "sira", true, false),
            ("sira_no", "", "sira_no", false, false),
            ("stokid", "", "stok_id", false, false),
            ("stokkodu", "", "stok_kod", true, false),
            ("stokadi", "", "stok_adi", true, false),
            ("imiktar", "", "islem_birim_miktar", true, false),
            ("ibirim", "", "islem_birim", true, false),
            ("ibirimfiyat", "", "islem_birim_fiyat", true, true),
            ("kdv", "", "kdv_orani", true, false),
            ("isk", "", "iskonto", true, false),
            ("isk", " 1", "iskonto1", false, false),
            ("isk", " 2", "iskonto2", false, false),
            ("isk", " 3", "iskonto3", false, false),
            ("isk", " 4", "iskonto4", false, false),
            ("isk", " 5", "iskonto5", false, false),
            ("satirtutari", "", "satir_tutari", true, true),
            ("iskontotutari", "", "iskonto_tutari", true, true),
            ("kdvtutari", "", "kdv_tutari", true, true),
            ("satiraciklamasi", "", "satir_aciklama", true, false),
            ("anamiktar", "", "miktar", false, false),
            ("anabirim", "", "stok_birim", false, false),
            ("anabrimfiyat", "", "birim_fiyat", false, true),
            ("carpan", "", "islem_birim_carpan", false, false),
            ("satirindirimi", "", "indirim", false, true),
            ("geneliskyuzde", "", "genel_iskonto_orani", false, false),
            ("genelisktotal", "", "genel_iskonto_tutari", false, true),
            ("stoktipi", "", "stok_reftip", false, false),
            ("tur", "", "tur", false, false),
            ("id", "", "id", false, false),
            ("kapananmiktar", "", "kapanan_miktar", false, false),
            ("kalanmiktar", "", "kalan_miktar", false, false),
            ("dovizadi", "", "doviz_adi", false, false),
            ("dovizid", "", "doviz_id", false, false),
            ("dovizkur", "", "doviz_kur", false, true),
            ("doviztutar", "", "doviz_tutari", false, true),
            ("grupid", "", "grup_id", false, false),
            ("grupadi", "", "grup_adi", false, false),
            ("pozkod", "", "pozkod", false, false),
            ("grupadi", "", "grup_adi", false, false),
            ("kdvharictutar", "", "kdv_haric_tutar", false, true),
            ("personel", "", "personel_id", false, false)
        };

        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject]
        private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }
        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject]
        private Client.Services.EnumService EnumService { get; set; }
        [Inject]
        private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }
        [Inject]
        private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        [Parameter]
        public EventCallback OnClose { get; set; }
        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null until the first render.
        /// </summary>
        protected global::Client.Components.General.Popup pop { get; set; }
        /// <summary>
        /// Set by the reference capture in BuildBody and null until the grid has rendered.
        /// </summary>
        protected global::Client.Components.General.GridView grid { get; set; }
        protected global::Client.Components.General.ToastProvider Toast { get; set; }
        /// <summary>
        /// These five values describe the document the rows get linked to. Init stores them and
        /// Aktar copies them into the TeklifBaglaRequest.
        /// </summary>
        protected int tur { get; set; }
        protected int id { get; set; }
        protected int cid { get; set; }
        protected int sube_id { get; set; }
        protected int depo_id { get; set; }
        /// <summary>
        /// Starts empty and Init replaces it. It is not left null, because a null ICERIK falls back
        /// to a new list.
        /// </summary>
        protected List<TeklifBaglaList> DataSource { get; set; } = new List<TeklifBaglaList>();
        /// <summary>
        /// Stores the target context, fetches candidate rows and opens the popup. Only tur and cid
        /// go to the endpoint, as query pairs; id, sube_id and depo_id are kept for Aktar. If the
        /// status is not OK or DURUM is not the success text, the popup stays closed and no message
        /// appears.
        /// </summary>
        public void Init(int id, int tur, int cid, int subeid, int depoid)
        {
            this.id = id;
            this.tur = tur;
            this.cid= cid;
            this.sube_id= subeid;
            this.depo_id= depoid;
            var result = Api.Send<List<TeklifBaglaList>>(EndPoints.TeklifBaglaList, new (string, string)[] { ("tur", tur.ToString()), ("cid", cid.ToString()) });
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                // A null Response also fails this comparison, so the branch needs both a body and
                // the text of NUMARATOR.Basarili.
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    DataSource = result.Response.ICERIK ?? new List<TeklifBaglaList>();
                    // Has no effect if Init runs before the first render, because pop is only
                    // assigned by the reference capture.
                    pop?.Show();
                }
            }
        }
        /// <summary>
        /// Sends the grid's selected rows together with the context stored by Init. The footer
        /// button calls it.
        /// </summary>
        protected void Aktar()
        {
            var list = grid?.GetSelectedDatas<TeklifBaglaList>();
            // Only a null selection stops here; any non-null list the grid returns is sent as it
            // is.
            if (list == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            var obj = new TeklifBaglaRequest()
            {
                baglanacak_belge_tur = this.tur,
                baglanacak_belge_id = this.id,
                baglanacak_cari_id = this.cid,
                baglanacak_depo_id = this.depo_id,
                baglanacak_sube_id = this.sube_id,
                list = list
            };
            // The call expects a bool body, but success is judged from DURUM rather than from that
            // bool.
            var result = Api.Send<bool>(EndPoints.TeklifBagla, obj);
            // A non-OK status shows the generic aktarilirkenhataolustu text. An OK status with a
            // non-success DURUM shows the server's MESAJ, or the generic text when Response or
            // MESAJ is null.
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.Basarili))
                {
                    Toast?.ShowSuccess(Localizer["basariylaaktarildi"]);
                    // Close runs first, then OnClose notifies the parent component.
                    pop?.Close();
                    OnClose.InvokeAsync();
                }
                else
                    Toast?.ShowError(result.Response?.MESAJ ?? Localizer["aktarilirkenhataolustu"]);
            }
            else
                Toast?.ShowError(Localizer["aktarilirkenhataolustu"]);
        }

        /// <summary>
        /// Renders only the Popup. The grid and the button sit in the Body and FooterTemplate
        /// fragments, which ignore their IPopupElementInfo context and just call BuildBody and
        /// BuildFooter.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<global::Client.Components.General.Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "60vh");
            builder.AddAttribute(3, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildBody));
            builder.AddAttribute(4, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildFooter));
            // Assigns pop, which Init uses to show the dialog and Aktar uses to close it.
            builder.AddComponentReferenceCapture(5, value => pop = (global::Client.Components.General.Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps the grid in nested card and row divs. The five CloseElement calls match the five
        /// OpenElement calls in reverse order.
        /// </summary>
        private void BuildBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(4, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "w-100 overflow-hidden");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mx-0");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-12");
            builder.OpenComponent<global::Client.Components.General.GridView>(11);
            // Passes the current DataSource reference, so the list Init assigns reaches the grid
            // when the component renders again.
            builder.AddComponentParameter(12, "Data", (object)DataSource);
            builder.AddComponentParameter(13, "TextWrapEnabled", false);
            builder.AddComponentParameter(14, "Pager", false);
            builder.AddComponentParameter(15, "style", "height: 50vh");
            // With the pager off, virtual scrolling on and a fixed 50vh height, the whole list
            // shows in one scrollable area.
            builder.AddComponentParameter(16, "VirtualScrollingEnabled", true);
            builder.AddAttribute(17, "Columns", (RenderFragment)BuildColumns);
            // Assigns grid, which Aktar queries for the selected rows.
            builder.AddComponentReferenceCapture(18, value => grid = (global::Client.Components.General.GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds the checkbox selection column first, then one data column for each GridColumns
        /// entry, in array order.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "Caption", (string)Localizer["sec"]);
            builder.AddComponentParameter(2, "ShowInColumnChooser", false);
            builder.CloseComponent();
            foreach (var column in GridColumns)
            {
                // Sequence numbers 3 to 9 repeat on every pass of the loop. Blazor accepts this
                // because the numbers mark source positions, not items.
                builder.OpenComponent<DxGridDataColumn>(3);
                builder.AddComponentParameter(4, "Caption", (string)Localizer[column.CaptionKey] + column.CaptionSuffix);
                builder.AddComponentParameter(5, "FieldName", column.FieldName);
                builder.AddComponentParameter(6, "Width", "auto");
                builder.AddComponentParameter(7, "MinWidth", 90);
                // Visible and TextAlignment are added only for entries that ask for them. An entry
                // such as ("sira", ..., true, false) passes neither.
                if (!column.Visible)
                    builder.AddComponentParameter(8, "Visible", false);
                if (column.RightAligned)
                    builder.AddComponentParameter(9, "TextAlignment", GridTextAlignment.Right);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// The footer holds one button whose Click runs Aktar through an EventCallback bound to
        /// this component.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<global::Client.Components.General.QuavinexTooltipButton>(0);
            builder.AddComponentParameter(1, "Text", (string)Localizer["aktar"]);
            builder.AddComponentParameter(2, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Aktar));
            builder.CloseComponent();
        }
    }
}
