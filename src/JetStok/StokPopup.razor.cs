/*
 * Shows a JetStok product in a read-only popup, with its own toast for errors. A caller runs Init
 * with an id. Init fetches the product through ApiService, stores it in ModelObject and opens the
 * popup that was captured during rendering. The render tree is built by hand: BuildRenderTree
 * hosts the popup and toast, BuildBody lays out three titled sections through AddSection, and
 * AddInput places one bound input per model field. Closing the popup runs Dispose, which resets
 * item and notifies the parent through onClose.
 */
using Client.Utilities;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Models.Results;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;

namespace Client.Pages.JetStok
{
    public class ProductPopup : ComponentBase
    {
        /// <summary>
        /// Raised from Dispose when the popup reports it closed. The InvokeAsync there is not
        /// awaited, so the parent's handler is not awaited either.
        /// </summary>
        [Parameter]
        public EventCallback onClose { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree and null until the first render. Init
        /// calls Show on it without a null check, so Init relies on that render having happened;
        /// the footer button uses a null-conditional call instead.
        /// </summary>
        protected Client.Components.General.Popup popup { get; set; }
        protected DevExpress.Blazor.GridDevExtremeDataSource<ProductDetailResponseModel> ProductListResponseDataSource { get; set; }
        /// <summary>
        /// Captured the same way as popup. Init's error branch uses a null-conditional call, so an
        /// error before the first render shows no toast.
        /// </summary>
        protected Client.Components.General.ToastProvider Toast;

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

        /// <summary>
        /// Starts as an empty request model so the field is never null before Init runs. Init
        /// replaces it with the fetched product, and every input in the body reads from and writes
        /// to this object.
        /// </summary>
        public CreateProductRequestModel ModelObject = new CreateProductRequestModel();
        /// <summary>
        /// Loads one product by id and opens the popup on success, or shows an error toast
        /// otherwise.
        /// </summary>
        public async Task Init(long? id)
        {
            // A null id is sent to the endpoint as 0.
            ProductDetailModel model = new ProductDetailModel { id = id ?? 0 };
            // Send is called without await, and its result is used directly.
            var result = Api.Send<JetStokBaseResponseModel<CreateProductRequestModel>>(EndPoints.JetStokProductGet, model);

            // Success needs both HTTP 200 and a DURUM equal to the JetStok message from
            // EnumsHelper. Any other status or DURUM value takes the error branch.
            if (result.Status == HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.JetStok))
            {
                if (result != null)
                {
                    // StateHasChanged is called before Show so that the body renders the new
                    // ModelObject when the popup opens.
                    ModelObject = result.Response.ICERIK.result; StateHasChanged(); await popup.Show();
                }
            }
            else
            {
                // The server's MESAJ is preferred. The localized text is used when Response or
                // MESAJ is null.
                string message = result.Response?.MESAJ ?? Localizer["urungetirilirkenhataolustu"];
                Toast?.ShowError(message);
            }
        }

        /// <summary>
        /// Replaced with a fresh instance by Dispose each time the popup closes.
        /// </summary>
        protected ProductDetailResponseModel item { get; set; } = new ProductDetailResponseModel();

        /// <summary>
        /// Runs from the popup's Closed callback. It resets item and then invokes onClose only when
        /// a handler is bound.
        /// </summary>
        private void Dispose()
        {
            this.item = new ProductDetailResponseModel();
            if (onClose.HasDelegate)
            {
                onClose.InvokeAsync();
            }
        }

