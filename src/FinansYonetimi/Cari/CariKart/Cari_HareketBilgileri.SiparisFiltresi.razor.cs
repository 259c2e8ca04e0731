/*
 * Builds the filter bar for the account-movement order list directly on a RenderTreeBuilder. It
 * holds a checkbox that enables a start and end date pair, a multi-select branch dropdown, a
 * search button, and a menu with a print entry. Each input writes back into the component's own
 * fields tarihDevir, DateHareket1, DateHareket2 and seciliSubeler through its change callback.
 * Because of that, HareketSiparisGetir works from whatever those fields hold when the button is
 * clicked. The method only emits markup and wires callbacks; it fetches nothing itself.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Components.InputGroups;
using Client.Components.Models;
using DevExpress.PivotGrid.OLAP.Mdx;
using DevExpress.Utils.Filtering.Internal;
using DevExpress.XtraSpreadsheet.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Headers;
using DevExpress.Blazor.Reporting.Models;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid.Customization.Win;
using DevExpress.XtraPrinting.Native.ExportOptionsControllers;
using DevExpress.XtraReports.Web.ClientControls;
using DevExpress.Xpo.Helpers;
using QUAVINEXModels.ApiControllerModels;
using Microsoft.AspNetCore.Components.Rendering;
using Client.Components.General;
using DevExpress.Blazor;


namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri
    {
        /// <summary>
        /// The sequence numbers run upward from 1603 to 1665 and must stay constant across renders,
        /// because Blazor's diff matches frames by them. Inserting a new element means choosing
        /// numbers that keep this order rather than renumbering at will.
        /// </summary>
        private void RenderHareketFiltreleri(RenderTreeBuilder builder)
        {
            builder.OpenElement(1603, "div");
            builder.AddAttribute(1604, "class", "d-flex flex-column flex-md-row col-md-12 gap-md-3");
            builder.OpenElement(1605, "div");
            builder.AddAttribute(1606, "class", "d-flex flex-row");

            builder.OpenComponent<QUAVINEXCheckboxInput>(1607);
            builder.AddComponentParameter(1608, "InfoTooltip", (string)Localizer["tooltip_finans_cari_hareketbilgileri_tariharaligi"]);
            builder.AddComponentParameter(1609, "Label", (string)Localizer["tariharaligi"]);
            builder.AddComponentParameter(1610, "CheckboxValue", tarihDevir);
            // The new checkbox value goes to OnCheckedChanged instead of straight into tarihDevir.
            // The date inputs therefore follow whatever that method leaves in tarihDevir when the
            // component next renders.
            builder.AddComponentParameter(1611, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { OnCheckedChanged(value); }));
            builder.CloseComponent();
            builder.AddMarkupContent(1612, "\r\n                                ");

            builder.OpenElement(1613, "div");
            builder.AddAttribute(1614, "class", "d-flex flex-column flex-sm-row");

            builder.OpenComponent<QUAVINEXInput<DateTime>>(1615);
            // Both date inputs are disabled whenever tarihDevir is false. They keep their last
            // values while disabled, so DateHareket1 and DateHareket2 are still set even when the
            // date range is switched off.
            builder.AddComponentParameter(1616, "Disabled", !tarihDevir);
            builder.AddComponentParameter(1617, "InputGroupType", InputGroupType.Date);
            builder.AddComponentParameter(1618, "Label", (string)Localizer["baslangictarihi"]);
            builder.AddComponentParameter(1619, "Value", DateHareket1);
            // The ValueChanged plus ValueExpression pair reproduces what @bind-Value would
            // generate. The expression tells the input which field it is bound to, for form field
            // identification.
            builder.AddComponentParameter(1620, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => { DateHareket1 = value; }));
            builder.AddComponentParameter(1621, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => DateHareket1));
            builder.CloseComponent();
            builder.AddMarkupContent(1622, "\r\n                                    ");

            builder.OpenComponent<QUAVINEXInput<DateTime>>(1623);
            builder.AddComponentParameter(1624, "Disabled", !tarihDevir);
            builder.AddComponentParameter(1625, "InputGroupType", InputGroupType.Date);
            builder.AddComponentParameter(1626, "Label", (string)Localizer["bitistarihi"]);
            builder.AddComponentParameter(1627, "Value", DateHareket2);
            // The end date is assigned just as directly as the start date, so a later search sees
            // both exactly as the user typed them.
            builder.AddComponentParameter(1628, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => { DateHareket2 = value; }));
            builder.AddComponentParameter(1629, "ValueExpression", (System.Linq.Expressions.Expression<Func<DateTime>>)(() => DateHareket2));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1630, "\r\n                            ");

            builder.OpenElement(1631, "div");
            builder.AddAttribute(1632, "class", "d-flex flex-column flex-md-row justify-content-center");
            builder.OpenElement(1633, "div");
            builder.AddAttribute(1634, "class", "align-items-center d-flex flex-nowrap");

            builder.OpenComponent<TooltipLabel>(1635);
            builder.AddComponentParameter(1636, "Label", (string)Localizer["sube"]);
            builder.AddComponentParameter(1637, "TooltipEnabled", true);
            builder.AddComponentParameter(1638, "TooltipText", (string)Localizer["sube"]);
            builder.CloseComponent();
            builder.AddMarkupContent(1639, "\r\n                                    ");

            builder.OpenComponent<QuavinexDropdownBox<SubeModel>>(1640);
            builder.AddComponentParameter(1641, "TextFieldName", "adi");
            builder.AddComponentParameter(1642, "ListBoxData", (IEnumerable<SubeModel>)Subeler);
            // The selected list is passed as a plain object. The callback below casts it back, so
            // the dropdown must raise a List<SubeModel>; any other type throws
            // InvalidCastException at the cast.
            builder.AddComponentParameter(1643, "SelectedValues", (object)seciliSubeler);
            builder.AddComponentParameter(1644, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, (object items) => { seciliSubeler = (List<SubeModel>)items; }));
            // SelectAll is set to true for the branch dropdown.
            builder.AddComponentParameter(1645, "SelectAll", true);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1646, "\r\n                            ");

            builder.OpenElement(1647, "div");
            builder.AddAttribute(1648, "class", "d-flex flex-center p-2");

            builder.OpenComponent<DxButton>(1649);
            builder.AddComponentParameter(1650, "RenderStyle", ButtonRenderStyle.Secondary);
            builder.AddComponentParameter(1651, "Text", (string)Localizer["bul"]);
            builder.AddComponentParameter(1652, "Attributes", new Dictionary<string, object> { ["title"] = "Bul" });
            // The search button runs HareketSiparisGetir, which is the step that consumes the
            // filter fields written above.
            builder.AddComponentParameter(1653, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, HareketSiparisGetir));
            builder.AddComponentParameter(1654, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(1655, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
            builder.CloseComponent();
            builder.AddMarkupContent(1656, "\r\n                                ");
            // This toggle is static markup with data-bs-toggle. The ul that follows opens through
            // Bootstrap's client script, not through a Blazor event.
            builder.AddMarkupContent(1657, "<button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"fas fa-ellipsis-vertical\"></i></button>\r\n                                ");

            builder.OpenElement(1658, "ul");
            builder.AddAttribute(1659, "class", "dropdown-menu");
            builder.AddMarkupContent(1660, "<li><a class=\"dropdown-item\" href=\"#\">İşlemi Detay Göster</a></li>\r\n                                    ");
            builder.OpenElement(1661, "li");
            builder.OpenElement(1662, "a");
            builder.AddAttribute(1663, "class", "dropdown-item");
            // The anchor is built element by element instead of as markup content so it can carry
            // a Blazor onclick that calls RaporGoster.
            builder.AddAttribute(1664, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RaporGoster));
            builder.AddMarkupContent(1665, "Hareket Yazdır");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the flex-center div and the outermost container opened at the
            // start of the method, so the element tree stays balanced.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
