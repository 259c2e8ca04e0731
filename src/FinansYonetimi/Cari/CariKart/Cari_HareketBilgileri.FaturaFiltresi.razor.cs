/*
 * Builds, by hand with a RenderTreeBuilder, the filter bar of the invoice movement view: a
 * date-range checkbox, two date inputs, a branch multi-select, a search button and a dropdown menu
 * with a print entry. Each input writes back into a component field (tarihDevir through
 * OnCheckedChanged, DateHareket1, DateHareket2, seciliSubeler) through an EventCallback created
 * with this as receiver, so the component re-renders with the new value. The search button runs
 * HareketFaturaGetir and the print entry runs RaporGoster. BuildTarihInput emits one date input
 * from a base sequence number, so each call takes a block of seven sequence numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        private void RenderFaturaFiltresi(RenderTreeBuilder builder)
        {
            // Every OpenElement or OpenComponent below is matched by a Close call in reverse
            // order; adding or removing one without its partner breaks the render tree.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column flex-md-row col-md-12 gap-md-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-row");

            // Tarih Aralığı Checkbox
            builder.OpenComponent<QUAVINEXCheckboxInput>(4);
            builder.AddComponentParameter(5, "InfoTooltip", (string)Localizer["tooltip_finans_cari_hareketbilgileri_tariharaligi"]);
            builder.AddComponentParameter(6, "Label", (string)Localizer["tariharaliği"]);
            // The checkbox shows tarihDevir, and through BuildTarihInput the same flag also
            // disables both date inputs.
            builder.AddComponentParameter(7, "CheckboxValue", tarihDevir);
            builder.AddComponentParameter(8, "CheckboxValueChanged", EventCallback.Factory.Create<bool>(this, value => OnCheckedChanged(value)));
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-sm-row");
            // The first input uses sequences 11 to 17 and the second uses 20 to 26, which leaves
            // both blocks below 30. A parameter added past sequence + 8 would make the blocks
            // overlap.
            BuildTarihInput(builder, 11, "baslangictarihi", DateHareket1, __value => DateHareket1 = __value, () => DateHareket1);
            BuildTarihInput(builder, 20, "bitistarihi", DateHareket2, __value => DateHareket2 = __value, () => DateHareket2);
            builder.CloseElement();

            // Closes the div opened at sequence 2, which holds the checkbox and the dates.
            builder.CloseElement();

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "d-flex flex-column flex-md-row justify-content-center");

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "align-items-center d-flex flex-nowrap");

            // Şube label
            builder.OpenComponent<TooltipLabel>(34);
            builder.AddComponentParameter(35, "Label", (string)Localizer["sube"]);
            builder.AddComponentParameter(36, "TooltipEnabled", true);
            builder.AddComponentParameter(37, "TooltipText", (string)Localizer["sube"]);
            builder.CloseComponent();

            builder.OpenComponent<QuavinexDropdownBox<SubeModel>>(38);
            builder.AddComponentParameter(39, "TextFieldName", "adi");
            builder.AddComponentParameter(40, "ListBoxData", (IEnumerable<SubeModel>)Subeler);
            // The cast to object matches the dropdown's object-typed SelectedValues parameter.
            builder.AddComponentParameter(41, "SelectedValues", (object)seciliSubeler);
            // The cast throws InvalidCastException whenever the dropdown reports anything other
            // than a List<SubeModel>.
            builder.AddComponentParameter(42, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, items => seciliSubeler = (List<SubeModel>)items));
            builder.AddComponentParameter(43, "SelectAll", true);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "d-flex flex-center p-2");

            builder.OpenComponent<DxButton>(46);
            builder.AddComponentParameter(47, "RenderStyle", ButtonRenderStyle.Info);
            builder.AddComponentParameter(48, "Text", (string)Localizer["bul"]);
            builder.AddComponentParameter(49, "Attributes", new Dictionary<string, object> { { "title", "Bul" } });
            // The search runs only on click; changing a filter field above does not start it.
            builder.AddComponentParameter(50, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, HareketFaturaGetir));
            builder.AddComponentParameter(51, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(52, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
            builder.CloseComponent();

            //Ellipsis Dropdown
            builder.AddMarkupContent(53, "<button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"fas fa-ellipsis-vertical\"></i></button>\r\n                                ");
            builder.OpenElement(54, "ul");
            builder.AddAttribute(55, "class", "dropdown-menu");
            builder.AddMarkupContent(56, "<li><a class=\"dropdown-item\" href=\"#\">İşlemi Detay Göster</a></li>\r\n                                    ");
            builder.OpenElement(57, "li");
            builder.OpenElement(58, "a");
            builder.AddAttribute(59, "class", "dropdown-item");
            // Wrapping RaporGoster in an EventCallback lets Blazor call it and then re-render this
            // component.
            builder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RaporGoster));
            builder.AddContent(61, "Hareket Yazdır");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Closes the div at sequence 44 and then the outer row at sequence 0.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one QUAVINEXInput&lt;DateTime&gt; using sequence through sequence + 6, so callers
        /// must space base sequences at least seven apart. Value, ValueChanged and ValueExpression
        /// form the two-way binding pair: valueChanged assigns the caller's field and the
        /// EventCallback re-renders this component.
        /// </summary>
        private void BuildTarihInput(RenderTreeBuilder builder, int sequence, string labelKey, DateTime value, Action<DateTime> valueChanged, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenComponent<QUAVINEXInput<DateTime>>(sequence);
            // The date is editable only while the range checkbox is unchecked.
            builder.AddComponentParameter(sequence + 1, "Enabled", !tarihDevir);
            builder.AddComponentParameter(sequence + 2, "InputType", InputGroupType.DateTime);
            builder.AddComponentParameter(sequence + 3, "Label", (string)Localizer[labelKey]);
            builder.AddComponentParameter(sequence + 4, "Value", value);
            builder.AddComponentParameter(sequence + 5, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, valueChanged));
            builder.AddComponentParameter(sequence + 6, "ValueExpression", valueExpression);
            builder.CloseComponent();
        }
    }
}