        /// <summary>
        /// The popup and the toast are siblings at the top level. Sequence numbers are fixed
        /// literals so the renderer can match the same nodes across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.General.Popup>(0);
            builder.AddComponentParameter(1, "MinWidth", "70vw");
            builder.AddComponentParameter(2, "MinHeight", "40vh");
            builder.AddComponentParameter(3, "CloseOnEscape", true);
            builder.AddComponentParameter(4, "Closed", EventCallback.Factory.Create<PopupClosedEventArgs>(this, e => Dispose()));
            // The Body and FooterTemplate fragments ignore their IPopupElementInfo context and
            // return the method groups, so the body reads the current ModelObject whenever it
            // renders.
            builder.AddAttribute(5, "Body", (RenderFragment<IPopupElementInfo>)(context => BuildBody));
            builder.AddAttribute(6, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => BuildFooter));
            builder.AddComponentReferenceCapture(7, value => popup = (Client.Components.General.Popup)value);
            builder.CloseComponent();

            builder.OpenComponent<Client.Components.General.ToastProvider>(8);
            builder.AddComponentReferenceCapture(9, value => Toast = (Client.Components.General.ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Five elements are still open when the sections are added: the bordered div, the inner
        /// div, the first row, the content wrapper and its row. The five CloseElement calls at the
        /// end close them in reverse order.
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
            builder.AddContent(11, Localizer["urundetayi"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "w-100 overflow-hidden");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row mx-0 d-flex flex-column flex-md-row mx-2 mt-3");

            // Each section is a Bootstrap col-12 col-md-4 column. The three sections stack on
            // narrow screens and sit side by side from the md breakpoint up.
            AddSection(builder, 16, Localizer["urunbilgisi"], content =>
            {
                AddInput(content, 0, Localizer["tooltip_jetstok_productpopup_urunmarkasi"], InputGroupType.Text, Localizer["urunmarkasi"],
                    ModelObject.brand_id, value => ModelObject.brand_id = value, () => ModelObject.brand_id);
                AddInput(content, 1, Localizer["tooltip_jetstok_productpopup_urunkategorisi"], InputGroupType.Text, Localizer["urunkategorisi"],
                    ModelObject.category_id, value => ModelObject.category_id = value, () => ModelObject.category_id);
                // From here on, every field reads ModelObject.variants[0]. The body therefore
                // expects the model to hold at least one variant, and it shows only the first one.
                AddInput(content, 2, Localizer["tooltip_jetstok_productpopup_urunbasligi"], InputGroupType.Text, Localizer["urunbasligi"],
                    ModelObject.variants[0].marketplace_title, value => ModelObject.variants[0].marketplace_title = value, () => ModelObject.variants[0].marketplace_title);
                // A null tooltip makes AddInput leave out the Tooltip parameter for this field.
                AddInput(content, 3, null, InputGroupType.Text, Localizer["desi"],
                    ModelObject.variants[0].desi, value => ModelObject.variants[0].desi = value, () => ModelObject.variants[0].desi);
            });

            AddSection(builder, 17, Localizer["varyant"], content =>
            {
                AddInput(content, 0, Localizer["tooltip_jetstok_orderpopup_stokkodu"], InputGroupType.Text, Localizer["stokkodu"],
                    ModelObject.variants[0].sku, value => ModelObject.variants[0].sku = value, () => ModelObject.variants[0].sku);
                AddInput(content, 1, Localizer["tooltip_jetstok_orderpopup_barkod"], InputGroupType.Text, Localizer["barkod"],
                    ModelObject.variants[0].barcode, value => ModelObject.variants[0].barcode = value, () => ModelObject.variants[0].barcode);
                AddInput(content, 2, Localizer["tooltip_jetstok_orderpopup_urunbasligi"], InputGroupType.Text, Localizer["urunbasligi"],
                    ModelObject.variants[0].marketplace_title, value => ModelObject.variants[0].marketplace_title = value, () => ModelObject.variants[0].marketplace_title);
                AddInput(content, 3, Localizer["tooltip_jetstok_orderpopup_urunaltbasligi"], InputGroupType.Text, Localizer["urunaltbasligi"],
                    ModelObject.variants[0].marketplace_model_code, value => ModelObject.variants[0].marketplace_model_code = value, () => ModelObject.variants[0].marketplace_model_code);
            });

            AddSection(builder, 18, Localizer["urunpazaryeribilgileri"], content =>
            {
                AddInput(content, 0, Localizer["tooltip_jetstok_orderpopup_modelkodu"], InputGroupType.Text, Localizer["modelkodu"],
                    ModelObject.variants[0].marketplace_model_code, value => ModelObject.variants[0].marketplace_model_code = value, () => ModelObject.variants[0].marketplace_model_code);
                // Number type is used for the preparing-day and maximum-sale fields; the other
                // inputs are Text.
                AddInput(content, 1, Localizer["tooltip_jetstok_orderpopup_urunhazirlamasi"], InputGroupType.Number, Localizer["urunhazirlamasuresi"],
                    ModelObject.variants[0].marketplace_preparing_day, value => ModelObject.variants[0].marketplace_preparing_day = value, () => ModelObject.variants[0].marketplace_preparing_day);
                AddInput(content, 2, Localizer["tooltip_jetstok_orderpopup_maximumsatisadedi"], InputGroupType.Number, Localizer["maximumsatisadedi"],
                    ModelObject.variants[0].marketplace_max_sale_piece, value => ModelObject.variants[0].marketplace_max_sale_piece = value, () => ModelObject.variants[0].marketplace_max_sale_piece);
                AddInput(content, 3, Localizer["tooltip_jetstok_orderpopup_urunaciklasi"], InputGroupType.Text, Localizer["urunaciklamasi"],
                    ModelObject.variants[0].marketplace_description, value => ModelObject.variants[0].marketplace_description = value, () => ModelObject.variants[0].marketplace_description);
            });

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// A single button that closes the popup. The null-conditional call does nothing if the
        /// popup has not been captured yet.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxButton>(0);
            builder.AddComponentParameter(1, "RenderStyle", ButtonRenderStyle.Primary);
            builder.AddComponentParameter(2, "CssClass", "btn btn-light-danger btn-sm");
            builder.AddComponentParameter(3, "Text", (string)Localizer["kapat"]);
            builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => popup?.Close()));
            builder.CloseComponent();
        }

