/*
 * Shows a tab page that fetches orders for a date range into a DevExpress-based grid, lets the
 * user select rows, and posts the selected orders with a chosen branch and warehouse to a second
 * endpoint. The render tree is written by hand. Header date edits set the filter fields, and the
 * find or refresh button runs SiparisGet, which replaces the grid's data source. The document
 * button opens a popup only when rows are selected, and the popup's send button runs EfaturaGonder
 * with the SubeId and DepoId bound to its select boxes. The grid, message box and detail popup are
 * reached through component references captured during rendering, so the handlers rely on a
 * completed first render.
 */
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Extensions;
using QUAVINEXModels.JSModel;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.PobolModel;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.Columns;
using QUAVINEXModels.Models.Crud;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Collections.Generic;

namespace Client.Pages.Pobol
{
    /// <summary>
    /// Implements ITabLayoutPage so the tab layout can host it, and IDisposable with an empty
    /// Dispose. SinglePage is fixed to true.
    /// </summary>
    public class PobolOrder : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Backing store for FooterFragment; the property's getter and setter pass the value
        /// through unchanged.
        /// </summary>
        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        /// <summary>
        /// Assigned by the reference capture at sequence 339 in BuildRenderTree, so it is null
        /// until the first render completes; that is why every call goes through the ?. operator.
        /// </summary>
        private MessageBox MessageBox;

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
        [Inject] private IKTTheme KTTheme { get; set; }
        /// <summary>
        /// The Turkish default only lasts until OnInitializedAsync replaces it with the localized
        /// "pobolsiparisler" text.
        /// </summary>
        public string Title { get; set; } = "Pobol Siparişler";
        public string Id { get; set; } = "pobol_siparisler";
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Standart;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }
        public bool FromPopup { get; set; }
        private string message = "";
        public List<SubeModel> Filter_SubeList { get; set; } = new();
        protected IEnumerable<MaxIdModel> Filter_FaturaTurId { get; set; }
        /// <summary>
        /// Bound to the GridView's Data parameter in BuildGridBody. SiparisGet replaces the whole
        /// list rather than editing it, and a null response payload becomes an empty list.
        /// </summary>
        protected List<ApiOrderDatum> OrderListResponseDataSource = new();
        protected virtual ApiOrderDatum ModelObject { get; set; } = new();
        /// <summary>
        /// Starts at 1 and is overwritten with the signed-in user's value after the first render.
        /// It is also two-way bound to the popup's branch select box, and EfaturaGonder sends null
        /// as 0. DepoId below follows the same rules for the warehouse box.
        /// </summary>
        public int? SubeId { get; set; } = 1;
        public int? DepoId { get; set; } = 1;

        /// <summary>
        /// Two-way bound to the LoadingPanelComponent's Visible parameter. SiparisGet and
        /// EfaturaGonder show progress through LoadingManager instead of this flag.
        /// </summary>
        private bool LoadingPanelVisible { get; set; }

        public void Dispose()
        {
        }
        /// <summary>
        /// Captured at sequence 316 in BuildGridBody, so it is null before the first render; most
        /// uses go through ?.
        /// </summary>
        private GridView grid { get; set; }
        /// <summary>
        /// Captured from the PobolOrderPopUp instance in BuildRenderTree; gridDoubleClickedRow
        /// calls Init on it.
        /// </summary>
        private PobolOrderPopUp PobolOrderPopupComponent { get; set; }
        /// <summary>
        /// Both filter dates default to the current moment, but SiparisGet uses only their date
        /// part, so the first search covers today from 0:00 to 23:59.
        /// </summary>
        DateTime HeaderFilter_StartDate { get; set; } = DateTime.Now;
        DateTime HeaderFilter_EndDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Drives the DxPopup's Visible parameter. PopupShowFatura sets it, and the Cancel button,
        /// EfaturaGonder and the popup's own VisibleChanged clear it.
        /// </summary>
        private bool IsPopupVisible { get; set; }
        /// <summary>
        /// Acts as a gate before the send popup. If the grid is missing or has no selected rows,
        /// the list is empty and an info box asks the user to select orders. Otherwise only the
        /// visibility flag is set, and the next render shows the popup.
        /// </summary>
        protected virtual async Task PopupShowFatura()
        {
            var selectedModels = grid?.SelectedDataItems?.Cast<ApiOrderDatum>().ToList() ?? new List<ApiOrderDatum>();

            if (selectedModels.Count == 0)
            {
                await MessageBox?.ShowInfo(Localizer["siparisaktarmakicinsecimyapiniz"], "Bilgi");
            }
            else
            {
                IsPopupVisible = true;
            }
        }
        /// <summary>
        /// Runs before the first render, so the tab shows the localized title from the start.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            Title = Localizer["pobolsiparisler"];
        }
        /// <summary>
        /// The user's branch and warehouse are read only after the first render. The cast fails
        /// with InvalidCastException if the injected provider is not a CustomAuthStateProvider. The
        /// extra StateHasChanged makes the popup's select boxes show the new values.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                var userFrm = ((CustomAuthStateProvider)authProvider).UserFrm;
                SubeId = userFrm.SubeId;
                DepoId = userFrm.DepoId;
                await InvokeAsync(StateHasChanged);
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Clears any previous selection so rows picked from an older result cannot be sent after
        /// the list is replaced.
        /// </summary>
        protected virtual async Task SiparisGet()
        {
            grid?.ClearSelection();
            grid?.DeselectAllAsync();
            // The date filter is sent as one range string. A one-day filter gives "dd/MM/yyyy 0:00
            // - dd/MM/yyyy 23:59" with the same day on both sides. In .NET format strings the "/"
            // becomes the current culture's date separator.
            PobolApiOrdersRequestModel orderList = new PobolApiOrdersRequestModel()
            {
                orderdate = $"{HeaderFilter_StartDate:dd/MM/yyyy} 0:00 - {HeaderFilter_EndDate:dd/MM/yyyy} 23:59",
                page = 1,
                parentid = 0,
                perpage = -1
            };
            // The overlay is shown before the request and hidden after it. Api.Send returns its
            // result directly, without an await.
            await LoadingManager.Show();
            RequestResultModel<PobolApiOrdersModel> result = Api.Send<PobolApiOrdersModel>(EndPoints.PobolOrdersList, orderList);

            await Task.Delay(50);
            await LoadingManager.Hide();
            // Success needs both HTTP 200 and a DURUM string equal to the message of
            // NUMARATOR.fatura. A null Response fails the second test and falls through to the
            // error branch.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.fatura))
            {
                OrderListResponseDataSource = result.Response.ICERIK.data ?? new List<ApiOrderDatum>(); ;
                // Renders once so the grid receives the new Data, waits 100 ms, then sets
                // ItemCount to the row count and renders again. Each step depends on the one
                // before it.
                StateHasChanged();
                await Task.Delay(100);
                grid.ItemCount = OrderListResponseDataSource.Count;
                StateHasChanged();
            }
            else
            {
                // Prefers the server's MESAJ text and falls back to the localized generic error
                // message when the response or its message is null.
                DialogResult dialogResult = await MessageBox?.ShowError((result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]), "Hata");
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Hides the popup first, then posts every selected row together with onay set to true and
        /// the chosen branch and warehouse.
        /// </summary>
        protected virtual async Task EfaturaGonder()
        {
            IsPopupVisible = false;
            // With no grid the list is null, and that null is passed on as order_list.
            var selectedModels =  grid?.SelectedDataItems?.Cast<ApiOrderDatum>().ToList();

            PobolToR1RequestModel model = new PobolToR1RequestModel { order_list = selectedModels, onay = true, sube_id = SubeId ?? 0, ambar_id = DepoId ?? 0 };
            await LoadingManager.Show();
            RequestResultModel<List<R1ToPobolResponseModel>> result = Api.Send<List<R1ToPobolResponseModel>>(EndPoints.PobolOrderToR1, model);

            await Task.Delay(50);
            await LoadingManager.Hide();
            // Besides the checks made in SiparisGet, success here also needs a non-null ICERIK
            // list of results, one per order.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.fatura) && result.Response.ICERIK != null)
            {
                // Collects the message of each result whose durum is false. For example, if three
                // orders are sent and one fails, one error box shows that single message, and no
                // success box appears.
                var falseItems = result.Response.ICERIK.Where(x => !x.durum).Select(x => x.message).ToList();

                if (falseItems.Count > 0)
                {
                    // Several failure messages are joined with blank lines between them. This call
                    // is not awaited, so the method goes on to reload the grid while the box is
                    // open.
                    MessageBox?.ShowError(string.Join("\n\n", falseItems), "Hata");
                }
                else
                {
                    await InvokeAsync(StateHasChanged);
                    DialogResult dialogResult = await MessageBox?.ShowSuccess((Localizer["islembasariiletamalandi"]), "Başarılı");

                }

            }
            else
            {
                DialogResult dialogResult = await MessageBox?.ShowError((result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]), "Hata");
                await InvokeAsync(StateHasChanged);
            }

            // Runs on every outcome, success or failure, after the message box call.
            grid?.Reload();
        }
        /// <summary>
        /// Opens the detail popup for the double-clicked row. A null data item ends the method, and
        /// only the order's first entry in items is passed to Init; an empty items list makes that
        /// index throw.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
            var selectedModel = (ApiOrderDatum)grid?.GetDataItem(e.VisibleIndex);
            if (selectedModel == null)
                return;
            await PobolOrderPopupComponent.Init(selectedModel.items[0]);

        }

        /// <summary>
        /// Highlights each data row whose "transfer" field is true with the "success" CSS class.
        /// The value is cast straight to bool, so a null in that field throws.
        /// </summary>
        private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == GridElementType.DataRow)
            {
                var transfer = (bool)e.Grid.GetRowValue(e.VisibleIndex, "transfer");
                if(transfer)
                    GridHelper.ApplyCssClass(e, "success");
            }
        }

        /// <summary>
        /// Describes one grid column. Caption is a localizer key, FieldName is the bound data
        /// field, and the defaults give a visible, left-aligned, unsorted column.
        /// </summary>
        private readonly record struct OrderColumn(string Caption, string FieldName, bool Visible = true, bool AlignRight = false, bool SortAscending = false);

        /// <summary>
        /// Order in this array is the column order in the grid. Entries with Visible: false are
        /// still added but hidden. Only the order date entry sets SortAscending, so it alone gets
        /// SortIndex 0 and becomes the grid's initial sort.
        /// </summary>
        private static readonly OrderColumn[] OrderColumns =
        {
            new("id", "id"),
            new("siparistipi", "api_orders_type", Visible: false),
            new("saticiid", "api_orders_seller_id", Visible: false),
            new("sipariskodu", "api_orders_ordercode"),
            new("adresadi", "api_orders_addressname"),
            new("alicinadi", "api_orders_name"),
            new("uyeid", "api_orders_memberid"),
            new("uyeadi", "api_orders_membername"),
            new("uyegsm", "api_orders_membergsm"),
            new("uyeeposta", "api_orders_memberemail"),
            new("uyetcno", "api_orders_membertcno", Visible: false),
            new("telefon", "api_orders_phone", Visible: false),
            new("gsmnumarasi", "api_orders_gsm"),
            new("tckimliknumarasi", "api_orders_tcno"),
            new("adres", "api_orders_address"),
            new("ulkeadi", "api_orders_countryname"),
            new("sehiradi", "api_orders_cityname"),
            new("ilceadi", "api_orders_townname"),
            new("kargoadi", "api_orders_cargo_name"),
            new("kargoucreti", "api_orders_cargo_price", Visible: false, AlignRight: true),
            new("kapidaodemeucreti", "api_orders_kapida_odeme_price", Visible: false, AlignRight: true),
            new("hediyenotu", "api_orders_gift_note", Visible: false),
            new("faturaadresadi", "api_orders_faddressname"),
            new("faturabasligi", "api_orders_fcaption"),
            new("faturasecimi", "api_orders_finvoicechoice", Visible: false),
            new("faturaturu", "api_orders_finvoicetype", Visible: false),
            new("faturaadi", "api_orders_fname"),
            new("faturatcno", "api_orders_ftcno"),
            new("faturatelefonu", "api_orders_fphone", Visible: false),
            new("faturagsm", "api_orders_fgsm"),
            new("faturaülkeadi", "api_orders_fcountryname"),
            new("faturasehiradi", "api_orders_fcityname"),
            new("faturailceadi", "api_orders_ftownname"),
            new("verginumarasi", "api_orders_ftaxno"),
            new("vergidairesi", "api_orders_ftaxoffice"),
            new("odemeturu", "api_orders_paymenttype", Visible: false),
            new("odemeaciklamasi", "api_orders_paymenttext"),
            new("toplamfiyat", "api_orders_totalprice", AlignRight: true),
            new("siparistarihi", "api_orders_orderdate", SortAscending: true),
            new("bankaiban", "api_orders_bankiban", Visible: false),
            new("teslimtarihi", "api_orders_deliverydate", Visible: false),
            new("teslimzamani", "api_orders_deliverytime", Visible: false),
            new("siparisnotu", "api_orders_note", Visible: false),
            new("siparisdurumu", "api_orders_status", Visible: false),
            new("kargotakipno", "api_orders_cargo_tracking_no", Visible: false),
            new("haricikod", "api_orders_ext_code"),
            new("ipadresi", "api_orders_ip"),
            new("guncellemetarihi", "api_orders_date_updated")
        };

        /// <summary>
        /// Shared by the three toolbar buttons in BuildRenderTree.
        /// </summary>
        private const string ToolbarButtonCss = "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

        /// <summary>
        /// The tree has five parts: the loading panel wrapping the grid template, with header and
        /// body fragments from BuildGridHeader and BuildGridBody; the toolbar; the message box; the
        /// order detail popup; and the send popup. Sequence numbers are fixed per call site so
        /// Blazor can diff renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

            builder.OpenComponent<LoadingPanelComponent>(2);
            builder.AddComponentParameter(3, "IsContentBlocked", true);
            builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
            builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
            builder.AddComponentParameter(6, "Text", Localizer["yukleniyor"].Value);
            builder.AddComponentParameter(7, "ZIndex", (int?)10);
            builder.AddComponentParameter(8, "Visible", LoadingPanelVisible);
            // Writes the panel's own visibility changes back to LoadingPanelVisible.
            builder.AddComponentParameter(9, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<GridViewTemplate>(11);
                // Passes the grid field as it is at render time. On the first render it is still
                // null because the capture happens during that render, and later renders pass the
                // captured instance.
                panel.AddComponentParameter(12, "grid", grid);
                panel.AddAttribute(13, "GridHeader", (RenderFragment)BuildGridHeader);
                panel.AddAttribute(38, "GridBody", (RenderFragment)BuildGridBody);
                panel.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(318, "div");
            builder.AddAttribute(319, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(320);
            builder.AddComponentParameter(321, "TooltipText", Localizer["belgeolustur"].Value);
            builder.AddComponentParameter(322, "CssClass", ToolbarButtonCss);
            builder.AddComponentParameter(323, "IconCssClass", "fa-solid fa-file-invoice");
            // Opens the branch and warehouse popup through PopupShowFatura.
            builder.AddComponentParameter(324, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PopupShowFatura));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(326);
            builder.AddComponentParameter(327, "TooltipText", Localizer["yenile"].Value);
            builder.AddComponentParameter(328, "CssClass", ToolbarButtonCss);
            builder.AddComponentParameter(329, "IconCssClass", "fas fa-repeat");
            // Refresh reruns SiparisGet with the current filter dates; it does the same as the
            // header's find button.
            builder.AddComponentParameter(330, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(332);
            builder.AddComponentParameter(333, "TooltipText", Localizer["kapat"].Value);
            builder.AddComponentParameter(334, "CssClass", ToolbarButtonCss);
            builder.AddComponentParameter(335, "IconCssClass", "fas fa-times");
            // Closes this page through the tab layout. If GetTabLayout returns null, the click
            // does nothing.
            builder.AddComponentParameter(336, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
            {
                var tabLayout = TabPageManager.GetTabLayout();
                if (tabLayout != null)
                    await tabLayout.ClosePage(this, true);
            }));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(338);
            // Fills the MessageBox field that every handler uses for dialogs.
            builder.AddComponentReferenceCapture(339, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            builder.OpenComponent<PobolOrderPopUp>(341);
            // Reloads the grid whenever the detail popup reports that it has closed.
            builder.AddComponentParameter(342, "onClose", EventCallback.Factory.Create(this, () => { grid?.Reload(); }));
            builder.AddComponentReferenceCapture(343, value => PobolOrderPopupComponent = (PobolOrderPopUp)value);
            builder.CloseComponent();

            builder.OpenComponent<DxPopup>(345);
            builder.AddComponentParameter(346, "HeaderText", Localizer["belgeolustur"].Value);
            builder.AddComponentParameter(347, "Scrollable", true);
            builder.AddComponentParameter(348, "ShowFooter", true);
            builder.AddComponentParameter(349, "CloseOnEscape", true);
            builder.AddComponentParameter(350, "Visible", IsPopupVisible);
            // Keeps IsPopupVisible in sync when the popup closes itself, for example on Escape, so
            // the next PopupShowFatura call can open it again.
            builder.AddComponentParameter(351, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => IsPopupVisible = value));
            builder.AddAttribute(352, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(353);
                body.AddComponentParameter(354, "InfoTooltip", Localizer["tooltip_pobol_pobolorder_islemsubesi"].Value);
                body.AddComponentParameter(355, "Label", Localizer["islemsubesi"].Value);
                body.AddComponentParameter(356, "LabelCssClass", "col-5 col-md-4 text-start");
                body.AddComponentParameter(357, "DivCssClass", "align-items-center d-flex p-2 mt-3");
                body.AddComponentParameter(358, "CssClass", "w-190px");
                // The select box binds to SubeId, so the user's choice is what EfaturaGonder sends
                // as sube_id.
                body.AddComponentParameter(359, "Value", SubeId);
                body.AddComponentParameter(360, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => SubeId = value));
                body.CloseComponent();

                body.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(362);
                body.AddComponentParameter(363, "InfoTooltip", Localizer["tooltip_pobol_pobolorder_islemdeposu"].Value);
                body.AddComponentParameter(364, "Label", Localizer["islemdeposu"].Value);
                body.AddComponentParameter(365, "LabelCssClass", "col-5 col-md-4 text-start");
                body.AddComponentParameter(366, "DivCssClass", "align-items-center d-flex p-2 mt-3");
                body.AddComponentParameter(367, "CssClass", "w-190px");
                // Bound to DepoId in the same way; this value becomes ambar_id in the request.
                body.AddComponentParameter(368, "Value", DepoId);
                body.AddComponentParameter(369, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => DepoId = value));
                body.CloseComponent();
            }));
            builder.AddAttribute(370, "FooterContentTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<DxButton>(371);
                footer.AddComponentParameter(372, "RenderStyle", ButtonRenderStyle.Danger);
                footer.AddComponentParameter(373, "Text", "Vazgeç");
                footer.AddComponentParameter(374, "style", "margin-right:5px;");
                // The cancel button only hides the popup and sends nothing.
                footer.AddComponentParameter(375, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => { IsPopupVisible = false; }));
                footer.CloseComponent();

                footer.OpenComponent<DxButton>(377);
                footer.AddComponentParameter(378, "RenderStyle", ButtonRenderStyle.Primary);
                footer.AddComponentParameter(379, "Text", "Gönder");
                // The send button runs EfaturaGonder, which hides the popup itself before posting.
                footer.AddComponentParameter(380, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, EfaturaGonder));
                footer.CloseComponent();
            }));
            builder.CloseComponent();

            // Adds an inline style block with two gradient background classes.
            builder.AddMarkupContent(382, @"<style>
    .custom-bg-danger-gradient {
        background: linear-gradient(to right, rgba(250,1,1, 0.80), rgba(220, 220, 220, 0.05));
    }

    .custom-bg-gradient {
        background: linear-gradient(to right, rgba(0, 190, 0, 0.80), rgba(220, 220, 220, 0.05));
    }
</style>");
        }

        /// <summary>
        /// Builds the filter header: start and end date edits plus a find button. Changing a date
        /// only updates the filter field; orders are fetched again only when the button runs
        /// SiparisGet.
        /// </summary>
        private void BuildGridHeader(RenderTreeBuilder header)
        {
            header.OpenElement(14, "div");
            header.AddAttribute(15, "class", "d-flex flex-row");

            header.OpenElement(16, "div");
            header.AddAttribute(17, "class", "d-flex flex-column justify-content-center");

            header.OpenComponent<QuavinexDateEdit>(18);
            header.AddComponentParameter(19, "InfoTooltip", Localizer["tooltip_pobol_pobolorder_baslangictarihi"].Value);
            header.AddComponentParameter(20, "Label", Localizer["baslangictarihi"].Value);
            header.AddComponentParameter(21, "Value", HeaderFilter_StartDate);
            header.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => HeaderFilter_StartDate = value));
            header.CloseComponent();

            header.OpenComponent<QuavinexDateEdit>(24);
            header.AddComponentParameter(25, "InfoTooltip", Localizer["tooltip_pobol_pobolorder_bitistarihi"].Value);
            header.AddComponentParameter(26, "CssClass", "mt-1");
            header.AddComponentParameter(27, "Label", Localizer["bitistarihi"].Value);
            header.AddComponentParameter(28, "Value", HeaderFilter_EndDate);
            header.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => HeaderFilter_EndDate = value));
            header.CloseComponent();

            header.CloseElement();

            header.OpenElement(31, "div");
            header.AddAttribute(32, "class", "d-flex flex-column justify-content-center");

            header.OpenComponent<DxButton>(33);
            header.AddComponentParameter(34, "Text", Localizer["bul"].Value);
            header.AddComponentParameter(35, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
            header.AddComponentParameter(36, "IconCssClass", "fas fa-magnifying-glass");
            header.AddComponentParameter(37, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SiparisGet));
            header.CloseComponent();

            header.CloseElement();
            header.CloseElement();
        }

        /// <summary>
        /// Builds the grid bound to OrderListResponseDataSource, with click selection, a focused
        /// row, the filter row, the row context menu and the Grid_CustomizeElement hook. The
        /// selection these options produce is what PopupShowFatura and EfaturaGonder read.
        /// </summary>
        private void BuildGridBody(RenderTreeBuilder body)
        {
            body.OpenElement(39, "div");
            body.AddAttribute(40, "class", "col-12");

            body.OpenComponent<GridView>(41);
            body.AddComponentParameter(42, "Data", OrderListResponseDataSource);
            body.AddComponentParameter(43, "style", "height: 70vh; width: 100%;");
            body.AddComponentParameter(44, "AllowSelectRowByClick", true);
            body.AddComponentParameter(45, "FocusedRowEnabled", true);
            body.AddComponentParameter(46, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
            body.AddComponentParameter(47, "ShowFilterRow", true);
            body.AddComponentParameter(48, "ShowRowContextMenu", true);
            body.AddComponentParameter(49, "TextWrapEnabled", false);
            body.AddAttribute(50, "Columns", (RenderFragment)(columns =>
            {
                // A selection checkbox column fixed on the left comes before all data columns.
                columns.OpenComponent<DxGridSelectionColumn>(51);
                columns.AddComponentParameter(52, "FixedPosition", GridColumnFixedPosition.Left);
                columns.AddComponentParameter(53, "Width", "60px");
                columns.CloseComponent();

                // Every column reuses sequences 55 to 62, which works because the loop emits the
                // same structure on each pass. The Visible, TextAlignment and sort parameters are
                // added only when an entry differs from the defaults.
                foreach (var column in OrderColumns)
                {
                    columns.OpenComponent<DxGridDataColumn>(55);
                    columns.AddComponentParameter(56, "Caption", Localizer[column.Caption].Value);
                    columns.AddComponentParameter(57, "FieldName", column.FieldName);
                    // Each data column gets the same 150-pixel minimum width, so the wide table
                    // scrolls horizontally rather than squeezing its columns.
                    columns.AddComponentParameter(58, "MinWidth", 150);
                    if (!column.Visible)
                        columns.AddComponentParameter(59, "Visible", false);
                    if (column.AlignRight)
                        columns.AddComponentParameter(60, "TextAlignment", GridTextAlignment.Right);
                    if (column.SortAscending)
                    {
                        columns.AddComponentParameter(61, "SortIndex", 0);
                        columns.AddComponentParameter(62, "SortOrder", GridColumnSortOrder.Ascending);
                    }
                    columns.CloseComponent();
                }
            }));
            // Stores the rendered GridView in the grid field, used by the selection, reload, row
            // lookup and ItemCount code above.
            body.AddComponentReferenceCapture(316, value => grid = (GridView)value);
            body.CloseComponent();

            body.CloseElement();
        }
    }
}
