/*
 * Builds, with hand-written RenderTreeBuilder calls, the tabbed body of a Blazor component that
 * lists a customer account's records in six grids: movements, invoices, waybills, orders, quotes
 * and cheques/notes. BuildTabs writes a Bootstrap tab strip, then one pane per tab. Each pane
 * hosts a GridViewTemplate that gets one grid field plus a header fragment and a body fragment.
 * Clicking a tab records that tab's id in activeGuid, while Bootstrap's client-side toggle shows
 * the matching pane. BuildHareketlerHeader is the first tab's header. It holds the date-range
 * switch, the start and end dates and the branch selection, which stay in fields until the search
 * button calls HareketGetir, and a menu item that calls RaporGoster.
 */
using QUAVINEXModels.Models.Api;
using Fleck;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using System.Formats.Asn1;
using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Security.Claims;
using DevExpress.Xpo;
using Client.Components.Resources;
using Client.Utilities;
using DevExpress.Blazor;
using Client.Services;
using Client.Components.Models;
using Client.Components.InputGroups;
using Client.Components.General;
using Client.Models;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        #region Tabs
        /// <summary>
        /// Emits a ul of six nav-item entries, then a tab-content div with six panes in the same
        /// order. Each link's href is "#" plus a TabGuid value, and it must equal the id of its
        /// pane, or Bootstrap's data-bs-toggle finds no pane to show. Only the first link carries
        /// "active" and only the first pane carries "show active". So the movements tab is the one
        /// shown on first render, whatever activeGuid holds. The sequence numbers are fixed
        /// literals that Blazor's diff compares between renders. Changing or reusing one makes
        /// frames rebuild or mismatch instead of updating in place.
        /// </summary>
        private void BuildTabs(RenderTreeBuilder builder)
        {
            builder.OpenElement(7, "ul");
            builder.AddAttribute(8, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");

            builder.OpenElement(9, "li");
            builder.AddAttribute(10, "class", "nav-item");
            // The click handler sits on the li, not on the anchor, so it fires for clicks anywhere
            // in the item. Because the callback is created with this as receiver, ComponentBase
            // re-renders this component after SelectHareketlerTab has run.
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectHareketlerTab));
            builder.OpenElement(12, "a");
            builder.AddAttribute(13, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active");
            builder.AddAttribute(14, "data-bs-toggle", "tab");
            builder.AddAttribute(15, "href", "#" + TabGuid_Hareketler);
            builder.AddContent(16, Localizer["hareketler"].Value);
            builder.CloseElement();
            builder.CloseElement();
            // Whitespace-only markup that mirrors the spacing between list items in markup form.
            // It has no effect on behaviour.
            builder.AddMarkupContent(17, "\r\n            ");

            builder.OpenElement(18, "li");
            builder.AddAttribute(19, "class", "nav-item");
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectFaturalarTab));
            builder.OpenElement(21, "a");
            builder.AddAttribute(22, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(23, "data-bs-toggle", "tab");
            builder.AddAttribute(24, "href", "#" + TabGuid_Faturalar);
            builder.AddContent(25, Localizer["faturalar"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(26, "\r\n            ");

            builder.OpenElement(27, "li");
            builder.AddAttribute(28, "class", "nav-item");
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectIrsaliyelerTab));
            builder.OpenElement(30, "a");
            builder.AddAttribute(31, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(32, "data-bs-toggle", "tab");
            builder.AddAttribute(33, "href", "#" + TabGuid_Irsaliyeler);
            builder.AddContent(34, Localizer["irsaliyeler"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(35, "\r\n            ");

            builder.OpenElement(36, "li");
            builder.AddAttribute(37, "class", "nav-item");
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectSiparislerTab));
            builder.OpenElement(39, "a");
            builder.AddAttribute(40, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(41, "data-bs-toggle", "tab");
            builder.AddAttribute(42, "href", "#" + TabGuid_Siparisler);
            builder.AddContent(43, Localizer["siparisler"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(44, "\r\n            ");

            builder.OpenElement(45, "li");
            builder.AddAttribute(46, "class", "nav-item");
            builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectTekliflerTab));
            builder.OpenElement(48, "a");
            builder.AddAttribute(49, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(50, "data-bs-toggle", "tab");
            builder.AddAttribute(51, "href", "#" + TabGuid_Teklifler);
            builder.AddContent(52, Localizer["teklifler"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n            ");

            builder.OpenElement(54, "li");
            builder.AddAttribute(55, "class", "nav-item");
            builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectCekSenetTab));
            builder.OpenElement(57, "a");
            builder.AddAttribute(58, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
            builder.AddAttribute(59, "data-bs-toggle", "tab");
            builder.AddAttribute(60, "href", "#" + TabGuid_CekSenet);
            builder.AddContent(61, Localizer["ceksenet"].Value);
            builder.CloseElement();
            builder.CloseElement();
            // Three closes here: the anchor, the li and the ul itself, since this is the last tab
            // entry. The panes that follow are siblings of the ul, not children.
            builder.CloseElement();
            builder.AddMarkupContent(62, "\r\n        ");

            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "tab-content");
            builder.AddAttribute(65, "id", "myTabContent");

            // The first pane is the only one with "show active", matching the first link's
            // "active" class. Moving that class to another tab means changing both the link and
            // the pane together.
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "tab-pane fade show active h-100");
            builder.AddAttribute(68, "id", TabGuid_Hareketler);
            builder.AddAttribute(69, "role", "tabpanel");
            builder.AddAttribute(70, "aria-labelledby", "hareketler-tab");
            // Every pane passes the same header CSS class, FullHeight false and a 44vh height.
            // Only the grid field and the two fragments differ from pane to pane.
            builder.OpenComponent<GridViewTemplate>(71);
            builder.AddComponentParameter(72, "grid", gridHareket);
            builder.AddComponentParameter(73, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(74, "FullHeight", false);
            builder.AddComponentParameter(75, "Height", "44vh");
            // The header fragment BuildHareketlerHeader numbers its frames from 77 to 139, which
            // fits inside the gap before 140. GridViewTemplate invokes it inside its own render
            // tree, so those numbers are compared only within that tree, not against this method's
            // numbers.
            builder.AddAttribute(76, "GridHeader", new RenderFragment(BuildHareketlerHeader));
            // GridHeader and GridBody are set with AddAttribute on the component frame. That still
            // arrives at GridViewTemplate as a parameter, in the same way as the
            // AddComponentParameter calls above.
            builder.AddAttribute(140, "GridBody", new RenderFragment(RenderHareketGrid));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(400, "\r\n            \r\n            ");

            builder.OpenElement(401, "div");
            builder.AddAttribute(402, "class", "tab-pane fade");
            builder.AddAttribute(403, "id", TabGuid_Faturalar);
            builder.AddAttribute(404, "role", "tabpanel");
            builder.AddAttribute(405, "aria-labelledby", "faturalar-tab");
            builder.OpenComponent<GridViewTemplate>(406);
            builder.AddComponentParameter(407, "grid", gridFatura);
            builder.AddComponentParameter(408, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(409, "FullHeight", false);
            builder.AddComponentParameter(410, "Height", "44vh");
            builder.AddAttribute(411, "GridHeader", new RenderFragment(RenderFaturaFiltresi));
            builder.AddAttribute(475, "GridBody", new RenderFragment(RenderFaturaGrid));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(960, "\r\n            \r\n            ");

            builder.OpenElement(961, "div");
            builder.AddAttribute(962, "class", "tab-pane fade");
            builder.AddAttribute(963, "id", TabGuid_Irsaliyeler);
            builder.AddAttribute(964, "role", "tabpanel");
            builder.AddAttribute(965, "aria-labelledby", "irsaliyeler-tab");
            builder.OpenComponent<GridViewTemplate>(966);
            // The grid field is named gridİrsaliye, with a dotted capital İ. It must be referenced
            // with exactly that character.
            builder.AddComponentParameter(967, "grid", gridİrsaliye);
            builder.AddComponentParameter(968, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(969, "FullHeight", false);
            builder.AddComponentParameter(970, "Height", "44vh");
            builder.AddAttribute(971, "GridHeader", new RenderFragment(RenderHareketFiltreleri));
            builder.AddAttribute(1040, "GridBody", new RenderFragment(BuildIrsaliyeGrid));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(1591, "\r\n            \r\n            ");

            builder.OpenElement(1592, "div");
            builder.AddAttribute(1593, "class", "tab-pane fade");
            builder.AddAttribute(1594, "id", TabGuid_Siparisler);
            builder.AddAttribute(1595, "role", "tabpanel");
            builder.AddAttribute(1596, "aria-labelledby", "siparisler-tab");
            builder.OpenComponent<GridViewTemplate>(1597);
            builder.AddComponentParameter(1598, "grid", gridSiparis);
            builder.AddComponentParameter(1599, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(1600, "FullHeight", false);
            builder.AddComponentParameter(1601, "Height", "44vh");
            builder.AddAttribute(1602, "GridHeader", new RenderFragment(SiparisFiltresi));
            builder.AddAttribute(1666, "GridBody", new RenderFragment(RenderSiparisGrid));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(2219, "\r\n            \r\n            ");

            builder.OpenElement(2220, "div");
            builder.AddAttribute(2221, "class", "tab-pane fade h-100");
            builder.AddAttribute(2222, "id", TabGuid_Teklifler);
            builder.AddAttribute(2223, "role", "tabpanel");
            builder.AddAttribute(2224, "aria-labelledby", "teklifler-tab");
            builder.OpenComponent<GridViewTemplate>(2225);
            builder.AddComponentParameter(2226, "grid", gridTeklifler);
            builder.AddComponentParameter(2227, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(2228, "FullHeight", false);
            builder.AddComponentParameter(2229, "Height", "44vh");
            builder.AddAttribute(2230, "GridHeader", new RenderFragment(TeklifFiltresi));
            builder.AddAttribute(2294, "GridBody", new RenderFragment(RenderTeklifGrid));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(2569, "\r\n            \r\n            ");

            builder.OpenElement(2570, "div");
            builder.AddAttribute(2571, "class", "tab-pane fade h-100");
            builder.AddAttribute(2572, "id", TabGuid_CekSenet);
            builder.AddAttribute(2573, "role", "tabpanel");
            builder.AddAttribute(2574, "aria-labelledby", "teklifler-tab");
            builder.OpenComponent<GridViewTemplate>(2575);
            builder.AddComponentParameter(2576, "grid", gridCekSenet);
            builder.AddComponentParameter(2577, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(2578, "FullHeight", false);
            builder.AddComponentParameter(2579, "Height", "44vh");
            builder.AddAttribute(2580, "GridHeader", new RenderFragment(CekSenetFiltresi));
            builder.AddAttribute(2644, "GridBody", new RenderFragment(BuildCekSenetGrid));
            builder.CloseComponent();
            builder.CloseElement();

            // Closes the tab-content div that wraps all six panes. Each pane's own div is closed
            // right after its GridViewTemplate component.
            builder.CloseElement();
        }

        /// <summary>
        /// Each Select handler only stores its tab's id in activeGuid. They load no data and do not
        /// switch panes themselves, because the visible pane is changed on the client by Bootstrap.
        /// </summary>
        private void SelectHareketlerTab()
        {
            activeGuid = TabGuid_Hareketler;
        }

        private void SelectFaturalarTab()
        {
            activeGuid = TabGuid_Faturalar;
        }

        private void SelectIrsaliyelerTab()
        {
            activeGuid = TabGuid_Irsaliyeler;
        }

        private void SelectSiparislerTab()
        {
            activeGuid = TabGuid_Siparisler;
        }

        private void SelectTekliflerTab()
        {
            activeGuid = TabGuid_Teklifler;
        }

        private void SelectCekSenetTab()
        {
            activeGuid = TabGuid_CekSenet;
        }
        #endregion

        #region HareketlerHeader
        /// <summary>
        /// Builds the filter bar of the movements tab, in four groups. First a checkbox for the
        /// date range and two date inputs, then a branch multi-select, then a search button, and
        /// finally a dropdown menu. Entered values are only written into fields (tarihDevir through
        /// OnCheckedChanged, DateHareket1, DateHareket2, seciliSubeler). They reach the data only
        /// when the user clicks the search button, which calls HareketGetir.
        /// </summary>
        private void BuildHareketlerHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "d-flex flex-column flex-md-row col-md-12 gap-md-3");

            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "d-flex flex-row");
            // The checkbox shows tarihDevir and passes each new value to OnCheckedChanged. The
            // date inputs below read tarihDevir for their Disabled state, so they only follow the
            // checkbox once that field holds the new value.
            builder.OpenComponent<QUAVINEXCheckboxInput>(81);
            builder.AddComponentParameter(82, "InfoTooltip", Localizer["tooltip_finans_cari_hareketbilgileri_tariharaligi"].Value);
            builder.AddComponentParameter(83, "Label", Localizer["tariharaligi"].Value);
            builder.AddComponentParameter(84, "CheckboxValue", tarihDevir);
            // The lambda ignores the mouse or other event details and forwards only the boolean.
            // Since the receiver is this, the component re-renders afterwards, which refreshes the
            // Disabled state of both date inputs.
            builder.AddComponentParameter(85, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, value =>
            {
                OnCheckedChanged(value);
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(86, "\r\n                                ");

            builder.OpenElement(87, "div");
            builder.AddAttribute(88, "class", "d-flex flex-column flex-sm-row");
            builder.OpenComponent<QUAVINEXInput<DateTime>>(89);
            // The start date can be edited only while tarihDevir is true. When it is false the
            // field keeps its last value, but it is shown disabled.
            builder.AddComponentParameter(90, "Disabled", !tarihDevir);
            builder.AddComponentParameter(91, "Type", InputGroupType.Date);
            builder.AddComponentParameter(92, "Label", Localizer["baslangictarihi"].Value);
            builder.AddComponentParameter(93, "Value", DateHareket1);
            // ValueChanged only assigns DateHareket1. Nothing here checks that the start date is
            // on or before the end date, and nothing reloads the grid.
            builder.AddComponentParameter(94, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value =>
            {
                DateHareket1 = value;
            }));
            // Value, ValueChanged and ValueExpression together form the same trio that @bind-Value
            // generates. ValueExpression tells the input which field it is bound to.
            builder.AddComponentParameter(95, "ValueExpression", (Expression<Func<DateTime>>)(() => DateHareket1));
            builder.CloseComponent();
            builder.AddMarkupContent(96, "\r\n                                    ");
            builder.OpenComponent<QUAVINEXInput<DateTime>>(97);
            // The end date follows the same rule as the start date. It is disabled unless
            // tarihDevir is true, and it is stored in DateHareket2 without any further action.
            builder.AddComponentParameter(98, "Disabled", !tarihDevir);
            builder.AddComponentParameter(99, "Type", InputGroupType.Date);
            builder.AddComponentParameter(100, "Label", Localizer["bitistarihi"].Value);
            builder.AddComponentParameter(101, "Value", DateHareket2);
            builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value =>
            {
                DateHareket2 = value;
            }));
            builder.AddComponentParameter(103, "ValueExpression", (Expression<Func<DateTime>>)(() => DateHareket2));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(104, "\r\n                            ");

            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "d-flex flex-column flex-md-row justify-content-center");
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "align-items-center d-flex flex-nowrap");
            builder.OpenComponent<TooltipLabel>(109);
            builder.AddComponentParameter(110, "Label", Localizer["sube"].Value);
            builder.AddComponentParameter(111, "TooltipEnabled", true);
            builder.AddComponentParameter(112, "TooltipText", Localizer["sube"].Value);
            builder.CloseComponent();
            builder.AddMarkupContent(113, "\r\n                                    ");
            // Multi-select dropdown over Subeler, showing each SubeModel's adi property as its
            // text. The current selection comes from seciliSubeler.
            builder.OpenComponent<QuavinexDropdownBox<SubeModel>>(114);
            builder.AddComponentParameter(115, "TextFieldName", "adi");
            builder.AddComponentParameter(116, "ListBoxData", (IEnumerable<SubeModel>)Subeler);
            builder.AddComponentParameter(117, "SelectedValues", seciliSubeler);
            // The dropdown reports its selection as object, and the code casts it straight to
            // List<SubeModel>. Any other runtime type throws InvalidCastException inside the
            // callback. The received list replaces seciliSubeler as a whole; it is not merged with
            // the previous selection.
            builder.AddComponentParameter(118, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, items =>
            {
                seciliSubeler = (List<SubeModel>)items;
            }));
            builder.AddComponentParameter(119, "SelectAll", true);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(120, "\r\n                            ");

            builder.OpenElement(121, "div");
            builder.AddAttribute(122, "class", "d-flex flex-center p-2");
            // The search button. Its Text is localized, but its title attribute is the literal
            // "Bul", so the tooltip stays the same in every language.
            builder.OpenComponent<DxButton>(123);
            builder.AddComponentParameter(124, "RenderStyle", ButtonRenderStyle.Secondary);
            builder.AddComponentParameter(125, "Text", Localizer["bul"].Value);
            builder.AddComponentParameter(126, "Attributes", new Dictionary<string, object> { ["title"] = "Bul" });
            // HareketGetir is the single point where the entered date range and branch selection
            // are used. Changing a filter without clicking here leaves the grid as it was.
            builder.AddComponentParameter(127, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, HareketGetir));
            builder.AddComponentParameter(128, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(129, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
            builder.CloseComponent();
            builder.AddMarkupContent(130, "\r\n                                ");
            // A raw markup button with data-bs-toggle="dropdown". Bootstrap opens the ul that
            // comes right after it, so the button and the menu must stay adjacent siblings. Markup
            // content added this way is written as it is and carries no Blazor event handlers.
            builder.AddMarkupContent(131, "<button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"fas fa-ellipsis-vertical\"></i></button>\r\n                                ");
            builder.OpenElement(132, "ul");
            builder.AddAttribute(133, "class", "dropdown-menu");
            // The first menu item is static markup with href "#". Unlike the next item, it has no
            // Blazor handler attached.
            builder.AddMarkupContent(134, "<li><a class=\"dropdown-item\" href=\"#\">İşlemi Detay Göster</a></li>\r\n                                    ");
            builder.OpenElement(135, "li");
            builder.OpenElement(136, "a");
            builder.AddAttribute(137, "class", "dropdown-item");
            // The second item is built as real elements instead of markup, because only this way
            // can the onclick callback that calls RaporGoster be attached.
            builder.AddAttribute(138, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RaporGoster));
            builder.AddMarkupContent(139, "Hareket Yazdır");
            builder.CloseElement();
            builder.CloseElement();
            // Closes the dropdown ul and the search-button group. The last close in the method
            // ends the outer flex container opened at the top.
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
        #endregion
    }
}
