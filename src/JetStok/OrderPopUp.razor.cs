/*
 * Shows a read-only detail popup for one JetStok order, built in C# with RenderTreeBuilder instead
 * of Razor markup. A parent holds a reference to the component and calls Init with an order model.
 * Init shows the popup and stores the model in ModelObject, which the four section builders read
 * to fill labelled inputs for order, line, billing and shipping data. Labels and tooltips are
 * resolved through the localizer from per-field keys. When the popup closes, its Closed handler
 * calls Dispose, which resets item and notifies the parent through onClose.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Models;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Client.Pages.JetStok
{
    public class OrderPopUp : ComponentBase
    {
        /// <summary>
        /// Parent callback, invoked from Dispose once the popup has closed; if nothing is bound,
        /// closing notifies no one.
        /// </summary>
        [Parameter] public EventCallback onClose { get; set; }
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject] private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private Client.Services.EnumService EnumService { get; set; }
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private Client.Services.ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private Components.Utilities.ShortcutManager ShortcutManager { get; set; }
        [Inject] private Client.Services.ApiService Api { get; set; }
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Every input in the body reads this model, including lines[0], billing_data and
        /// shipping_data. A model passed to Init needs at least one line and both nested objects,
        /// or building the body fails.
        /// </summary>
        public QUAVINEXModels.Models.Api.JetStokOrderModel ModelObject = new QUAVINEXModels.Models.Api.JetStokOrderModel();
        /// <summary>
        /// Replaced with a fresh instance each time the popup closes; no other code in the
        /// component reads it.
        /// </summary>
        protected QUAVINEXModels.Models.Api.ProductDetailResponseModel item { get; set; } = new QUAVINEXModels.Models.Api.ProductDetailResponseModel();
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it stays null until the
        /// component has rendered once. Init must not be called before that.
        /// </summary>
        protected Popup popup { get; set; }
        protected GridDevExtremeDataSource<JetStokOrderModel> ProductListResponseDataSource { get; set; }

        /// <summary>
        /// Contains no await, so it runs to completion synchronously. Show is called before
        /// ModelObject is replaced, so the new model only appears once the popup renders again.
        /// </summary>
        public async Task Init(JetStokOrderModel model)
        {
            popup.Show();
            ModelObject = model;
        }

        /// <summary>
        /// An ordinary private method, not an IDisposable implementation; it runs from the Popup's
        /// Closed callback. The task from InvokeAsync is not awaited, so the method returns without
        /// waiting for the parent's handler.
        /// </summary>
        void Dispose()
        {
            item = new ProductDetailResponseModel();

            // The HasDelegate check skips the call when the parent bound no onClose handler.
            if (onClose.HasDelegate)
            {
                onClose.InvokeAsync();
            }
        }

        /// <summary>
        /// The component's whole output is a single Popup. Its sequence numbers 0 to 6 are fixed
        /// literals, so the renderer can diff it the same way every time. Body and FooterTemplate
        /// each receive an IPopupElementInfo context, ignore it, and hand back a builder method as
        /// the fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "40vh");
            builder.AddComponentParameter(3, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, e => Dispose()));
            builder.AddComponentParameter(4, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildBody));
            builder.AddComponentParameter(5, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildFooter));
            // Runs after render and stores the Popup instance that Init and the footer button use.
            builder.AddComponentReferenceCapture(6, value => popup = (Popup)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Seven elements are opened and seven closed. The span and its col-12 wrapper close early,
        /// so the title sits in the first row. The final five closes unwind the section row, its
        /// wrapper, the row, and the two outer divs. Any new element needs its CloseElement at the
        /// matching depth.
        /// </summary>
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
            builder.AddContent(11, Localizer["sipraisdetayi"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "w-100 overflow-hidden");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row mx-0 d-flex flex-column flex-md-row mx-2 mt-3");
            // Each section gets its own sequence number here, and AddSection wraps it in a region.
            // The inputs inside can then restart their numbering at 0 without clashing across
            // sections.
            AddSection(builder, 16, "siparisbilgisi", BuildOrderInfo);
            AddSection(builder, 17, "siparishatti", BuildOrderLine);
            AddSection(builder, 18, "faturabilgileri", BuildBillingInfo);
            AddSection(builder, 19, "teslimatbilgileri", BuildShippingInfo);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each call passes the current value, a setter lambda and an expression lambda for the
        /// same property. TValue is inferred from the property type, so order_date gets a
        /// differently typed input than the string fields.
        /// </summary>
        private void BuildOrderInfo(RenderTreeBuilder builder)
        {
            AddInput(builder, 0, "musteriadi", InputGroupType.Text, ModelObject.customer_first_name, value => ModelObject.customer_first_name = value, () => ModelObject.customer_first_name);
            AddInput(builder, 1, "musterisoyadi", InputGroupType.Text, ModelObject.customer_last_name, value => ModelObject.customer_last_name = value, () => ModelObject.customer_last_name);
            AddInput(builder, 2, "siparisnumarasi", InputGroupType.Text, ModelObject.order_number, value => ModelObject.order_number = value, () => ModelObject.order_number);
            AddInput(builder, 3, "siparistarihi", InputGroupType.DateTime, ModelObject.order_date, value => ModelObject.order_date = value, () => ModelObject.order_date);
            AddInput(builder, 4, "siparisdurumu", InputGroupType.Text, ModelObject.status, value => ModelObject.status = value, () => ModelObject.status);
            AddInput(builder, 5, "musteriemail", InputGroupType.Text, ModelObject.customer_email, value => ModelObject.customer_email = value, () => ModelObject.customer_email);
            AddInput(builder, 6, "faturalinki", InputGroupType.Text, ModelObject.invoice, value => ModelObject.invoice = value, () => ModelObject.invoice);
            AddInput(builder, 7, "kargotakipno", InputGroupType.Text, ModelObject.cargo_tracking_link, value => ModelObject.cargo_tracking_link = value, () => ModelObject.cargo_tracking_link);
            AddInput(builder, 8, "pazaryeribilgisi", InputGroupType.Text, ModelObject.market_place, value => ModelObject.market_place = value, () => ModelObject.market_place);
        }

        /// <summary>
        /// Only the first entry of lines is displayed. For an order with three lines, lines[1] and
        /// lines[2] never appear.
        /// </summary>
        private void BuildOrderLine(RenderTreeBuilder builder)
        {
            AddInput(builder, 0, "satirid", InputGroupType.Text, ModelObject.lines[0].id, value => ModelObject.lines[0].id = value, () => ModelObject.lines[0].id);
            AddInput(builder, 1, "urunadi", InputGroupType.Text, ModelObject.lines[0].name, value => ModelObject.lines[0].name = value, () => ModelObject.lines[0].name);
            AddInput(builder, 2, "urunsku", InputGroupType.Text, ModelObject.lines[0].sku, value => ModelObject.lines[0].sku = value, () => ModelObject.lines[0].sku);
            AddInput(builder, 3, "urunfiyati", InputGroupType.Text, ModelObject.lines[0].price, value => ModelObject.lines[0].price = value, () => ModelObject.lines[0].price);
            AddInput(builder, 4, "urunifiyati", InputGroupType.Text, ModelObject.lines[0].discount, value => ModelObject.lines[0].discount = value, () => ModelObject.lines[0].discount);
            AddInput(builder, 5, "urunadeti", InputGroupType.Text, ModelObject.lines[0].quantity, value => ModelObject.lines[0].quantity = value, () => ModelObject.lines[0].quantity);
            AddInput(builder, 6, "vergiorani", InputGroupType.Text, ModelObject.lines[0].tax_rate, value => ModelObject.lines[0].tax_rate = value, () => ModelObject.lines[0].tax_rate);
            AddInput(builder, 7, "urunresmi", InputGroupType.Text, ModelObject.lines[0].image, value => ModelObject.lines[0].image = value, () => ModelObject.lines[0].image);
        }

        /// <summary>
        /// Uses IdentityNumber, TaxNumber and Phone input types for the matching fields and Text
        /// for the rest.
        /// </summary>
        private void BuildBillingInfo(RenderTreeBuilder builder)
        {
            AddInput(builder, 0, "tckimlik", InputGroupType.IdentityNumber, ModelObject.billing_data.billing_customer_tc_id, value => ModelObject.billing_data.billing_customer_tc_id = value, () => ModelObject.billing_data.billing_customer_tc_id);
            AddInput(builder, 1, "vergino", InputGroupType.TaxNumber, ModelObject.billing_data.billing_customer_tax_id, value => ModelObject.billing_data.billing_customer_tax_id = value, () => ModelObject.billing_data.billing_customer_tax_id);
            AddInput(builder, 2, "vergidairesi", InputGroupType.Text, ModelObject.billing_data.billing_customer_tax_office, value => ModelObject.billing_data.billing_customer_tax_office = value, () => ModelObject.billing_data.billing_customer_tax_office);
            AddInput(builder, 3, "adi", InputGroupType.Text, ModelObject.billing_data.billing_customer_first_name, value => ModelObject.billing_data.billing_customer_first_name = value, () => ModelObject.billing_data.billing_customer_first_name);
            AddInput(builder, 4, "soyadi", InputGroupType.Text, ModelObject.billing_data.billing_customer_last_name, value => ModelObject.billing_data.billing_customer_last_name = value, () => ModelObject.billing_data.billing_customer_last_name);
            AddInput(builder, 5, "telefon", InputGroupType.Phone, ModelObject.billing_data.billing_customer_phone, value => ModelObject.billing_data.billing_customer_phone = value, () => ModelObject.billing_data.billing_customer_phone);
            AddInput(builder, 6, "sehir", InputGroupType.Text, ModelObject.billing_data.billing_customer_city, value => ModelObject.billing_data.billing_customer_city = value, () => ModelObject.billing_data.billing_customer_city);
            AddInput(builder, 7, "ilce", InputGroupType.Text, ModelObject.billing_data.billing_customer_district, value => ModelObject.billing_data.billing_customer_district = value, () => ModelObject.billing_data.billing_customer_district);
            AddInput(builder, 8, "adres", InputGroupType.Text, ModelObject.billing_data.billing_customer_adress, value => ModelObject.billing_data.billing_customer_adress = value, () => ModelObject.billing_data.billing_customer_adress);
        }

        /// <summary>
        /// Reuses the billing keys such as tckimlik, telefon and adres, so both sections share
        /// those labels and tooltips. The shipping tax id uses the Text type rather than TaxNumber.
        /// </summary>
        private void BuildShippingInfo(RenderTreeBuilder builder)
        {
            AddInput(builder, 0, "tckimlik", InputGroupType.IdentityNumber, ModelObject.shipping_data.shipping_customer_tc_id, value => ModelObject.shipping_data.shipping_customer_tc_id = value, () => ModelObject.shipping_data.shipping_customer_tc_id);
            AddInput(builder, 1, "vergino", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_tax_id, value => ModelObject.shipping_data.shipping_customer_tax_id = value, () => ModelObject.shipping_data.shipping_customer_tax_id);
            AddInput(builder, 2, "vergidairesi", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_tax_office, value => ModelObject.shipping_data.shipping_customer_tax_office = value, () => ModelObject.shipping_data.shipping_customer_tax_office);
            AddInput(builder, 3, "adsoyad", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_full_name, value => ModelObject.shipping_data.shipping_customer_full_name = value, () => ModelObject.shipping_data.shipping_customer_full_name);
            AddInput(builder, 4, "telefon", InputGroupType.Phone, ModelObject.shipping_data.shipping_customer_phone, value => ModelObject.shipping_data.shipping_customer_phone = value, () => ModelObject.shipping_data.shipping_customer_phone);
            AddInput(builder, 5, "sehir", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_city, value => ModelObject.shipping_data.shipping_customer_city = value, () => ModelObject.shipping_data.shipping_customer_city);
            AddInput(builder, 6, "ilce", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_district, value => ModelObject.shipping_data.shipping_customer_district = value, () => ModelObject.shipping_data.shipping_customer_district);
            AddInput(builder, 7, "mahalle", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_neighborhood, value => ModelObject.shipping_data.shipping_customer_neighborhood = value, () => ModelObject.shipping_data.shipping_customer_neighborhood);
            AddInput(builder, 8, "adres", InputGroupType.Text, ModelObject.shipping_data.shipping_customer_address, value => ModelObject.shipping_data.shipping_customer_address = value, () => ModelObject.shipping_data.shipping_customer_address);
        }

        /// <summary>
        /// The footer holds a single button that closes the popup. Closing goes through the Popup's
        /// Closed handler, so Dispose and onClose run just as for any other close. The
        /// null-conditional protects the click if popup has not been captured yet.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(2, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(3, "Text", Localizer["kapat"].Value);
            // Created with this component as receiver, so Blazor re-renders this component after
            // the click is handled.
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
            builder.CloseComponent();
        }

        /// <summary>
        /// Each section is a col-12 col-md-3 column. On medium screens and up, the four sections
        /// take 4 × 3 = 12 Bootstrap columns, one full row. Below that width, each column spans all
        /// 12 and the sections stack.
        /// </summary>
        private void AddSection(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment content)
        {
            // The region scopes the inner sequence numbers 0 to 5, so different sections can use
            // the same numbers.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12 col-md-3");
            builder.OpenComponent<QuavinexTreeContent>(2);
            builder.AddComponentParameter(3, "Title", Localizer[titleKey].Value);
            // TreeViewOpened is always passed as true; nothing in this component changes it.
            builder.AddComponentParameter(4, "TreeViewOpened", true);
            builder.AddComponentParameter(5, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Both the label and the tooltip come from the field key. Key telefon gives label
        /// Localizer["telefon"] and tooltip Localizer["tooltip_jetstok_orderpopup_telefon"]. A new
        /// field therefore needs both resource entries.
        /// </summary>
        private void AddInput<TValue>(RenderTreeBuilder builder, int sequence, string key, InputGroupType type, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            // Opening a region lets every input use sequence numbers 0 to 9 internally, while
            // callers pass only a small per-field number.
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "Tooltip", Localizer["tooltip_jetstok_orderpopup_" + key].Value);
            builder.AddComponentParameter(2, "InputType", type);
            builder.AddComponentParameter(3, "Label", Localizer[key].Value);
            builder.AddComponentParameter(4, "DivClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(5, "InputClass", "form-control p-2 d-flex");
            // ReadOnly is hard-coded for every field, so the popup displays data and offers no
            // editing.
            builder.AddComponentParameter(6, "ReadOnly", true);
            builder.AddComponentParameter(7, "Value", value);
            // EventCallback.Factory wraps the setter with this component as receiver. If the input
            // ever raises ValueChanged, ModelObject is updated and this component re-renders.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            // Passes the property expression alongside Value and ValueChanged, the usual Blazor
            // trio for a bound input component.
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

    }
}
