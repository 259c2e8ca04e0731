/*
 * Renders a read-only order revision screen by building the Blazor render tree by hand. It lays
 * out a row of Bootstrap tab links, a header with the order's code, document number, date,
 * customer, warehouse, branch, currency and rate, then four tab panes: the order-line grid with
 * its totals, detail trees, invoice and shipment trees, and a payment-shipment tree. Inputs are
 * bound to properties of Siparis or to double total fields through Value, ValueChanged and
 * ValueExpression parameters. Four private helpers emit the repeated markup, each inside its own
 * render-tree region. BuildRenderTree also captures the grid and the toast provider into fields.
 */
using System;
using System.Linq.Expressions;
using QUAVINEXModels.Models.Api;
using Client.Components;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Models;
using Client.Pages.FinansYonetimi.Cari;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace Client.Pages.SatisDagitim.Siparis
{
    public partial class SiparisRevizyonDetay : ComponentBase, Client.Components.Interface.ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Blazor diffs successive trees by sequence number, so each literal must stay the same for
        /// its call site and grow through the method; gaps such as 140 to 760 do no harm, but a new
        /// node needs a number not yet used at the same level.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The card holds the tab headers, header fields and all panes; it closes just before
            // the toast provider, which therefore sits outside the card.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mb-2");

            // Tab headers
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "mb-0");
            // The first link is passed active=true and must match the pane marked "show active"
            // below, or on load the highlighted tab and the visible pane disagree.
            builder.OpenElement(4, "ul");
            builder.AddAttribute(5, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");
            // The outer numbers 6, 14, 22 and 30 only need to be distinct and increasing, because
            // each call opens a region and numbers the link's own nodes 0 to 6.
            AddTabLink(builder, 6, TabGuid_Siparis, "siparis", true);
            AddTabLink(builder, 14, TabGuid_Detay, "siparisdetaylari", false);
            AddTabLink(builder, 22, TabGuid_Cari, "sipariscari", false);
            AddTabLink(builder, 30, TabGuid_Sevkiyat, "odemesevkiyat", false);
            builder.CloseElement();
            builder.CloseElement();

            // Order header
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row mt-4 mx-2");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "w-100");
            // Each header field passes the current value, a setter lambda and an expression of the
            // same property; the helper turns these into Value, ValueChanged and ValueExpression,
            // the same three parameters @bind-Value would generate.
            AddReadOnlyInput<string>(builder, 44, "tooltip_satisdagitim_siparisrevizyondetay_islemno", InputGroupType.Code, "islemno",
                Siparis.a_kod, value => Siparis.a_kod = value, () => Siparis.a_kod);
            AddReadOnlyInput<string>(builder, 53, "tooltip_satisdagitim_siparisrevizyondetay_belgeno", InputGroupType.DocumentNumber, "belgeno",
                Siparis.a_bno, value => Siparis.a_bno = value, () => Siparis.a_bno);
            // The explicit type argument selects QUAVINEXInput<DateTime>; it has to match the
            // property's type or the setter and expression lambdas will not compile.
            AddReadOnlyInput<DateTime>(builder, 62, "tooltip_satisdagitim_siparisrevizyondetay_belgetarihi", InputGroupType.Date, "belgetarihi",
                Siparis.a_tarih, value => Siparis.a_tarih = value, () => Siparis.a_tarih);
            builder.CloseElement();

            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "w-100");
            // Unlike the warehouse and branch boxes, this customer picker receives no For
            // expression, only Value, ValueChanged and the read-only flag.
            builder.OpenComponent<QuavinexPageSelectBox<CariModel, CariAra>>(73);
            builder.AddComponentParameter(74, "InfoTooltip", LocalizedText("tooltip_satisdagitim_siparisrevizyondetay_cari"));
            builder.AddComponentParameter(75, "Label", LocalizedText("cari"));
            builder.AddComponentParameter(76, "ReadOnly", true);
            builder.AddComponentParameter(77, "DivCssClass", "align-items-center col-12 d-flex p-2");
            builder.AddComponentParameter(78, "Value", Siparis.a_cari_id);
            // Creating the callback with this as receiver means that after it writes
            // Siparis.a_cari_id the page re-renders, which is how the new value reaches Value on
            // the next pass.
            builder.AddComponentParameter(79, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Siparis.a_cari_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(81);
            builder.AddComponentParameter(82, "InfoTooltip", LocalizedText("tooltip_satisdagitim_siparisrevizyondetay_depo"));
            builder.AddComponentParameter(83, "Label", LocalizedText("depo"));
            // The cast is required because AddComponentParameter takes object and a lambda has no
            // type until converted; the cast makes it an expression tree of Siparis.a_ambar_id
            // rather than a delegate.
            builder.AddComponentParameter(84, "For", (Expression<Func<int?>>)(() => Siparis.a_ambar_id));
            builder.AddComponentParameter(85, "ReadOnly", true);
            builder.AddComponentParameter(86, "Value", Siparis.a_ambar_id);
            builder.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Siparis.a_ambar_id = value));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(89);
            builder.AddComponentParameter(90, "InfoTooltip", LocalizedText("tooltip_satisdagitim_siparisrevizyondetay_islemsubesi"));
            builder.AddComponentParameter(91, "Label", LocalizedText("islemsubesi"));
            builder.AddComponentParameter(92, "For", (Expression<Func<int?>>)(() => Siparis.a_sube_id));
            builder.AddComponentParameter(93, "ReadOnly", true);
            builder.AddComponentParameter(94, "Value", Siparis.a_sube_id);
            builder.AddComponentParameter(95, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Siparis.a_sube_id = value));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(97, "div");
            builder.AddAttribute(98, "class", "w-100");
            builder.OpenComponent<QUAVINEXSelectBoxInput<DovizResultModel>>(99);
            builder.AddComponentParameter(100, "InfoTooltip", LocalizedText("tooltip_satisdagitim_siparisrevizyondetay_dovizturu"));
            builder.AddComponentParameter(101, "Label", LocalizedText("dovizturu"));
            builder.AddComponentParameter(102, "ReadOnly", true);
            builder.AddComponentParameter(103, "Value", Siparis.a_did);
            builder.AddComponentParameter(104, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Siparis.a_did = value));
            builder.CloseComponent();
            // Only decimals is given here, so the rate input gets Decimals=5 while DisplayFormat
            // and InputCssClass are left unset and keep the component's defaults.
            AddReadOnlyInput<double?>(builder, 106, "tooltip_satisdagitim_siparisrevizyondetay_dovizkuru", InputGroupType.Decimal, "dovizkuru",
                Siparis.a_dkur, value => Siparis.a_dkur = value, () => Siparis.a_dkur, decimals: 5);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // AddMarkupContent inserts its string as raw HTML without escaping, which suits a
            // fixed literal like this one.
            builder.AddMarkupContent(115, "<hr>");

            // Each pane inside this container must carry the id used as tabId in AddTabLink,
            // because a link only finds its pane through href "#" plus that id.
            builder.OpenElement(116, "div");
            builder.AddAttribute(117, "class", "tab-content");
            builder.AddAttribute(118, "id", "myTabContent");

            // Order lines tab
            builder.OpenElement(119, "div");
            // "show active" makes this pane visible at load, matching the first tab link; the
            // other three panes carry only "fade".
            builder.AddAttribute(120, "class", "tab-pane fade show active");
            builder.AddAttribute(121, "id", TabGuid_Siparis);
            builder.AddAttribute(122, "role", "tabpanel");
            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(125, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(126, "div");
            builder.AddAttribute(127, "class", "w-100 overflow-hidden");
            builder.OpenElement(128, "div");
            builder.AddAttribute(129, "class", "row mx-0");

            builder.OpenElement(130, "div");
            builder.AddAttribute(131, "class", "col-12");
            // The grid is handed SiparisDetDataSource as it stands at render time, with paging and
            // sorting switched off and a fixed height.
            builder.OpenComponent<GridView>(132);
            builder.AddComponentParameter(133, "Data", SiparisDetDataSource);
            builder.AddComponentParameter(134, "style", "height: 39vh;");
            builder.AddComponentParameter(135, "TextWrapEnabled", false);
            builder.AddComponentParameter(136, "Pager", false);
            builder.AddComponentParameter(137, "ShowAllRows", true);
            builder.AddComponentParameter(138, "AllowSort", false);
            builder.AddComponentParameter(139, "VirtualScrollingEnabled", true);
            // Casting to RenderFragment converts the SiparisDetColumns method group into a
            // delegate, and the next line does the same with a RenderFragment of the cell context
            // for the display template.
            builder.AddAttribute(140, "Columns", (RenderFragment)SiparisDetColumns);
            builder.AddAttribute(760, "DataColumnCellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)SiparisDetCellDisplayTemplate);
            // The framework assigns siparisDetGrid only once the grid exists, so the field is
            // still unset while the first render tree is being built.
            builder.AddComponentReferenceCapture(767, reference => siparisDetGrid = (GridView)reference);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(769, "div");
            builder.AddAttribute(770, "class", "col-12 d-flex");

            builder.OpenElement(771, "div");
            builder.AddAttribute(772, "class", "d-flex flex-column flex-start text-nowrap");
            builder.OpenElement(773, "div");
            builder.AddAttribute(774, "class", "d-flex flex-row");
            // The general discount is bound directly rather than through AddReadOnlyInput and
            // passes no ReadOnly parameter, so the component's own default for that parameter
            // applies.
            builder.OpenComponent<QUAVINEXInput<double?>>(775);
            builder.AddComponentParameter(776, "InputType", InputGroupType.Decimal);
            builder.AddComponentParameter(777, "Label", LocalizedText("geneliskonto"));
            builder.AddComponentParameter(778, "DivCssClass", "align-items-center d-flex p-2");
            builder.AddComponentParameter(779, "Value", Siparis.a_giskonto);
            builder.AddComponentParameter(780, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Siparis.a_giskonto = value));
            builder.AddComponentParameter(781, "ValueExpression", (Expression<Func<double?>>)(() => Siparis.a_giskonto));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(783, "div");
            builder.AddAttribute(784, "class", "d-flex flex-column flex-end flex-grow-1 text-nowrap");
            builder.OpenElement(785, "div");
            builder.AddAttribute(786, "class", "col-12 col-md-4");
            // Each total is a double field of this page; AddTotalInput fixes the type, format and
            // alignment, so a caller supplies only the keys and the field three times.
            AddTotalInput(builder, 787, "tooltip_satisdagitim_siparisrevizyondetay_toplam", "toplam",
                toplam, value => toplam = value, () => toplam);
            AddTotalInput(builder, 799, "tooltip_satisdagitim_siparisrevizyondetay_kiskontotoplam", "kiskontotoplam",
                kiskontotoplam, value => kiskontotoplam = value, () => kiskontotoplam);
            AddTotalInput(builder, 811, "tooltip_satisdagitim_siparisrevizyondetay_giskontotoplam", "giskontotoplam",
                giskontotoplam, value => giskontotoplam = value, () => giskontotoplam);
            AddTotalInput(builder, 823, "tooltip_satisdagitim_siparisrevizyondetay_aratoplam", "aratoplam",
                aratoplam, value => aratoplam = value, () => aratoplam);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(835, "div");
            builder.AddAttribute(836, "class", "d-flex flex-column justify-content-between");
            builder.OpenElement(837, "div");
            AddTotalInput(builder, 838, "tooltip_satisdagitim_siparisrevizyondetay_kdvtoplami", "kdvtoplami",
                kdvtoplami, value => kdvtoplami = value, () => kdvtoplami);
            AddTotalInput(builder, 850, "tooltip_satisdagitim_siparisrevizyondetay_doviztoplam", "doviztop",
                doviztop, value => doviztop = value, () => doviztop);
            AddTotalInput(builder, 862, "tooltip_satisdagitim_siparisrevizyondetay_geneltoplam", "geneltoplam",
                geneltoplam, value => geneltoplam = value, () => geneltoplam);
            builder.CloseElement();
            builder.CloseElement();

            // These five closes end, in order, the totals row, the row mx-0 div, the w-100 div,
            // the bordered div and the pane itself; a miscount would nest the next pane inside
            // this one.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Order details tab
            builder.OpenElement(874, "div");
            builder.AddAttribute(875, "class", "tab-pane fade");
            builder.AddAttribute(876, "id", TabGuid_Detay);
            builder.AddAttribute(877, "role", "tabpanel");
            builder.OpenElement(878, "div");
            builder.AddAttribute(879, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(880, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(881, "div");
            builder.AddAttribute(882, "class", "w-100 overflow-hidden");
            builder.OpenElement(883, "div");
            builder.AddAttribute(884, "class", "row mx-0");
            builder.OpenElement(885, "div");
            builder.AddAttribute(886, "class", "row mt-4 mx-2");
            builder.OpenElement(887, "div");
            builder.AddAttribute(888, "class", "d-flex gap-10 flex-column flex-md-row");
            // General info sits directly in the flex container opened above, while the date and
            // special-code sections that follow are each wrapped in a full-width row inside the
            // same container.
            AddTreeContent(builder, 889, "genelbilgiler", GenelBilgilerContent);

            builder.OpenElement(990, "div");
            builder.AddAttribute(991, "class", "row w-100 my-5");
            AddTreeContent(builder, 992, "tarihbilgileri", TarihBilgileriContent);
            builder.CloseElement();

            builder.OpenElement(1014, "div");
            builder.AddAttribute(1015, "class", "row w-100 my-5");
            AddTreeContent(builder, 1016, "ozelkodbilgisi", OzelKodBilgisiContent);
            builder.CloseElement();

            // Six closes match the six elements opened from the pane down to the flex container.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Customer tab
            builder.OpenElement(1056, "div");
            builder.AddAttribute(1057, "class", "tab-pane fade");
            builder.AddAttribute(1058, "id", TabGuid_Cari);
            builder.AddAttribute(1059, "role", "tabpanel");
            builder.OpenElement(1060, "div");
            builder.AddAttribute(1061, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(1062, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(1063, "div");
            builder.AddAttribute(1064, "class", "w-100 overflow-hidden");
            builder.OpenElement(1065, "div");
            builder.AddAttribute(1066, "class", "row mx-0");
            builder.OpenElement(1067, "div");
            builder.AddAttribute(1068, "class", "row mt-4 mx-2");
            builder.OpenElement(1069, "div");
            builder.AddAttribute(1070, "class", "d-flex flex-row-fluid gap-10");
            // Invoice and shipment trees share one flex row; their region numbers 1071 and 1175
            // only have to increase, since each region restarts its inner numbering.
            AddTreeContent(builder, 1071, "faturabilgileri", FaturaBilgileriContent);
            AddTreeContent(builder, 1175, "sevkiyatbilgileri", SevkiyatBilgileriContent);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Payment and shipment tab
            builder.OpenElement(1229, "div");
            builder.AddAttribute(1230, "class", "tab-pane fade");
            builder.AddAttribute(1231, "id", TabGuid_Sevkiyat);
            builder.AddAttribute(1232, "role", "tabpanel");
            builder.OpenElement(1233, "div");
            builder.AddAttribute(1234, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(1235, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(1236, "div");
            builder.AddAttribute(1237, "class", "w-100 overflow-hidden");
            builder.OpenElement(1238, "div");
            builder.AddAttribute(1239, "class", "row mx-0");
            builder.OpenElement(1240, "div");
            builder.AddAttribute(1241, "class", "row mt-4 mx-2");
            builder.OpenElement(1242, "div");
            builder.AddAttribute(1243, "class", "d-flex flex-row-fluid gap-10");
            // This last pane holds a single tree; its six closes mirror the other panes'
            // structure.
            AddTreeContent(builder, 1244, "odemesevkiyatbilgileri", OdemeSevkiyatBilgileriContent);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The first close ends the tab-content container, the second the outer card.
            builder.CloseElement();
            builder.CloseElement();

            // The toast provider renders after the card and its instance is captured into
            // toastProvider for other members of the page.
            builder.OpenComponent<ToastProvider>(1288);
            builder.AddComponentReferenceCapture(1289, reference => toastProvider = (ToastProvider)reference);
            builder.CloseComponent();
        }

        /// <summary>
        /// Every label, tooltip and tab title is looked up through the Localizer indexer using the
        /// key exactly as given.
        /// </summary>
        private string LocalizedText(string key) => Localizer[key];

        /// <summary>
        /// One li and a pair wrapped in a region, so every call can number its nodes 0 to 6
        /// regardless of where the caller places it; active only appends "active" to the otherwise
        /// identical class string.
        /// </summary>
        private void AddTabLink(RenderTreeBuilder builder, int sequence, string tabId, string titleKey, bool active)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "class", active
                ? "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active"
                : "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            // data-bs-toggle="tab" leaves tab switching to Bootstrap's script in the browser; no
            // Blazor state changes on a click, so all four panes are always rendered and shown or
            // hidden by CSS classes.
            builder.AddAttribute(4, "data-bs-toggle", "tab");
            builder.AddAttribute(5, "href", "#" + tabId);
            builder.AddContent(6, LocalizedText(titleKey));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The given fragment becomes the tree's ChildContent, the title is localized from
        /// titleKey, and TreeViewOpened is always true, so each section starts expanded.
        /// </summary>
        private void AddTreeContent(RenderTreeBuilder builder, int sequence, string titleKey, RenderFragment childContent)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QuavinexTreeContent>(0);
            builder.AddComponentParameter(1, "Title", LocalizedText(titleKey));
            builder.AddComponentParameter(2, "TreeViewOpened", true);
            builder.AddAttribute(3, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Optional parameters are added only when non-null while their sequence slots 2, 4 and 7
        /// stay reserved, so skipping one keeps the remaining numbers fixed and increasing; for
        /// example the code field emits 1, 3, 5, 6, 8, 9, 10 and the rate field adds 4 with value
        /// 5.
        /// </summary>
        private void AddReadOnlyInput<TValue>(RenderTreeBuilder builder, int sequence, string tooltipKey, InputGroupType inputType, string labelKey,
            TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression,
            int? decimals = null, string displayFormat = null, string inputCssClass = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "InfoTooltip", LocalizedText(tooltipKey));
            if (displayFormat != null)
                builder.AddComponentParameter(2, "DisplayFormat", displayFormat);
            builder.AddComponentParameter(3, "InputType", inputType);
            if (decimals != null)
                builder.AddComponentParameter(4, "Decimals", decimals);
            builder.AddComponentParameter(5, "Label", LocalizedText(labelKey));
            // ReadOnly is always true here, so every input created through this helper is
            // read-only.
            builder.AddComponentParameter(6, "ReadOnly", true);
            if (inputCssClass != null)
                builder.AddComponentParameter(7, "InputCssClass", inputCssClass);
            // The callback is created with this page as receiver, so a change written through
            // setValue triggers a re-render of the page itself.
            builder.AddComponentParameter(8, "Value", value);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddComponentParameter(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Routes a total through AddReadOnlyInput with TValue inferred as double, type Amount,
        /// Decimals 99, right alignment via text-end and the standard "N2" format, which shows two
        /// decimal places with group separators; under an en-US culture a total of 1234.5 displays
        /// as 1,234.50.
        /// </summary>
        private void AddTotalInput(RenderTreeBuilder builder, int sequence, string tooltipKey, string labelKey,
            double value, Action<double> setValue, Expression<Func<double>> valueExpression)
        {
            AddReadOnlyInput(builder, sequence, tooltipKey, InputGroupType.Amount, labelKey, value, setValue, valueExpression,
                decimals: 99, displayFormat: "N2", inputCssClass: "text-end");
        }
    }
}
