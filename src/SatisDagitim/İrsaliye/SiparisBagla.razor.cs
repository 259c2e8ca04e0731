/*
 * Shows a popup grid of order lines filtered by a stock item, an account and a date, and lets the
 * user pick rows to pass back to the parent component. A caller runs Init, which stores the three
 * keys, resets both combo-box filters to 1, loads the rows through the API without awaiting, and
 * shows the popup. The "Ara" button reloads the rows with the current combo values, and the footer
 * button runs Aktar, which closes the popup and sends an (id, tur, sira) triple for each selected
 * row through OnSubmit. DataSource is shared between LoadGridData and the render tree, and the
 * popup and grid references exist only after the first render.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Resources;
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
using System.Linq.Expressions;
using System.Net;
using static Client.Utilities.EndPoints;

namespace Client.Pages.SatisDagitim.İrsaliye
{
    /// <summary>
    /// The UI is built in code in BuildRenderTree rather than in markup, so every element and
    /// attribute carries a hand-written sequence number.
    /// </summary>
    public class SiparisBagla : ComponentBase
    {
        /// <summary>
        /// Replaced only after a successful load; a failed load keeps whatever list was there, and
        /// Init clears it first.
        /// </summary>
        protected List<SiparisBaglaList> DataSource { get; set; } = [];

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] private MessageBoxManager messageBoxManager { get; set; }

        [Inject] private AuthenticationStateProvider authProvider { get; set; }

        [Inject] private HttpClient HttpClient { get; set; }

        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Inject] private EnumService EnumService { get; set; }

        [Inject] private DateTimeService DateTimeService { get; set; }

        [Inject] private IJSRuntime JsRuntime { get; set; }

        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject] private ParametreService parametreler { get; set; }

        [Inject] private NavigationManager Navigation { get; set; }

        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Inject] private ApiService Api { get; set; }

        [Inject] private LoadingManager LoadingManager { get; set; }

        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Receives one tuple per selected grid row, in the order the grid returns the selection.
        /// </summary>
        [Parameter] public EventCallback<List<(int _id, int _tur, int _sira)>> OnSubmit { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until the popup has
        /// rendered once.
        /// </summary>
        protected Popup pop { get; set; }

        protected GridView grid { get; set; }

        protected ToastProvider Toast { get; set; }

        /// <summary>
        /// Sent to the list endpoint as stok_id; cid below is sent as cari_id.
        /// </summary>
        protected int sid { get; set; }

        protected int cid { get; set; }

        /// <summary>
        /// Only its GetDate() part is sent, formatted as yyyy-MM-dd.
        /// </summary>
        protected DateTime tarih { get; set; }

        /*header filter*/
        protected int HeaderFilter_SiparisTur { get; set; }

        /// <summary>
        /// Holds a key from the "baz" combo (1, 2 or 3) and is sent as baz_tur;
        /// HeaderFilter_SiparisTur holds the "tur" combo key, sent as siparis_tur.
        /// </summary>
        protected int HeaderFilter_BazTur { get; set; }

        /// <summary>
        /// Entry point for a caller, so the popup always opens with fresh keys and default filters.
        /// </summary>
        public void Init(int sid, int cid, DateTime tarih)
        {
            // Clearing first means a failed load shows an empty grid instead of rows from an
            // earlier call.
            DataSource = [];
            this.cid = cid;
            this.sid = sid;
            this.tarih = tarih;
            // Both filters return to key 1 on every opening, whatever the user chose last time.
            HeaderFilter_SiparisTur = 1;
            HeaderFilter_BazTur = 1;

            LoadGridData();
            // If the popup has not rendered yet, pop is null and nothing is shown.
            pop?.Show();
        }

        /// <summary>
        /// Runs synchronously. The filters are sent as their integer keys, so a "tur" choice of
        /// "kapanan" sends siparis_tur=2.
        /// </summary>
        protected void LoadGridData()
        {
            (string key, string val)[] prms = [
                ("tarih", tarih.GetDate().ToString("yyyy-MM-dd")),("cari_id", cid.ToString()),("stok_id", sid.ToString()),
                ("siparis_tur", HeaderFilter_SiparisTur.ToString()), ("baz_tur", HeaderFilter_BazTur.ToString())];
            RequestResultModel<List<SiparisBaglaList>> resultModel = Api.Send<List<SiparisBaglaList>>(EndPoints.SiparisBaglaList, prms);
            // Rows are taken only when the HTTP status is OK and the response's DURUM equals the
            // message for NUMARATOR.EVET; otherwise DataSource and the screen stay as they were.
            if (resultModel.Status == HttpStatusCode.OK)
            {
                if (resultModel.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.EVET))
                {
                    // A null ICERIK becomes an empty list, so the grid never receives null.
                    DataSource = resultModel.Response.ICERIK ?? [];
                    // Needed because Init can run from outside this component's own event
                    // handlers, where Blazor would not re-render it by itself.
                    StateHasChanged();
                }
            }
            return;
        }

        /// <summary>
        /// Aktar is bound to the footer button.
        /// </summary>
        protected async Task Aktar()
        {
            var fdata = grid?.GetSelectedDatas<SiparisBaglaList>();
            // Only a null selection result stops here with the "satirseciniz" error toast.
            if (fdata == null)
            {
                Toast?.ShowError(Localizer["satirseciniz"]);
                return;
            }
            List<(int _id, int _tur, int _sira)> d = [];
            var data = grid?.GetSelectedDatas<SiparisBaglaList>();
            if (data != null)
            {
                // Each selected row adds its id, tur and sira in the same order as the tuple
                // fields in OnSubmit.
                foreach (var dt in data)
                {
                    d.Add((dt.id, dt.tur, dt.sira));
                }
            }
            // The popup is closed before the parent's callback runs.
            pop?.Close();
            // Without a bound handler, the selection is built and the popup closes, but nothing is
            // reported.
            if (OnSubmit.HasDelegate)
            {
                await OnSubmit.InvokeAsync(d);
            }
        }

        /// <summary>
        /// The sequence numbers must stay constant and unique within each builder, because Blazor
        /// uses them to match elements between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "60vh");
            // The Body fragment ignores its popup context and draws the filter row, the search
            // button and the grid.
            builder.AddAttribute(3, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenElement(4, "div");
                body.AddAttribute(5, "class", "card mb-2");

                body.OpenElement(6, "div");
                body.AddAttribute(7, "class", "row mt-4 mx-2");

                body.OpenElement(8, "div");
                body.AddAttribute(9, "class", "col-12 d-flex flex-wrap flex-column flex-md-row fs-7 mt-4");

                // The combo lists KeyValuePair items, shows Value and binds Key, so the bound
                // field always holds the integer key.
                body.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(10);
                body.AddComponentParameter(11, "InfoTooltip", (string)Localizer["tooltip_satisdagitim_siparisbagla_baz"]);
                body.AddComponentParameter(12, "Label", (string)Localizer["baz"]);
                body.AddComponentParameter(13, "AllowSearch", false);
                body.AddComponentParameter(14, "AllowNull", false);
                body.AddComponentParameter(15, "TextFieldName", "Value");
                body.AddComponentParameter(16, "ValueFieldName", "Key");
                // Keys 1 to 3 are exactly the values LoadGridData sends as baz_tur.
                body.AddComponentParameter(17, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
                {
                    { 1, Localizer["stokbazinda"] },
                    { 2, Localizer["cari bazinda"] },
                    { 3, Localizer["stokcari bazinda"] }
                });
                body.AddComponentParameter(18, "DivCssClass", "align-items-center d-flex p-2 w-100");
                body.AddComponentParameter(19, "CssClass", "align-items-center d-flex p-2 w-100");
                // Value, ValueChanged and ValueExpression together form a two-way binding. A
                // change only updates the field; rows reload only when "Ara" is clicked.
                body.AddComponentParameter(20, "Value", HeaderFilter_BazTur);
                body.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<int>(this, value => HeaderFilter_BazTur = value));
                body.AddComponentParameter(22, "ValueExpression", (Expression<Func<int>>)(() => HeaderFilter_BazTur));
                body.CloseComponent();

                body.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(24);
                body.AddComponentParameter(25, "InfoTooltip", (string)Localizer["tooltip_satisdagitim_siparisbagla_tur"]);
                body.AddComponentParameter(26, "Label", (string)Localizer["tur"]);
                body.AddComponentParameter(27, "AllowSearch", false);
                body.AddComponentParameter(28, "AllowNull", false);
                body.AddComponentParameter(29, "TextFieldName", "Value");
                body.AddComponentParameter(30, "ValueFieldName", "Key");
                // Keys 1 (bekleyen), 2 (kapanan) and 3 (tum) are sent as siparis_tur.
                body.AddComponentParameter(31, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string>
                {
                    { 1, Localizer["bekleyen"] },
                    { 2, Localizer["kapanan"] },
                    { 3, Localizer["tum"] }
                });
                body.AddComponentParameter(32, "DivCssClass", "align-items-center d-flex p-2 w-100");
                body.AddComponentParameter(33, "CssClass", "align-items-center d-flex p-2 w-100");
                body.AddComponentParameter(34, "Value", HeaderFilter_SiparisTur);
                body.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<int>(this, value => HeaderFilter_SiparisTur = value));
                body.AddComponentParameter(36, "ValueExpression", (Expression<Func<int>>)(() => HeaderFilter_SiparisTur));
                body.CloseComponent();

                body.CloseElement();

                body.OpenElement(38, "div");
                body.AddAttribute(39, "class", "align-items-center d-flex p-2 w-100");
                body.OpenComponent<DxButton>(40);
                body.AddComponentParameter(41, "Text", "Ara");
                body.AddComponentParameter(42, "IconCssClass", "fas fa-magnifying-glass");
                // LoadGridData is passed directly as the click handler, so the search uses
                // whatever the two combos hold at that moment.
                body.AddComponentParameter(43, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                body.CloseComponent();
                body.CloseElement();

                body.CloseElement();

                body.OpenElement(45, "div");
                body.AddAttribute(46, "class", "border-light flex-row h-100 mx-0 p-3");
                body.AddAttribute(47, "style", "border-start-start-radius: 0px;");
                body.OpenElement(48, "div");
                body.AddAttribute(49, "class", "w-100 overflow-hidden");
                body.OpenElement(50, "div");
                body.AddAttribute(51, "class", "row mx-0");
                body.OpenElement(52, "div");
                body.AddAttribute(53, "class", "col-12");

                body.OpenComponent<GridView>(54);
                // After each load the grid receives a new list instance, because LoadGridData
                // replaces DataSource instead of changing it in place.
                body.AddComponentParameter(55, "Data", (object)DataSource);
                body.AddComponentParameter(56, "style", "height: 70vh; width: 100%;");
                body.AddComponentParameter(57, "AllowSelectRowByClick", true);
                body.AddComponentParameter(58, "FocusedRowEnabled", true);
                body.AddComponentParameter(59, "ShowFilterRow", true);
                body.AddComponentParameter(60, "ShowRowContextMenu", true);
                body.AddComponentParameter(61, "TextWrapEnabled", false);
                body.AddAttribute(62, "Columns", (RenderFragment)BuildGridColumns);
                // The captured grid reference is what Aktar uses to read the selected rows.
                body.AddComponentReferenceCapture(63, value => grid = (GridView)value);
                body.CloseComponent();

                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
                body.CloseElement();
            }));
            // The footer holds only the transfer button, which calls Aktar.
            builder.AddAttribute(64, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(65);
                footer.AddComponentParameter(66, "Text", (string)Localizer["aktar"]);
                footer.AddComponentParameter(67, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Aktar));
                footer.CloseComponent();
            }));
            // Stores the popup instance so that Init can show it and Aktar can close it.
            builder.AddComponentReferenceCapture(68, value => pop = (Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// The selection column uses sequences 0 to 2, and data columns start at multiples of 10,
        /// so AddDataColumn's offsets from +1 to +6 never overlap the next column.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<DxGridSelectionColumn>(0);
            columns.AddComponentParameter(1, "Caption", (string)Localizer["sec"]);
            columns.AddComponentParameter(2, "ShowInColumnChooser", false);
            columns.CloseComponent();

            // The hidden columns stay in the grid, so they can still be shown later, while Aktar
            // reads tur, id and sira from the row objects themselves.
            AddDataColumn(columns, 10, Localizer["tur"], "tur", visible: false);
            AddDataColumn(columns, 20, Localizer["id"], "id", visible: false);
            AddDataColumn(columns, 30, Localizer["sira"], "sira");
            AddDataColumn(columns, 40, Localizer["sirano"], "sira_no", visible: false);
            AddDataColumn(columns, 50, Localizer["tarih"], "tarih", visible: false);
            AddDataColumn(columns, 60, Localizer["stokkodu"], "stok_kod");
            AddDataColumn(columns, 70, Localizer["stokadi"], "stok_adi");
            AddDataColumn(columns, 80, Localizer["miktar"], "miktar");
            AddDataColumn(columns, 90, Localizer["kapanan"], "kapanan");
            AddDataColumn(columns, 100, Localizer["kalan"], "kalan");
            AddDataColumn(columns, 110, Localizer["carikodu"], "cari_kod");
            AddDataColumn(columns, 120, Localizer["cariadi"], "cari_adi");
            AddDataColumn(columns, 130, Localizer["yazar"], "yazar", visible: false);
            AddDataColumn(columns, 140, Localizer["yayinevi"], "yayinevi", visible: false);
            AddDataColumn(columns, 150, Localizer["telefon"], "tel", visible: false);
            AddDataColumn(columns, 160, Localizer["aciklama"], "aciklama");
            // alignRight sets right text alignment; only some of the monetary and rate columns use
            // it.
            AddDataColumn(columns, 170, Localizer["fiyat"], "birim_fiyat", alignRight: true);
            AddDataColumn(columns, 180, Localizer["kdvyuzde"], "kdv");
            // The discount captions are built by adding a suffix to the localized "isk" text, so
            // for example "isk" becomes "isk %" or "isk 1%".
            AddDataColumn(columns, 190, Localizer["isk"] + " %", "iskonto");
            AddDataColumn(columns, 200, Localizer["belgeno"], "belge_no");
            AddDataColumn(columns, 210, Localizer["isk"] + " 1%", "iskonto1", visible: false);
            AddDataColumn(columns, 220, Localizer["isk"] + " 2%", "iskonto2", visible: false);
            AddDataColumn(columns, 230, Localizer["isk"] + " 3%", "iskonto3", visible: false);
            AddDataColumn(columns, 240, Localizer["isk"] + " 4%", "iskonto4", visible: false);
            AddDataColumn(columns, 250, Localizer["isk"] + " 5%", "iskonto5", visible: false);
            AddDataColumn(columns, 260, Localizer["depoadi"], "depo_adi", visible: false);
            AddDataColumn(columns, 270, Localizer["depoid"], "depo_id", visible: false);
            AddDataColumn(columns, 280, Localizer["rezdepoid"], "cikis_depo_id", visible: false);
            AddDataColumn(columns, 290, Localizer["doviztur"], "doviz_id", visible: false);
            AddDataColumn(columns, 300, Localizer["dovizkur"], "doviz_kur", visible: false, alignRight: true);
            AddDataColumn(columns, 310, Localizer["tutar"], "tutar", visible: false);
            AddDataColumn(columns, 320, Localizer["iskontotutari"], "tutar", visible: false, alignRight: true);
            AddDataColumn(columns, 330, Localizer["giskyuzde"], "genel_iskonto_oran", visible: false);
            AddDataColumn(columns, 340, Localizer["giskTut"], "genel_iskonto_tutar", visible: false, alignRight: true);
            AddDataColumn(columns, 350, Localizer["tevkifattutari"], "kdv_tevkifat_tutar", visible: false, alignRight: true);
            AddDataColumn(columns, 360, Localizer["tevkifatorani"], "kdv_tevkifat_oran", visible: false);
        }

        /// <summary>
        /// Each column takes sequences from sequence to sequence+6. For example, 170 with
        /// alignRight uses 170 to 175, with TextAlignment at 174.
        /// </summary>
        private static void AddDataColumn(RenderTreeBuilder columns, int sequence, string caption, string fieldName, bool visible = true, bool alignRight = false)
        {
            columns.OpenComponent<DxGridDataColumn>(sequence);
            columns.AddComponentParameter(sequence + 1, "Caption", caption);
            columns.AddComponentParameter(sequence + 2, "FieldName", fieldName);
            columns.AddComponentParameter(sequence + 3, "Width", "auto");
            // Optional parameters keep fixed offsets even when they are skipped, so the same
            // attribute always has the same sequence number between renders.
            if (alignRight)
            {
                columns.AddComponentParameter(sequence + 4, "TextAlignment", GridTextAlignment.Right);
            }
            // Width is "auto", but a column never narrows below 90.
            columns.AddComponentParameter(sequence + 5, "MinWidth", 90);
            // Visible is set only when it is false, so the grid's default applies otherwise.
            if (!visible)
            {
                columns.AddComponentParameter(sequence + 6, "Visible", false);
            }
            columns.CloseComponent();
        }
    }
}
