/*
 * Builds, in code rather than markup, the filter bar for a customer card's transaction list. It
 * has three blocks: a date-range toggle with start and end date inputs, a multi-select branch
 * dropdown, and a find button with an actions menu. Each input writes its value straight back into
 * a member of this component: tarihDevir, DateHareket1, DateHareket2 or seciliSubeler. The find
 * button then awaits HareketİrsaliyeGetir, and the menu's print item awaits RaporGoster. Every
 * callback is created with this component as receiver, so the bar is rebuilt after each change.
 */
using Client.Services;
using QUAVINEXModels.Models.Api;
using Client.Components.Resources;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Policy;
using System.Threading.Tasks;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using QUAVINEXModels.Models.Backend.Finans;
using Microsoft.AspNetCore.Components;
using Client.Components.Models;
using Client.Components.General;
using Client.Components.InputGroups;
using QUAVINEXModels.Models.Backend.Common.SistemAyarlari;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DevExpress.Blazor;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        #region Property

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public Client.Pages.FinansYonetimi.Cari.CariKart.Cari Page { get; set; }
        /// <summary>
        /// Starts false, so both date inputs render disabled until the checkbox is ticked.
        /// </summary>
        private bool tarihDevir { get; set; } = false;

        /// <summary>
        /// Get-only and starts as an empty list, so the branch dropdown offers nothing unless a
        /// derived class overrides it or the list is filled in place.
        /// </summary>
        protected virtual List<SubeModel> Subeler { get; } = new List<SubeModel>() { };
        #endregion

        #region Render
        /// <summary>
        /// Each Open call is matched by a Close in nesting order. The sequence numbers are fixed
        /// literals that rise through the method, which lets Blazor's diff match frames between
        /// renders. Keep each number tied to its source line when editing.
        /// </summary>
        private void RenderHareketFiltreleri(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column flex-md-row col-md-12 gap-md-3");

            // Tarih aralığı seçimi
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-row");

            builder.OpenComponent<QUAVINEXCheckboxInput>(4);
            builder.AddComponentParameter(5, "InfoTooltip", (string)Localizer["tooltip_finans_cari_hareketbilgileri_tariharaligi"]);
            builder.AddComponentParameter(6, "Label", (string)Localizer["tariharaliği"]);
            // Passes the current flag, and changes go through OnCheckedChanged. The receiver then
            // re-renders, so the Disabled values below are evaluated again.
            builder.AddComponentParameter(7, "CheckboxValue", tarihDevir);
            builder.AddComponentParameter(8, "CheckboxValueChanged",
                EventCallback.Factory.Create<bool>(this, new Action<bool>(value => OnCheckedChanged(value))));
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-sm-row");

            builder.OpenComponent<QUAVINEXInput<DateTime>>(11);
            // Disabled is the inverse of tarihDevir. With the box unticked, the start date cannot
            // be edited, though DateHareket1 keeps whatever value it holds.
            builder.AddComponentParameter(12, "Disabled", !tarihDevir);
            builder.AddComponentParameter(13, "InputType", InputGroupType.Date);
            builder.AddComponentParameter(14, "Label", (string)Localizer["baslangictarihi"]);
            builder.AddComponentParameter(15, "Value", DateHareket1);
            builder.AddComponentParameter(16, "ValueChanged",
                EventCallback.Factory.Create<DateTime>(this, new Action<DateTime>(value => DateHareket1 = value)));
            // Value, ValueChanged and ValueExpression all refer to DateHareket1, which gives the
            // input two-way binding to that member.
            builder.AddComponentParameter(17, "ValueExpression",
                (System.Linq.Expressions.Expression<Func<DateTime>>)(() => DateHareket1));
            builder.CloseComponent();

            builder.OpenComponent<QUAVINEXInput<DateTime>>(18);
            builder.AddComponentParameter(19, "Disabled", !tarihDevir);
            builder.AddComponentParameter(20, "InputType", InputGroupType.Date);
            builder.AddComponentParameter(21, "Label", (string)Localizer["bitistarihi"]);
            builder.AddComponentParameter(22, "Value", DateHareket2);
            builder.AddComponentParameter(23, "ValueChanged",
                EventCallback.Factory.Create<DateTime>(this, new Action<DateTime>(value => DateHareket2 = value)));
            // Same binding triple as the start date, here all aimed at DateHareket2.
            builder.AddComponentParameter(24, "ValueExpression",
                (System.Linq.Expressions.Expression<Func<DateTime>>)(() => DateHareket2));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            // Şube seçimi
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "d-flex flex-column flex-md-row justify-content-center");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "align-items-center d-flex flex-nowrap");

            builder.OpenComponent<TooltipLabel>(29);
            builder.AddComponentParameter(30, "Label", (string)Localizer["sube"]);
            builder.AddComponentParameter(31, "TooltipEnabled", true);
            builder.AddComponentParameter(32, "TooltipText", (string)Localizer["sube"]);
            builder.CloseComponent();

            builder.OpenComponent<QuavinexDropdownBox<SubeModel>>(33);
            builder.AddComponentParameter(34, "TextFieldName", "adi");
            // The list is passed as IEnumerable<SubeModel> and each item's text comes from its adi
            // property.
            builder.AddComponentParameter(35, "ListBoxData", (IEnumerable<SubeModel>)Subeler);
            builder.AddComponentParameter(36, "SelectedValues", (object)seciliSubeler);
            builder.AddComponentParameter(37, "SelectedValuesChanged",
                EventCallback.Factory.Create<object>(this, new Action<object>(items => seciliSubeler = (List<SubeModel>)items)));
            // Turns on the dropdown's select-all option.
            builder.AddComponentParameter(38, "SelectAll", true);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();

            // Bul ve işlem menüsü
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "d-flex flex-center p-2");

            builder.OpenComponent<DxButton>(41);
            builder.AddComponentParameter(42, "RenderStyle", ButtonRenderStyle.Info);
            builder.AddComponentParameter(43, "Text", (string)Localizer["bul"]);
            builder.AddComponentParameter(44, "Attributes", new Dictionary<string, object>() { ["title"] = "Bul" });
            builder.AddComponentParameter(45, "Click",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(HareketİrsaliyeGetir)));
            builder.AddComponentParameter(46, "IconCssClass", "dxbl-image fs-2x fas fa-magnifying-glass me-1");
            builder.AddComponentParameter(47, "CssClass", "w-100px btn btn-light-primary hover-elevate-up form-control me-2 p-21 d-flex align-items-center justify-content-center");
            builder.CloseComponent();

            // Static markup button that Bootstrap's data-bs-toggle="dropdown" uses to open the
            // ul.dropdown-menu that follows it. The list must stay its next sibling inside the
            // same div.
            builder.AddMarkupContent(48, "<button type=\"button\" class=\"btn btn-light-success hover-elevate-up ms-2\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"fas fa-ellipsis-vertical\"></i></button>");

            builder.OpenElement(49, "ul");
            builder.AddAttribute(50, "class", "dropdown-menu");

            builder.OpenElement(51, "li");
            builder.OpenElement(52, "a");
            builder.AddAttribute(53, "class", "dropdown-item");
            builder.AddAttribute(54, "href", "#");
            builder.AddContent(55, (string)Localizer["islemidetaygoster"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(56, "li");
            builder.OpenElement(57, "a");
            builder.AddAttribute(58, "class", "dropdown-item");
            // Bound as an onclick EventCallback, so choosing this item awaits RaporGoster and then
            // re-renders this component.
            builder.AddAttribute(59, "onclick",
                EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(RaporGoster)));
            builder.AddContent(60, (string)Localizer["hareketiyazdir"]);
            builder.CloseElement();
            builder.CloseElement();

            // Closes, in order, the menu list, the find/menu container and the outermost flex div
            // opened at the start of the method.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        #endregion
    }
}
