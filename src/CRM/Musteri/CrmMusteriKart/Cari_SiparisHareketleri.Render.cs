/*
 * Builds the order-movements tab with RenderTreeBuilder calls instead of markup. A titled tree
 * panel wraps a grid template whose header holds the filters and search button and whose body
 * holds the grid. BuildRenderTree lays out the outer divs and passes the remaining pieces down as
 * RenderFragment delegates, which the components invoke when they render. The filters write into
 * component state (tarihDevir, ebelgeid), the button runs CariSiparisHareketButton, and the grid
 * reads CariSiparisHareketDataSource. AddFilterLabel and AddColumn wrap repeated blocks in regions
 * so their inner sequence numbers can restart at zero.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_SiparisHareketleri
    {
        /// <summary>
        /// Shared by all three filter cells: stacked on small screens and laid out as a row from
        /// the lg breakpoint up.
        /// </summary>
        private const string FilterCellCss = "d-flex flex-column flex-lg-row align-items-center me-2 mb-2 col-12 col-lg-auto";
        private const string FilterLabelCss = "quavinex-default-input-text d-flex justify-content-center align-items-center w-80";

        /// <summary>
        /// Indexes the injected localizer and converts the LocalizedString to its text; the
        /// captions, labels and button text below go through it.
        /// </summary>
        private string Translate(string key) => Localizer[key];

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Six nested divs supply padding and Bootstrap row layout; the six CloseElement calls
            // below close them innermost first, so the counts must stay matched.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");

            // The content is a method group cast to RenderFragment, so RenderTreeContent runs only
            // when the panel renders its child content.
            builder.OpenComponent<Components.General.QuavinexTreeContent>(13);
            builder.AddComponentParameter(14, "Title", Translate("siparishareketleri"));
            builder.AddComponentParameter(15, "TreeViewOpened", true);
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)RenderTreeContent);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderTreeContent(RenderTreeBuilder builder)
        {
            // grid receives whatever gridSiparisHareket holds when this fragment runs; that field
            // is only set by the reference capture in RenderGridBody after the grid renders, so on
            // the first render it is still null.
            builder.OpenComponent<Components.General.GridViewTemplate>(17);
            builder.AddComponentParameter(18, "grid", gridSiparisHareket);
            builder.AddComponentParameter(19, "HeaderCssClas", "col-12 d-flex mb-2 bg-gray-300i bg-opacity-25 flex-column flex-md-row");
            builder.AddComponentParameter(20, "GridHeader", (RenderFragment)RenderGridHeader);
            builder.AddComponentParameter(76, "GridBody", (RenderFragment)RenderGridBody);
            builder.CloseComponent();
        }

        private void RenderGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "d-flex flex-wrap align-items-center row");

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", FilterCellCss);
            AddFilterLabel(builder, 25, "tariharaligi");
            // Checked, CheckedChanged and CheckedExpression together do what @bind-Checked would:
            // the callback writes the new state back to tarihDevir, and the expression names the
            // bound property.
            builder.OpenComponent<DxCheckBox<bool>>(31);
            builder.AddComponentParameter(32, "CssClass", "me-2");
            builder.AddComponentParameter(33, "Checked", tarihDevir);
            builder.AddComponentParameter(34, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => tarihDevir = value));
            builder.AddComponentParameter(35, "CheckedExpression", (Expression<Func<bool>>)(() => tarihDevir));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", FilterCellCss);
            AddFilterLabel(builder, 39, "belgeturu");
            // Values are the int keys of eBelgeTur and the shown text is its localized value.
            // ebelgeid starts at 0, which is none of the keys 33, 34, 126 or 127, so no type
            // matches until the user picks one.
            builder.OpenComponent<DxComboBox<KeyValuePair<int, string>, int>>(45);
            builder.AddComponentParameter(46, "ValueFieldName", "Key");
            builder.AddComponentParameter(47, "TextFieldName", "Value");
            builder.AddComponentParameter(48, "Data", (IEnumerable<KeyValuePair<int, string>>)eBelgeTur);
            builder.AddComponentParameter(49, "style", "height:25px;");
            builder.AddComponentParameter(50, "CssClass", "form-control ms-2 p-0 d-flex me-2");
            builder.AddComponentParameter(51, "Value", ebelgeid);
            builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<int>(this, value => ebelgeid = value));
            builder.AddComponentParameter(53, "ValueExpression", (Expression<Func<int>>)(() => ebelgeid));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", FilterCellCss);
            AddFilterLabel(builder, 57, "stokdurumu");
            builder.OpenComponent<DxComboBox<string, string>>(63);
            builder.AddComponentParameter(64, "style", "height:25px;");
            builder.AddComponentParameter(65, "CssClass", "form-control p-0 d-flex me-2");
            builder.CloseComponent();

            // These wrapper divs open before the stock-status cell (sequence 55) is closed, so the
            // button renders inside that cell; the three CloseElement calls below close 68, 67 and
            // 55 in that order.
            builder.OpenElement(67, "div");
            builder.OpenElement(68, "div");
            builder.AddAttribute(69, "class", "d-flex flex-column flex-lg-row align-items-center me-2 mb-2 mt-2 col-12 col-lg-auto");
            builder.OpenComponent<DxButton>(70);
            builder.AddComponentParameter(71, "Text", Translate("bul"));
            // Creating the callback with this component as receiver makes Blazor re-render the
            // component after CariSiparisHareketButton completes, so the grid picks up the
            // replaced data source. The handler takes no argument, so the MouseEventArgs is
            // dropped.
            builder.AddComponentParameter(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, CariSiparisHareketButton));
            builder.AddComponentParameter(73, "Attributes", new Dictionary<string, object> { ["title"] = "Bul" });
            builder.AddComponentParameter(74, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(75, "CssClass", "btn btn-light-primary hover-elevate-up form-control mb-2 me-2 p-2 d-flex align-items-center justify-content-center");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The region gives the label its own sequence space, so the fixed inner numbers 0 to 4
        /// cannot clash with the caller's; only the sequence argument (25, 39, 57) must be unique.
        /// The same translated text serves as both label and tooltip.
        /// </summary>
        private void AddFilterLabel(RenderTreeBuilder builder, int sequence, string key)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<Components.General.TooltipLabel>(0);
            builder.AddComponentParameter(1, "Label", Translate(key));
            builder.AddComponentParameter(2, "LabelCssClass", FilterLabelCss);
            builder.AddComponentParameter(3, "TooltipEnabled", true);
            builder.AddComponentParameter(4, "TooltipText", Translate(key));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderGridBody(RenderTreeBuilder builder)
        {
            // The grid receives the current list instance on each render, so the search assigning
            // a new list is what refreshes the rows.
            builder.OpenComponent<Components.General.GridView>(77);
            builder.AddComponentParameter(78, "Data", (object)CariSiparisHareketDataSource);
            builder.AddComponentParameter(79, "style", "height: 64vh;");
            builder.AddComponentParameter(80, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(81, "FocusedRowEnabled", true);
            builder.AddComponentParameter(82, "ShowFilterRow", true);
            builder.AddComponentParameter(83, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(84, "ShowRowContextMenu", true);
            builder.AddComponentParameter(85, "TextWrapEnabled", false);
            builder.AddComponentParameter(86, "PageSize", 30);
            builder.AddComponentParameter(87, "CssClass", "mb-2");
            builder.AddComponentParameter(88, "Pager", false);
            builder.AddComponentParameter(89, "Columns", (RenderFragment)RenderGridColumns);
            // Runs after the GridView renders and stores the instance in gridSiparisHareket, the
            // field that RenderTreeContent passes to the template as grid.
            builder.AddComponentReferenceCapture(269, value => gridSiparisHareket = (Components.General.GridView)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each call opens its own region at a spaced sequence (90, 95, 101, ...), increasing in
        /// call order. The first 13 columns are shown and the last 13 start hidden.
        /// </summary>
        private void RenderGridColumns(RenderTreeBuilder builder)
        {
            // width: null suppresses the Width parameter, so this column alone gets no width;
            // every other column gets the default "auto".
            AddColumn(builder, 90, Translate("siparistarihi"), "a_tarih", width: null);
            AddColumn(builder, 95, Translate("belgeno"), "a_bno");
            AddColumn(builder, 101, Translate("stokkodu"), "a_kod");
            AddColumn(builder, 107, Translate("stokadi"), "a_adi");
            AddColumn(builder, 113, Translate("depoadi"), "a_depo");
            AddColumn(builder, 119, Translate("birimfiyati"), "a_brmfiy", alignRight: true);
            // N2 shows two decimals, e.g. 1234.5 becomes 1,234.50 under en-US; unlike the later
            // money columns, this one is not passed right alignment.
            AddColumn(builder, 126, Translate("tutar"), "a_tutar", displayFormat: "N2");
            AddColumn(builder, 133, Translate("satiraciklamasi"), "a_ack");
            AddColumn(builder, 139, Translate("sipariskapanan"), "a_kapamik");
            AddColumn(builder, 145, Translate("sipariskalan"), "a_kalan");
            AddColumn(builder, 151, Translate("kdvtutari"), "a_kdvtut", alignRight: true, displayFormat: "N2");
            AddColumn(builder, 159, Translate("kdvharic"), "a_kdvhkaltut", alignRight: true, displayFormat: "N2");
            AddColumn(builder, 167, Translate("kalantutar"), "a_kaltut", alignRight: true, displayFormat: "N2");
            AddColumn(builder, 175, Translate("barkod"), "a_barkod", visible: false);
            AddColumn(builder, 182, Translate("belgeaciklamasi"), "a_belack", visible: false);
            AddColumn(builder, 189, Translate("birim"), "a_birim", visible: false);
            AddColumn(builder, 196, Translate("siparismiktari"), "a_mik", visible: false);
            // Each caption joins the translated word with a number, giving four captions that
            // differ only in that suffix.
            AddColumn(builder, 203, Translate("grup") + " 1", "a_grup1", visible: false);
            AddColumn(builder, 210, Translate("grup") + " 2", "a_grup2", visible: false);
            AddColumn(builder, 217, Translate("grup") + " 3", "a_grup3", visible: false);
            AddColumn(builder, 224, Translate("grup") + " 4", "a_grup4", visible: false);
            AddColumn(builder, 231, Translate("isktutari"), "a_isktut", alignRight: true, visible: false, displayFormat: "N2");
            AddColumn(builder, 240, Translate("kdv"), "a_kdv", visible: false);
            AddColumn(builder, 247, Translate("kdvharictutar"), "a_kdvhtut", alignRight: true, visible: false, displayFormat: "N2");
            AddColumn(builder, 256, Translate("pb"), "pbkod", visible: false);
            AddColumn(builder, 263, Translate("siptelefon"), "a_tel", visible: false);
        }

        /// <summary>
        /// Every column gets MinWidth 120. The four optional parameters are added only when
        /// requested, each under its own fixed sequence 4 to 7, so a skipped one leaves a gap
        /// instead of shifting the numbers of the others.
        /// </summary>
        private static void AddColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName,
            string? width = "auto", bool alignRight = false, bool visible = true, string? displayFormat = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", 120);
            if (width is not null)
                builder.AddComponentParameter(4, "Width", width);
            if (alignRight)
                builder.AddComponentParameter(5, "TextAlignment", GridTextAlignment.Right);
            if (!visible)
                builder.AddComponentParameter(6, "Visible", false);
            if (displayFormat is not null)
                builder.AddComponentParameter(7, "DisplayFormat", displayFormat);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
