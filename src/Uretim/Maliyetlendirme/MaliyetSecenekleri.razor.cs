/*
 * Renders a form for cost-distribution options and keeps every value the user enters in the
 * component's own private properties. There is no Razor markup: BuildRenderTree lays out the page
 * directly with three collapsible sections and a save button. Each date editor and select box is
 * wired with a value, a changed callback and an expression, which is the expanded form of two-way
 * binding, so edits write back into the fields. Two pairs of checkboxes go through handlers that
 * keep each pair mutually exclusive. Two select-box handlers copy codes from the picked model into
 * the fields, turning null into an empty string.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Client.Utilities;
using Microsoft.Extensions.Localization;
using Client.Components.Resources;
using Client.Components.Utilities;
using System.Linq.Expressions;
using System.Net.Http;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using QUAVINEXModels.Models.Api;
using Client.Pages;
using Client.Services;
using Client.Components.General;
using Serilog.Events;

namespace Client.Pages.Uretim.Maliyetlendirme
{
    public class MaliyetSecenekleri : ComponentBase
    {
        /// <summary>
        /// These services come from the DI container; the render code uses Localizer to look up
        /// every section title, label and checkbox caption by key.
        /// </summary>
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
        /// The six dates form three from/to pairs, each shown on one row under the kayittarihi,
        /// baslamatarihi and bitistarihi labels. Every field starts at DateTime.Now from when the
        /// component is created, so each pair begins as an empty range on today's date. The stored
        /// value keeps that time of day even though the editors use a short-date mask.
        /// </summary>
        DateTime kbasDate { get; set; } = DateTime.Now;
        DateTime kbitDate { get; set; } = DateTime.Now;
        DateTime bbasDate { get; set; } = DateTime.Now;
        DateTime bbitDate { get; set; } = DateTime.Now;
        DateTime bitbasDate { get; set; } = DateTime.Now;
        DateTime bbitbitDate { get; set; } = DateTime.Now;
        /// <summary>
        /// fisKod and fisAciklama hold the chosen distribution slip, and uretimKod holds the chosen
        /// production's number. They start empty, and the select handlers never store null in them.
        /// </summary>
        string fisAciklama { get; set; } = "";
        string fisKod { get; set; } = "";
        string uretimKod { get; set; } = "";

        /// <summary>
        /// mikDagit/tutDagit form one pair and secDagit/tumDagit the other. All four start false,
        /// so no box is ticked on first render. After the first click in a pair, its handler leaves
        /// exactly one of the two true.
        /// </summary>
        bool mikDagit { get; set; }
        bool tutDagit { get; set; }
        bool tumDagit { get; set; }
        bool secDagit { get; set; }
        /// <summary>
        /// Set from the picked production order's id. It is reset to 0 when the "all productions"
        /// option is ticked, so 0 is the no-production state.
        /// </summary>
        int uretimId { get; set; }
        /// <summary>
        /// Receives the new state of the quantity checkbox and always sets the amount flag to the
        /// opposite. Example: with mikDagit true, unticking it gives mikDagit false and tutDagit
        /// true, so the pair can never end up both unticked through this handler.
        /// </summary>
        void OnCheckedMikChanged(bool value)
        {
            if (value)
            {
                mikDagit = true;
                tutDagit = false;
            }
            else
            {
                mikDagit = false;
                tutDagit = true;
            }
        }
        /// <summary>
        /// Mirror of OnCheckedMikChanged for the amount checkbox. Ticking it clears mikDagit, and
        /// unticking it sets mikDagit, so one of the two stays selected.
        /// </summary>
        void OnCheckedTutChanged(bool value)
        {
            if (value)
            {
                tutDagit = true;
                mikDagit = false;
            }
            else
            {
                tutDagit = false;
                mikDagit = true;
            }
        }
        /// <summary>
        /// Ticking "selected productions" clears tumDagit, and unticking it switches to tumDagit.
        /// This handler leaves uretimKod and uretimId untouched, so a production picked earlier
        /// stays in place.
        /// </summary>
        void OnCheckedSecDagitChanged(bool value)
        {
            if (value)
            {
                secDagit = true;
                tumDagit = false;
            }
            else
            {
                secDagit = false;
                tumDagit = true;
            }
        }
        /// <summary>
        /// Besides flipping the pair, ticking "all productions" wipes the chosen production. After
        /// the next render the production picker shows empty text and uretimId is 0. Unticking
        /// switches back to secDagit but does not restore the earlier production.
        /// </summary>
        void OnCheckedTumDagitChanged(bool value)
        {
            if (value)
            {
                tumDagit = true;
                secDagit = false;
                uretimKod = "";
                uretimId = 0;
            }
            else
            {
                tumDagit = false;
                secDagit = true;
            }
        }
        /// <summary>
        /// Called through the slip select box's Selected callback with the chosen model. It copies
        /// a_kod into fisKod and a_ack into fisAciklama, using "" for null. The callback targets
        /// this component, so Blazor renders once when the method first yields at the delay and
        /// again when the task completes. The assignments come after the await, so the picker text
        /// and the read-only description show the new slip in that second render.
        /// </summary>
        protected virtual async Task MaliyetSelectboxSelected(UretimMaliyetDagitFisModel e)
        {
            await Task.Delay(10);
            if (e.a_ack != null)
                fisAciklama = e.a_ack;
            else
                fisAciklama = "";
            if (e.a_kod != null)
                fisKod = e.a_kod;
            else
                fisKod = "";
        }
        /// <summary>
        /// Called through the production select box's Selected callback. It stores uretim_no as the
        /// picker text ("" when null) and always takes the id. Typing in the picker changes only
        /// uretimKod through TextChanged; uretimId changes only when an item is actually selected
        /// here.
        /// </summary>
        protected virtual async Task UretimSelectboxSelected(UretimEmriModel e)
        {
            await Task.Delay(1);
            if (e.uretim_no != null)
                uretimKod = e.uretim_no;
            else
                uretimKod = "";
            uretimId = e.id;
        }

        /// <summary>
        /// The outer row holds two columns. The left column has the date section and the
        /// general-definitions section; the right column has the slip section and the save button.
        /// The sequence numbers are literal constants per call site, so Blazor's diff matches the
        /// same frames on every render. Changing them to computed values would break that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row col-md-6 col-sm-12 align-items-start ms-2");

            builder.OpenComponent<QuavinexTreeContent>(4);
            builder.AddComponentParameter(5, "Title", Localizer["uretimtarihleri"].Value);
            builder.AddComponentParameter(6, "TreeViewOpened", true);
            // The child content is a lambda that reads the date fields each time it runs. Every
            // re-render of this component therefore passes the current dates back into the
            // editors.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenElement(8, "div");
                b.AddAttribute(9, "class", "align-items-center d-flex mb-2 mt-2");
                b.OpenElement(10, "label");
                b.AddAttribute(11, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(12, Localizer["kayittarihi"].Value);
                b.CloseElement();
                b.OpenElement(14, "div");
                b.AddAttribute(15, "class", "w-100 d-flex");
                b.OpenComponent<DxDateEdit<DateTime>>(16);
                b.AddComponentParameter(17, "Mask", DateTimeMask.ShortDate);
                b.AddComponentParameter(18, "CssClass", "form-control p-0 d-flex w-50 ms-1");
                b.AddComponentParameter(19, "PickerDisplayMode", DatePickerDisplayMode.DropDown);
                // Date, DateChanged and DateExpression together are what @bind-Date expands to.
                // DateChanged stores the picked value in kbasDate and, via the EventCallback on
                // this, triggers a re-render. DateExpression identifies kbasDate as the bound
                // field for validation.
                b.AddComponentParameter(20, "Date", kbasDate);
                b.AddComponentParameter(21, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => kbasDate = value));
                b.AddComponentParameter(22, "DateExpression", (Expression<Func<DateTime>>)(() => kbasDate));
                b.CloseComponent();
                // The second editor on the row is the "to" end of the kayittarihi range and is
                // bound to kbitDate in the same way.
                b.OpenComponent<DxDateEdit<DateTime>>(24);
                b.AddComponentParameter(25, "Mask", DateTimeMask.ShortDate);
                b.AddComponentParameter(26, "CssClass", "form-control p-0 d-flex w-50 ms-1");
                b.AddComponentParameter(27, "PickerDisplayMode", DatePickerDisplayMode.DropDown);
                b.AddComponentParameter(28, "Date", kbitDate);
                b.AddComponentParameter(29, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => kbitDate = value));
                b.AddComponentParameter(30, "DateExpression", (Expression<Func<DateTime>>)(() => kbitDate));
                b.CloseComponent();
                b.CloseElement();
                b.CloseElement();

                b.OpenElement(32, "div");
                b.AddAttribute(33, "class", "align-items-center d-flex mb-2 mt-2");
                b.OpenElement(34, "label");
                b.AddAttribute(35, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(36, Localizer["baslamatarihi"].Value);
                b.CloseElement();
                b.OpenElement(38, "div");
                b.AddAttribute(39, "class", "w-100 d-flex");
                b.OpenComponent<DxDateEdit<DateTime>>(40);
                b.AddComponentParameter(41, "Mask", DateTimeMask.ShortDate);
                b.AddComponentParameter(42, "CssClass", "form-control p-0 d-flex w-50 ms-1");
                b.AddComponentParameter(43, "PickerDisplayMode", DatePickerDisplayMode.DropDown);
                // Start-date range row: bbasDate is the from value and bbitDate is the to value,
                // bound like the row above.
                b.AddComponentParameter(44, "Date", bbasDate);
                b.AddComponentParameter(45, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => bbasDate = value));
                b.AddComponentParameter(46, "DateExpression", (Expression<Func<DateTime>>)(() => bbasDate));
                b.CloseComponent();
                b.OpenComponent<DxDateEdit<DateTime>>(48);
                b.AddComponentParameter(49, "Mask", DateTimeMask.ShortDate);
                b.AddComponentParameter(50, "CssClass", "form-control p-0 d-flex w-50 ms-1");
                b.AddComponentParameter(51, "PickerDisplayMode", DatePickerDisplayMode.DropDown);
                b.AddComponentParameter(52, "Date", bbitDate);
                b.AddComponentParameter(53, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => bbitDate = value));
                b.AddComponentParameter(54, "DateExpression", (Expression<Func<DateTime>>)(() => bbitDate));
                b.CloseComponent();
                b.CloseElement();
                b.CloseElement();

                b.OpenElement(56, "div");
                b.AddAttribute(57, "class", "align-items-center d-flex mb-2 mt-2");
                b.OpenElement(58, "label");
                b.AddAttribute(59, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(60, Localizer["bitistarihi"].Value);
                b.CloseElement();
                b.OpenElement(62, "div");
                b.AddAttribute(63, "class", "w-100 d-flex");
                b.OpenComponent<DxDateEdit<DateTime>>(64);
                b.AddComponentParameter(65, "Mask", DateTimeMask.ShortDate);
                b.AddComponentParameter(66, "CssClass", "form-control p-0 d-flex w-50 ms-1");
                b.AddComponentParameter(67, "PickerDisplayMode", DatePickerDisplayMode.DropDown);
                // End-date range row: bitbasDate is the from value and bbitbitDate is the to
                // value.
                b.AddComponentParameter(68, "Date", bitbasDate);
                b.AddComponentParameter(69, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => bitbasDate = value));
                b.AddComponentParameter(70, "DateExpression", (Expression<Func<DateTime>>)(() => bitbasDate));
                b.CloseComponent();
                b.OpenComponent<DxDateEdit<DateTime>>(72);
                b.AddComponentParameter(73, "Mask", DateTimeMask.ShortDate);
                b.AddComponentParameter(74, "CssClass", "form-control p-0 d-flex w-50 ms-1");
                b.AddComponentParameter(75, "PickerDisplayMode", DatePickerDisplayMode.DropDown);
                b.AddComponentParameter(76, "Date", bbitbitDate);
                b.AddComponentParameter(77, "DateChanged", EventCallback.Factory.Create<DateTime>(this, value => bbitbitDate = value));
                b.AddComponentParameter(78, "DateExpression", (Expression<Func<DateTime>>)(() => bbitbitDate));
                b.CloseComponent();
                b.CloseElement();
                b.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTreeContent>(80);
            builder.AddComponentParameter(81, "Title", Localizer["geneltanimlar"].Value);
            builder.AddComponentParameter(82, "TreeViewOpened", true);
            builder.AddAttribute(83, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenElement(84, "div");
                b.AddAttribute(85, "class", "w-100 d-flex mb-2");
                b.OpenElement(86, "label");
                b.AddAttribute(87, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(88, Localizer["uretimsec"].Value);
                b.CloseElement();
                // The production picker raises Selected with a whole UretimEmriModel, which goes
                // to UretimSelectboxSelected. Its Text is two-way bound to uretimKod, so clearing
                // uretimKod in OnCheckedTumDagitChanged empties the box on the next render.
                b.OpenComponent<QuavinexSelectBox<UretimEmriModel>>(90);
                b.AddComponentParameter(91, "CssClass", "p-0 d-flex w-100 ms-1");
                b.AddComponentParameter(92, "Selected", EventCallback.Factory.Create<UretimEmriModel>(this, UretimSelectboxSelected));
                b.AddComponentParameter(93, "Text", uretimKod);
                b.AddComponentParameter(94, "TextChanged", EventCallback.Factory.Create<string>(this, value => uretimKod = value));
                b.AddComponentParameter(95, "TextExpression", (Expression<Func<string>>)(() => uretimKod));
                b.CloseComponent();
                b.CloseElement();

                b.OpenElement(97, "div");
                b.AddAttribute(98, "class", "w-100 d-flex");
                b.OpenElement(99, "label");
                b.AddAttribute(100, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(101, Localizer["dagitimturleri"].Value);
                b.CloseElement();
                b.OpenComponent<DxCheckBox<bool>>(103);
                // Checked is read from the field, but changes go through OnCheckedMikChanged
                // rather than a direct assignment. That lets the partner box flip in the same
                // event and redraw in the same render.
                b.AddComponentParameter(104, "Checked", mikDagit);
                b.AddComponentParameter(105, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnCheckedMikChanged));
                b.AddComponentParameter(106, "CssClass", "me-2");
                b.AddComponentParameter(107, "ChildContent", (RenderFragment)(c =>
                {
                    c.OpenElement(108, "label");
                    c.AddAttribute(109, "class", "fs-7");
                    c.AddContent(110, Localizer["miktaragoredagit"].Value);
                    c.CloseElement();
                }));
                b.CloseComponent();
                b.OpenComponent<DxCheckBox<bool>>(112);
                // The amount checkbox uses the mirror handler, so ticking either box unticks the
                // other.
                b.AddComponentParameter(113, "Checked", tutDagit);
                b.AddComponentParameter(114, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnCheckedTutChanged));
                b.AddComponentParameter(115, "CssClass", "me-2");
                b.AddComponentParameter(116, "ChildContent", (RenderFragment)(c =>
                {
                    c.OpenElement(117, "label");
                    c.AddAttribute(118, "class", "fs-7");
                    c.AddContent(119, Localizer["tutaragoredagit"].Value);
                    c.CloseElement();
                }));
                b.CloseComponent();
                b.CloseElement();

                b.OpenElement(121, "div");
                b.AddAttribute(122, "class", "w-100 d-flex mt-2");
                b.OpenElement(123, "label");
                b.AddAttribute(124, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(125, Localizer["uretimturleri"].Value);
                b.CloseElement();
                b.OpenComponent<DxCheckBox<bool>>(127);
                // The production-scope pair works the same way: secDagit limits the distribution
                // to the picked production, and tumDagit applies it to all productions and clears
                // the picker.
                b.AddComponentParameter(128, "Checked", secDagit);
                b.AddComponentParameter(129, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnCheckedSecDagitChanged));
                b.AddComponentParameter(130, "CssClass", "me-2");
                b.AddComponentParameter(131, "ChildContent", (RenderFragment)(c =>
                {
                    c.OpenElement(132, "label");
                    c.AddAttribute(133, "class", "fs-7");
                    c.AddContent(134, Localizer["secilenuretimlereuygula"].Value);
                    c.CloseElement();
                }));
                b.CloseComponent();
                b.OpenComponent<DxCheckBox<bool>>(136);
                b.AddComponentParameter(137, "Checked", tumDagit);
                b.AddComponentParameter(138, "CheckedChanged", EventCallback.Factory.Create<bool>(this, OnCheckedTumDagitChanged));
                b.AddComponentParameter(139, "CssClass", "me-2");
                b.AddComponentParameter(140, "ChildContent", (RenderFragment)(c =>
                {
                    c.OpenElement(141, "label");
                    c.AddAttribute(142, "class", "fs-7");
                    c.AddContent(143, Localizer["tumuretimlereuygula"].Value);
                    c.CloseElement();
                }));
                b.CloseComponent();
                b.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(145, "div");
            builder.AddAttribute(146, "class", "col-md-6 col-sm-12 align-items-center");

            builder.OpenComponent<QuavinexTreeContent>(147);
            builder.AddComponentParameter(148, "Title", Localizer["dagitimfisi"].Value);
            builder.AddComponentParameter(149, "TreeViewOpened", true);
            builder.AddAttribute(150, "ChildContent", (RenderFragment)(b =>
            {
                b.OpenElement(151, "div");
                b.AddAttribute(152, "class", "align-items-center d-flex mb-2");
                b.OpenElement(153, "label");
                b.AddAttribute(154, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(155, Localizer["fiskodu"].Value);
                b.CloseElement();
                // The slip picker follows the same pattern as the production picker. Selected
                // fills both fisKod and fisAciklama, while typing updates only fisKod through
                // TextChanged.
                b.OpenComponent<QuavinexSelectBox<UretimMaliyetDagitFisModel>>(157);
                b.AddComponentParameter(158, "CssClass", "d-flex p-0 w-50");
                b.AddComponentParameter(159, "Selected", EventCallback.Factory.Create<UretimMaliyetDagitFisModel>(this, MaliyetSelectboxSelected));
                b.AddComponentParameter(160, "Text", fisKod);
                b.AddComponentParameter(161, "TextChanged", EventCallback.Factory.Create<string>(this, value => fisKod = value));
                b.AddComponentParameter(162, "TextExpression", (Expression<Func<string>>)(() => fisKod));
                b.CloseComponent();
                b.CloseElement();

                b.OpenElement(164, "div");
                b.AddAttribute(165, "class", "align-items-center d-flex mb-2");
                b.OpenElement(166, "label");
                b.AddAttribute(167, "class", "fw-bold col-2 col-md-2 text-sm-start");
                b.AddContent(168, Localizer["fisaciklama"].Value);
                b.CloseElement();
                // The box is read-only, so its text comes from MaliyetSelectboxSelected, which
                // copies the chosen slip's description. The TextChanged and TextExpression pair
                // only completes the usual binding shape.
                b.OpenComponent<DxTextBox>(170);
                b.AddComponentParameter(171, "CssClass", "form-control p-0 w-50");
                b.AddComponentParameter(172, "ReadOnly", true);
                b.AddComponentParameter(173, "Text", fisAciklama);
                b.AddComponentParameter(174, "TextChanged", EventCallback.Factory.Create<string>(this, value => fisAciklama = value));
                b.AddComponentParameter(175, "TextExpression", (Expression<Func<string>>)(() => fisAciklama));
                b.CloseComponent();
                b.CloseElement();
            }));
            builder.CloseComponent();

            // The button's wrapper gets the button-container class. The style block emitted below
            // positions that class absolutely, which takes the button out of the right column's
            // normal flow.
            builder.OpenElement(177, "div");
            builder.AddAttribute(178, "class", "button-container col-2");
            // The save button gets a localized caption, the success render style and a save icon
            // class.
            builder.OpenComponent<DxButton>(179);
            builder.AddComponentParameter(180, "Text", Localizer["kaydet"].Value);
            builder.AddComponentParameter(181, "RenderStyle", ButtonRenderStyle.Success);
            builder.AddComponentParameter(182, "CssClass", "form-control me-2 p-2");
            builder.AddComponentParameter(183, "IconCssClass", "fas fa-save");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // The style block is emitted as raw markup inside the outer row. It pins
            // .button-container 10px from the bottom and left of the nearest positioned ancestor
            // and lifts it to z-index 1000, above overlapping content.
            builder.AddMarkupContent(185, "<style>\r\n        .button-container {\r\n            position: absolute;\r\n            bottom: 10px;\r\n            left: 10px;\r\n            z-index: 1000;\r\n            /\r\n        }\r\n    </style>");
            // Closes the outer row div opened at sequence 0; the two columns and the style block
            // all sit inside it.
            builder.CloseElement();
        }
    }
}