        /// <summary>
        /// The region gives each section its own sequence space. Its inner frames can use 0 to 5,
        /// and the content lambdas can restart at 0 without clashing with the section's siblings.
        /// </summary>
        private void AddSection(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12 col-md-4");
            builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(2);
            builder.AddComponentParameter(3, "Title", title);
            builder.AddComponentParameter(4, "TreeViewOpened", true);
            // The caller's fragment becomes ChildContent, so the section's inputs render inside
            // the tree content component.
            builder.AddAttribute(5, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// T is inferred from the field being bound, so each input component is typed to its model
        /// property.
        /// </summary>
        private void AddInput<T>(RenderTreeBuilder builder, int sequence, string tooltip, InputGroupType type, string label,
            T value, Action<T> setValue, Expression<Func<T>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Client.Components.InputGroups.QUAVINEXInput<T>>(0);
            // When the tooltip is null, sequence 1 is skipped. This is allowed because sequence
            // numbers only need to be constant and increasing, not contiguous.
            if (tooltip != null)
            {
                builder.AddComponentParameter(1, "Tooltip", tooltip);
            }
            builder.AddComponentParameter(2, "Type", type);
            builder.AddComponentParameter(3, "Label", label);
            builder.AddComponentParameter(4, "CssClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(5, "InputCssClass", "form-control p-2 d-flex");
            // Every input is read-only, so the popup only displays data even though ValueChanged
            // is still wired.
            builder.AddComponentParameter(6, "ReadOnly", true);
            // Value, ValueChanged and ValueExpression form the same triple that @bind-Value
            // produces. ValueExpression lets the input identify which model member it is bound to.
            builder.AddComponentParameter(7, "Value", value);
            // setValue writes an edited value straight back into ModelObject.
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
            builder.AddComponentParameter(9, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
