/*
 * Builds the account-movement filter bar by hand with a RenderTreeBuilder: a checkbox that gates a
 * date range, two date inputs, a branch multi-select, a search button and a small action menu.
 * Each input writes its new value straight into a field of this partial class through its change
 * callback. The search button calls HareketFaturaGetir and the menu's print entry calls
 * RaporGoster. The dates' enabled state is computed from tarihDevir on every render, so they
 * follow the checkbox only after its handler runs and the component re-renders.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Services;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart;
 
public partial class Cari_HareketBilgileri
{
  #region Görünüm

  /// <summary>
  /// The sequence numbers 412 to 478 are fixed literals so Blazor's diff can match frames between
  /// renders; they must stay unique and unchanging within this builder, and every OpenElement or
  /// OpenComponent needs its matching Close call in the same order.
  /// </summary>
  private void HareketFiltreRender(RenderTreeBuilder builder)
  {
    builder.OpenElement(412, "div");
    builder.AddAttribute(413, "class", "d-flex flex-column flex-md-row");
    builder.OpenElement(414, "div");
    builder.AddAttribute(415, "class", "d-flex flex-row");
    builder.OpenComponent<BYMCheckboxInput>(416);
    builder.AddComponentParameter(417, "InfoTooltip", (string)Localizer["tooltip_finans_cari_hareketbilgileri_tariharaligi"]);
    builder.AddComponentParameter(418, "Label", (string)Localizer["tariharaliği"]);
    // The checkbox is bound one way: it shows tarihDevir, and the field changes only if
    // OnCheckedChanged updates it.
    builder.AddComponentParameter(419, "CheckboxValue", tarihDevir);
    builder.AddComponentParameter(420, "CheckboxValueChanged", EventCallback.Factory.Create(this, (bool value) => OnCheckedChanged(value)));
    builder.CloseComponent();
    builder.AddMarkupContent(421, "\r\n                            ");
    builder.OpenElement(422, "div");
    builder.AddAttribute(423, "class", "d-flex flex-column flex-sm-row");
    builder.OpenComponent<BYMInput<DateTime>>(424);
    // When tarihDevir is false, both date inputs render disabled. When it is true, both become
    // editable together.
    builder.AddComponentParameter(425, "Disabled", !tarihDevir);
    builder.AddComponentParameter(426, "InputType", InputGroupType.Date);
    builder.AddComponentParameter(427, "Label", "");
    builder.AddComponentParameter(428, "LabelCssClass", "d-none");
    builder.AddComponentParameter(429, "CssClass", "align-items-center d-flex p-2");
    builder.AddComponentParameter(430, "Value", DateHareket1);
    // A callback created with this as receiver makes the component re-render after the assignment,
    // so the new date is reflected in the next frame.
    builder.AddComponentParameter(431, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => DateHareket1 = value));
    // Value, ValueChanged and ValueExpression together mirror what @bind-Value generates, so all
    // three must name the same field.
    builder.AddComponentParameter(432, "ValueExpression", (Expression<Func<DateTime>>)(() => DateHareket1));
    builder.CloseComponent();
    builder.AddMarkupContent(433, "\r\n                                ");
    builder.OpenComponent<BYMInput<DateTime>>(434);
    builder.AddComponentParameter(435, "Disabled", !tarihDevir);
    builder.AddComponentParameter(436, "InputType", InputGroupType.Date);
    builder.AddComponentParameter(437, "Label", "");
    builder.AddComponentParameter(438, "LabelCssClass", "d-none");
    builder.AddComponentParameter(439, "CssClass", "align-items-center d-flex p-2");
    builder.AddComponentParameter(440, "Value", DateHareket2);
    builder.AddComponentParameter(441, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => DateHareket2 = value));
    builder.AddComponentParameter(442, "ValueExpression", (Expression<Func<DateTime>>)(() => DateHareket2));
    builder.CloseComponent();
    builder.CloseElement();
    builder.CloseElement();
    builder.AddMarkupContent(443, "\r\n                        ");
    builder.OpenElement(444, "div");
    builder.AddAttribute(445, "class", "d-flex flex-column flex-md-row justify-content-center");
    builder.OpenElement(446, "div");
    builder.AddAttribute(447, "class", "align-items-center d-flex flex-nowrap");
    builder.OpenComponent<TooltipLabel>(448);
    builder.AddComponentParameter(449, "Label", (string)Localizer["sube"]);
    builder.AddComponentParameter(450, "LabelCssClass", "bym-default-input-text col-2 pe-2");
    builder.AddComponentParameter(451, "TooltipEnabled", true);
    builder.AddComponentParameter(452, "TooltipText", "Şube");
    builder.CloseComponent();
    builder.AddMarkupContent(453, "\r\n                                ");
    builder.OpenComponent<QuavinexDropdownBox<SubeModel>>(454);
    builder.AddComponentParameter(455, "TextFieldName", "adi");
    builder.AddComponentParameter(456, "ListBoxData", (IEnumerable<SubeModel>)Subeler);
    builder.AddComponentParameter(457, "SelectedValues", (object)seciliSubeler);
    // The callback assumes the dropdown returns a List<SubeModel>; any other runtime type throws
    // at this cast.
    builder.AddComponentParameter(458, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, items => seciliSubeler = (List<SubeModel>)items));
    // With SelectAll set to true, the dropdown is given the option to pick every branch at once.
    builder.AddComponentParameter(459, "SelectAll", true);
    builder.CloseComponent();
    builder.CloseElement();
    builder.CloseElement();
    builder.AddMarkupContent(460, "\r\n                        ");
    builder.OpenElement(461, "div");
    builder.AddAttribute(462, "class", "d-flex flex-center p-2");
    builder.OpenComponent<DxButton>(463);
    builder.AddComponentParameter(464, "RenderStyle", ButtonRenderStyle.Secondary);
    builder.AddComponentParameter(465, "Text", (string)Localizer["bul"]);
    builder.AddComponentParameter(466, "Attributes", new Dictionary<string, object> { ["title"] = "Bul" });
    // Wrapping the handler as Func<Task> drops the MouseEventArgs; EventCallback awaits the
    // returned task and then re-renders this component.
    builder.AddComponentParameter(467, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(HareketFaturaGetir)));
    builder.AddComponentParameter(468, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
    builder.AddComponentParameter(469, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
    builder.CloseComponent();
    // This toggle is static markup opened by Bootstrap's data-bs-toggle, so Blazor neither tracks
    // nor handles its clicks.
    builder.AddMarkupContent(470, "\r\n                            <button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2 fas fa-ellipsis-vertical\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"></button>\r\n                            ");
    builder.OpenElement(471, "ul");
    builder.AddAttribute(472, "class", "dropdown-menu");
    builder.AddMarkupContent(473, "<li><a class=\"dropdown-item\" href=\"#\">İşlemi Detay Göster</a></li>\r\n                                ");
    builder.OpenElement(474, "li");
    builder.OpenElement(475, "a");
    builder.AddAttribute(476, "class", "dropdown-item");
    // Passing an EventCallback to onclick makes Blazor attach a real event handler, so this print
    // entry runs RaporGoster on the client.
    builder.AddAttribute(477, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(RaporGoster)));
    builder.AddMarkupContent(478, "Hareket Yazdır");
    // These five closes end, in order, the anchor, the list item, the list, the button container
    // and the outer flex container opened at the top.
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }

  #endregion

}
