/*
 * Shows one order item as a read-only form inside a popup, with the render tree built in code
 * rather than markup. BuildRenderTree renders the Popup and a MessageBox and captures a reference
 * to each. The Popup's body and footer delegate to BuildBody and BuildFooter. BuildBody lays out
 * three columns of seven inputs through AddColumn and AddInput, each input bound to one property
 * of ModelObject. A caller opens the popup through Init, which swaps in the item to show. Closing
 * the popup runs Dispose, which resets item and notifies the parent through onClose.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.PobolModel;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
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
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.Pobol
{
    public class PobolOrderPopUp : ComponentBase
    {
        /// <summary>
        /// Raised from Dispose when the popup closes, and only if the parent supplied a handler.
        /// </summary>
        [Parameter] public EventCallback onClose { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it stays null until this component
        /// has rendered once.
        /// </summary>
        protected Popup popup { get; set; }     
        /// <summary>
        /// Starts as an empty instance so the first render, which happens before any Init call, can
        /// read its properties without a null reference.
        /// </summary>
        public ApiOrderItem ModelObject = new ApiOrderItem();
        protected GridDevExtremeDataSource<QUAVINEXModels.Models.Api.PobolModel.ApiOrderItem> ProductListResponseDataSource { get; set; }
        protected MessageBox MessageBox;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "40vh");
            // Any close of the popup, whether by the footer button or otherwise, runs Dispose
            // through this callback.
            builder.AddComponentParameter(3, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, e => Dispose()));
            // The popup supplies an IPopupElementInfo context, which is ignored here; the returned
            // fragment only calls BuildBody.
            builder.AddAttribute(4, "Body", (RenderFragment<IPopupElementInfo>)(context => body => BuildBody(body)));
            builder.AddAttribute(5, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer => BuildFooter(footer)));
            // Reference captures are applied after rendering, which is why Init and the footer
            // click can reach the popup only after the first render.
            builder.AddComponentReferenceCapture(6, value => popup = (Popup)value);
            builder.CloseComponent();

            // Rendered beside the popup rather than inside it, so it does not depend on the
            // popup's body being shown.
            builder.OpenComponent<MessageBox>(7);
            builder.AddComponentReferenceCapture(8, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        private void BuildBody(RenderTreeBuilder builder)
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
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "bg-gray-300i bg-opacity-25 d-block fs-3 py-1 rounded-2 rounded-bottom-0 text-center w-100");
            // Header text comes from the localizer, so the key must exist in the Resource file to
            // show translated text.
            builder.AddContent(11, Localizer["siparisdetayi"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "w-100 overflow-hidden");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row mx-0 d-flex flex-column flex-md-row mx-2 mt-3");

            // The lambda becomes a RenderFragment that QuavinexTreeContent runs when it renders
            // its child content, so ModelObject is read at that time, not when BuildBody runs.
            AddColumn(builder, 16, fields =>
            {
                AddInput(fields, 0, "tooltip_pobol_pobolorderpopup_id", "id", ModelObject.id, value => ModelObject.id = value, () => ModelObject.id);
                AddInput(fields, 1, "tooltip_pobol_pobolorderpopup_siparisid", "siparisid", ModelObject.orderid, value => ModelObject.orderid = value, () => ModelObject.orderid);
                AddInput(fields, 2, "tooltip_pobol_pobolorderpopup_urunid", "urunid", ModelObject.productid, value => ModelObject.productid = value, () => ModelObject.productid);
                AddInput(fields, 3, "tooltip_pobol_pobolorderpopup_urunadi", "urunadi", ModelObject.productname, value => ModelObject.productname = value, () => ModelObject.productname);
                AddInput(fields, 4, "tooltip_pobol_pobolorderpopup_urunstokkodu", "urunstokodu", ModelObject.productstockcode, value => ModelObject.productstockcode = value, () => ModelObject.productstockcode);
                AddInput(fields, 5, "tooltip_pobol_pobolorderpopup_urunbarkod", "urunbarkod", ModelObject.productbarcode, value => ModelObject.productbarcode = value, () => ModelObject.productbarcode);
                AddInput(fields, 6, "tooltip_pobol_pobolorderpopup_urunadedi", "urunadedi", ModelObject.count, value => ModelObject.count = value, () => ModelObject.count);
            });

            AddColumn(builder, 17, fields =>
            {
                AddInput(fields, 0, "tooltip_pobol_pobolorderpopup_birimfiyati", "birimfiyati", ModelObject.unit_price, value => ModelObject.unit_price = value, () => ModelObject.unit_price);
                AddInput(fields, 1, "tooltip_pobol_pobolorderpopup_birimfiyaindirimi", "birimfiyatiindirimi", ModelObject.unit_price_discount, value => ModelObject.unit_price_discount = value, () => ModelObject.unit_price_discount);
                AddInput(fields, 2, "tooltip_pobol_pobolorderpopup_", "indirimlibirimfiyat", ModelObject.unit_price_with_discount, value => ModelObject.unit_price_with_discount = value, () => ModelObject.unit_price_with_discount);
                AddInput(fields, 3, "tooltip_pobol_pobolorderpopup_", "aratoplam", ModelObject.sub_total, value => ModelObject.sub_total = value, () => ModelObject.sub_total);
                AddInput(fields, 4, "tooltip_pobol_pobolorderpopup_", "nettoplam", ModelObject.net_total, value => ModelObject.net_total = value, () => ModelObject.net_total);
                AddInput(fields, 5, "tooltip_pobol_pobolorderpopup_", "kdvorani", ModelObject.kdv, value => ModelObject.kdv = value, () => ModelObject.kdv);
                AddInput(fields, 6, "tooltip_pobol_pobolorderpopup_", "kdvtutari", ModelObject.kdv_price, value => ModelObject.kdv_price = value, () => ModelObject.kdv_price);
            });

            AddColumn(builder, 18, fields =>
            {
                AddInput(fields, 0, "tooltip_pobol_pobolorderpopup_indirimolmadanfiyat", "indirimolmadanfiyat", ModelObject.price_without_any_discount, value => ModelObject.price_without_any_discount = value, () => ModelObject.price_without_any_discount);
                AddInput(fields, 1, "tooltip_pobol_pobolorderpopup_fiyat", "fiyat", ModelObject.price, value => ModelObject.price = value, () => ModelObject.price);
                AddInput(fields, 2, "tooltip_pobol_pobolorderpopup_satisfiyati", "satisfiyati", ModelObject.sales_price, value => ModelObject.sales_price = value, () => ModelObject.sales_price);
                AddInput(fields, 3, "tooltip_pobol_pobolorderpopup_siparistarihi", "siparistarihi", ModelObject.orderdate, value => ModelObject.orderdate = value, () => ModelObject.orderdate);
                AddInput(fields, 4, "tooltip_pobol_pobolorderpopup_transferfiyati", "transferfiyati", ModelObject.transferprice, value => ModelObject.transferprice = value, () => ModelObject.transferprice);
                AddInput(fields, 5, "tooltip_pobol_pobolorderpopup_urungorseli", "urungorseli", ModelObject.picture, value => ModelObject.picture = value, () => ModelObject.picture);
                AddInput(fields, 6, "tooltip_pobol_pobolorderpopup_barkod", "barkod", ModelObject.barcode, value => ModelObject.barcode = value, () => ModelObject.barcode);
            });

            // Five closes match the five divs opened above, counting the two opened at 52, 55, 57
            // and 68, 70 pairs; adding or removing a wrapper div means changing this count.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the given fields in a col-12 col-md-4 column, so the three calls stack on small
        /// screens and sit side by side from the md breakpoint up.
        /// </summary>
        private void AddColumn(RenderTreeBuilder builder, int sequence, RenderFragment content)
        {
            // The region gives this column its own sequence space, so the inner numbers 0 to 5 can
            // repeat in every call while the outer sequence (16, 17, 18) keeps the columns apart
            // during diffing.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12 col-md-4");
            builder.OpenComponent<QuavinexTreeContent>(2);
            builder.AddComponentParameter(3, "Title", "");
            // Passed as true so the column content is shown expanded.
            builder.AddComponentParameter(4, "TreeViewOpened", true);
            builder.AddAttribute(5, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one text input that takes its caption and tooltip from localizer keys and uses
        /// the same Value, ValueChanged and ValueExpression triple that bind-Value generates.
        /// </summary>
        private void AddInput(RenderTreeBuilder builder, int sequence, string tooltipKey, string captionKey, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            // As in AddColumn, the region lets sequence numbers 0 to 9 be reused by each of the
            // seven inputs inside a column, with the caller's 0 to 6 keeping them apart.
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<string>>(0);
            builder.AddComponentParameter(1, "Tooltip", Localizer[tooltipKey].Value);
            builder.AddComponentParameter(2, "InputGroupType", InputGroupType.Text);
            builder.AddComponentParameter(3, "Caption", Localizer[captionKey].Value);
            builder.AddComponentParameter(4, "CssClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(5, "InputCssClass", "form-control p-2 d-flex");
            // Passed as true on every input, so the form only displays the item.
            builder.AddComponentParameter(6, "ReadOnly", true);
            builder.AddComponentParameter(7, "Value", value);
            // setValue writes back into ModelObject through the property lambda given by
            // BuildBody.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            // The expression identifies the bound property for the input component. It is
            // evaluated against the current ModelObject, not against the value captured in the
            // Value parameter.
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(2, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(3, "Text", Localizer["kapat"].Value);
            // The null-conditional means a click before the reference is captured does nothing. A
            // real close then reaches Dispose through the Closed callback.
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
            builder.CloseComponent();
        }

        /// <summary>
        /// Must be called after the first render, because popup is still null before then and Show
        /// would throw. Passing a null model would make the next render of BuildBody fail on
        /// ModelObject's properties.
        /// </summary>
        public async Task Init(ApiOrderItem model)
        {
            // The popup is shown before the model is replaced, so the body may render once with
            // the previous item until this component re-renders.
            popup.Show();
            ModelObject = model;
        }

        /// <summary>
        /// Not IDisposable.Dispose; it runs only from the popup's Closed callback. It resets item
        /// to a fresh instance and then informs the parent.
        /// </summary>
        void Dispose()
        {
            item = new ProductDetailResponseModel();
            if (onClose.HasDelegate)
            {
                // The returned task is not awaited, so Dispose returns before the parent's handler
                // finishes.
                onClose.InvokeAsync();
            }
        }

        /// <summary>
        /// Used to resolve every caption, tooltip, header and button text in the tree.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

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
        private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Starts as a new instance and is reset to one in Dispose, so it is not null in the shown
        /// code.
        /// </summary>
        protected ProductDetailResponseModel item { get; set; } = new ProductDetailResponseModel();
    }
}
