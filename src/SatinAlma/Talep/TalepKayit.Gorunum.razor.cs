/*
 * Builds the TalepKayit page's render tree by hand. An EditForm over editContext wraps a loading
 * panel, and inside it sit a header card of document fields bound to Talep, a two-tab area holding
 * the line-item grid and the detail sections, and a totals card. After the form come a message
 * box, a toast provider, three helper components and a document-creation popup. Their component
 * references are captured into fields so other methods of the class can call them. BelgeKilit is
 * the shared switch: when it is true the header inputs turn read-only, the grid drops its save
 * handler and context menu and changes edit mode, and the discount-apply button is disabled. Every
 * callback is created with this component as receiver, so each handler is followed by a re-render
 * that reads the updated fields again.
 */
using Client.Components.General.Y_Grid;
using Client.Pages.FinansYonetimi.Cari.CariKart;
using Client.Pages.SatisDagitim.Components;
using DevExpress.Blazor;
using QUAVINEXModels.Models.Api;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using QUAVINEXModels.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Interface;
using Microsoft.Extensions.Localization;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Runs on every render of the page, for example after StateHasChanged or after an event
        /// handler with this component as receiver. The integer passed to each builder call is a
        /// fixed sequence number that only rises through the method. Blazor's diff matches frames
        /// between renders by these numbers, so they must stay literal and constant for each call
        /// site. If they were computed from data, unchanged parts would be torn down and rebuilt.
        /// Gaps such as 165 to 209 or 676 to 874 are allowed.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // EditForm is given EditContext rather than Model. EditForm requires exactly one of
            // the two and throws otherwise, so editContext must already be assigned before the
            // first render. Validation and modified-field tracking for the header inputs live in
            // that context.
            __builder.OpenComponent<EditForm>(0);
            __builder.AddComponentParameter(1, "EditContext", editContext);
            // The form's child content receives the EditContext as formContext, but nothing inside
            // uses it. The inputs read and write the page's fields directly.
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment<EditContext>)(formContext => formBuilder =>
            {
                formBuilder.OpenComponent<LoadingPanelComponent>(3);
                // Visible is bound two-way. VisibleChanged writes the panel's own change back into
                // LoadingPanelVisible, so the page field and the panel stay in step when either
                // side hides or shows it.
                formBuilder.AddComponentParameter(4, "Visible", LoadingPanelVisible);
                formBuilder.AddComponentParameter(5, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanelVisible = value));
                // Everything on the page except the message box, toast and popups is rendered
                // inside the loading panel's child content.
                formBuilder.AddComponentParameter(6, "ChildContent", (RenderFragment)(content =>
                {
                    // Header card
                    content.OpenElement(7, "div");
                    content.AddAttribute(8, "class", "card mb-2");
                    content.OpenElement(9, "div");
                    content.AddAttribute(10, "class", "row mt-4 mx-2");
                    // Below the md breakpoint the three column divs wrap under each other with no
                    // gap. From md up they stay on one line with gap-md-5 spacing, and each w-100
                    // column takes an equal share.
                    content.OpenElement(11, "div");
                    content.AddAttribute(12, "class", "d-flex flex-column-fluid flex-md-nowrap flex-wrap gap-0 gap-md-5");

                    // The first column holds the transaction number, document number and document
                    // date, all stored on Talep.
                    content.OpenElement(13, "div");
                    content.AddAttribute(14, "class", "w-100");

                    // Transaction-number input for Talep.a_kod. ReadOnly follows BelgeKilit, so a
                    // locked document cannot be edited here. F5 is passed as a shortcut key, and
                    // key presses are routed to IslemNo_KeyDown, which decides what any key does.
                    content.OpenComponent<QUAVINEXInput<string>>(15);
                    content.AddComponentParameter(16, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_islemno"]);
                    content.AddComponentParameter(17, "InputGroupType", InputGroupType.IslemNo);
                    content.AddComponentParameter(18, "Label", (string)Localizer["islemno"]);
                    content.AddComponentParameter(19, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(20, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(21, "ShortcutKeys", new List<string> { "F5" });
                    content.AddComponentParameter(22, "KeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, IslemNo_KeyDown));
                    // Value, ValueChanged and ValueExpression together form the expanded
                    // @bind-Value. ValueChanged writes the typed text into Talep.a_kod, and the
                    // receiver this triggers a re-render so Value is read again. ValueExpression
                    // names the same member to EditContext, so validation messages and modified
                    // state attach to Talep.a_kod. It must point at the member that Value reads.
                    content.AddComponentParameter(23, "Value", Talep.a_kod);
                    content.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Talep.a_kod = value));
                    content.AddComponentParameter(25, "ValueExpression", (Expression<Func<string>>)(() => Talep.a_kod));
                    content.CloseComponent();
                    // Emits only whitespace text between sibling inputs. It affects inline spacing
                    // in the DOM and nothing else.
                    content.AddMarkupContent(26, "\r\n                        ");

                    // Document-number input for Talep.a_bno. It follows the same pattern as the
                    // transaction number: locked by BelgeKilit, F5 registered, and keys handled by
                    // BelgeNo_KeyDown.
                    content.OpenComponent<QUAVINEXInput<string>>(27);
                    content.AddComponentParameter(28, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_belgeno"]);
                    content.AddComponentParameter(29, "InputGroupType", InputGroupType.BelgeNo);
                    content.AddComponentParameter(30, "Label", (string)Localizer["belgeno"]);
                    content.AddComponentParameter(31, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(32, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(33, "ShortcutKeys", new List<string> { "F5" });
                    content.AddComponentParameter(34, "KeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, BelgeNo_KeyDown));
                    content.AddComponentParameter(35, "Value", Talep.a_bno);
                    content.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Talep.a_bno = value));
                    content.AddComponentParameter(37, "ValueExpression", (Expression<Func<string>>)(() => Talep.a_bno));
                    content.CloseComponent();
                    content.AddMarkupContent(38, "\r\n                        ");

                    // Document date is a nullable DateTime with a short-date mask, so a cleared
                    // field stores null in Talep.a_tarih rather than a default date.
                    content.OpenComponent<QUAVINEXInput<DateTime?>>(39);
                    content.AddComponentParameter(40, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_belgetarihi"]);
                    content.AddComponentParameter(41, "InputGroupType", InputGroupType.Date);
                    content.AddComponentParameter(42, "Mask", DateTimeMask.ShortDate);
                    content.AddComponentParameter(43, "Label", (string)Localizer["belgetarihi"]);
                    content.AddComponentParameter(44, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(45, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(46, "Value", Talep.a_tarih);
                    content.AddComponentParameter(47, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Talep.a_tarih = value));
                    content.AddComponentParameter(48, "ValueExpression", (Expression<Func<DateTime?>>)(() => Talep.a_tarih));
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(49, "\r\n                    ");

                    // The second column holds warehouse, branch and need date.
                    content.OpenElement(50, "div");
                    content.AddAttribute(51, "class", "w-100");

                    // Warehouse select box bound to the integer id Talep.a_ambar_id. The field
                    // expression is given as For instead of ValueExpression. Two handlers are
                    // wired: Ambar_Selecting receives a SelectBoxSelectingEventArgs<AmbarModel>,
                    // and Ambar_Selected receives the AmbarModel itself. The id is stored through
                    // ValueChanged independently of both handlers.
                    content.OpenComponent<QUAVINEXSelectBoxInput<AmbarModel>>(52);
                    content.AddComponentParameter(53, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_depo"]);
                    content.AddComponentParameter(54, "Label", (string)Localizer["depo"]);
                    content.AddComponentParameter(55, "For", (Expression<Func<int?>>)(() => Talep.a_ambar_id));
                    content.AddComponentParameter(56, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(57, "Selected", EventCallback.Factory.Create<AmbarModel>(this, Ambar_Selected));
                    content.AddComponentParameter(58, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<AmbarModel>>(this, Ambar_Selecting));
                    content.AddComponentParameter(59, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(60, "Value", Talep.a_ambar_id);
                    content.AddComponentParameter(61, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Talep.a_ambar_id = value));
                    content.CloseComponent();
                    content.AddMarkupContent(62, "\r\n                        ");

                    // Branch select box bound to Talep.a_sube_id. Unlike the warehouse box, only a
                    // Selecting handler (Sube_Selecting) is wired and there is no Selected
                    // handler.
                    content.OpenComponent<QUAVINEXSelectBoxInput<SubeModel>>(63);
                    content.AddComponentParameter(64, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_islemsubesi"]);
                    content.AddComponentParameter(65, "Label", (string)Localizer["islemsubesi"]);
                    content.AddComponentParameter(66, "For", (Expression<Func<int?>>)(() => Talep.a_sube_id));
                    content.AddComponentParameter(67, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(68, "Selecting", EventCallback.Factory.Create<SelectBoxSelectingEventArgs<SubeModel>>(this, Sube_Selecting));
                    content.AddComponentParameter(69, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(70, "Value", Talep.a_sube_id);
                    content.AddComponentParameter(71, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Talep.a_sube_id = value));
                    content.CloseComponent();
                    content.AddMarkupContent(72, "\r\n                        ");

                    // Need date, stored as a nullable DateTime in Talep.a_ihtiyactarihi. It has
                    // the same short-date mask and lock behaviour as the document date.
                    content.OpenComponent<QUAVINEXInput<DateTime?>>(73);
                    content.AddComponentParameter(74, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_ihtiyactarihi"]);
                    content.AddComponentParameter(75, "InputGroupType", InputGroupType.Date);
                    content.AddComponentParameter(76, "Mask", DateTimeMask.ShortDate);
                    content.AddComponentParameter(77, "Label", (string)Localizer["ihtiyactarihi"]);
                    content.AddComponentParameter(78, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(79, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(80, "Value", Talep.a_ihtiyactarihi);
                    content.AddComponentParameter(81, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => Talep.a_ihtiyactarihi = value));
                    content.AddComponentParameter(82, "ValueExpression", (Expression<Func<DateTime?>>)(() => Talep.a_ihtiyactarihi));
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(83, "\r\n\r\n                    ");

                    // The third column holds the currency and its exchange rate.
                    content.OpenElement(84, "div");
                    content.AddAttribute(85, "class", "w-100");

                    // Currency select box bound to the id Talep.a_did. It passes neither For nor
                    // ValueExpression, so EditContext gets no field identifier for it.
                    // Doviz_Selected receives the chosen DovizResultModel.
                    content.OpenComponent<QUAVINEXSelectBoxInput<DovizResultModel>>(86);
                    content.AddComponentParameter(87, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_dovizturu"]);
                    content.AddComponentParameter(88, "Label", (string)Localizer["dovizturu"]);
                    content.AddComponentParameter(89, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(90, "Selected", EventCallback.Factory.Create<DovizResultModel>(this, Doviz_Selected));
                    content.AddComponentParameter(91, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(92, "Value", Talep.a_did);
                    content.AddComponentParameter(93, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => Talep.a_did = value));
                    content.CloseComponent();
                    content.AddMarkupContent(94, "\r\n                        ");

                    // Exchange-rate input for the nullable double Talep.a_dkur. It uses the Number
                    // group type and passes MaxLength 5 to the input component.
                    content.OpenComponent<QUAVINEXInput<double?>>(95);
                    content.AddComponentParameter(96, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_dovizkuru"]);
                    content.AddComponentParameter(97, "InputGroupType", InputGroupType.Number);
                    content.AddComponentParameter(98, "MaxLength", (int?)5);
                    content.AddComponentParameter(99, "Label", (string)Localizer["dovizkuru"]);
                    content.AddComponentParameter(100, "ReadOnly", BelgeKilit);
                    content.AddComponentParameter(101, "DivCssClass", "align-items-center col-12 d-flex p-2");
                    content.AddComponentParameter(102, "Value", Talep.a_dkur);
                    content.AddComponentParameter(103, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Talep.a_dkur = value));
                    content.AddComponentParameter(104, "ValueExpression", (Expression<Func<double?>>)(() => Talep.a_dkur));
                    content.CloseComponent();
                    content.CloseElement();

                    // These three closes end, in order, the flex container, the row and the header
                    // card. Every CloseElement must mirror an earlier OpenElement in reverse
                    // order, or the rendered tree nests wrongly.
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(105, "\r\n        ");

                    // Tabs
                    content.OpenElement(106, "div");
                    // Tab strip using Bootstrap nav-tabs. Switching tabs is done by Bootstrap's
                    // data-bs-toggle script in the browser. No C# handler is involved, and no
                    // field records which tab is showing.
                    content.AddAttribute(107, "class", "card mb-0");
                    content.OpenElement(108, "div");
                    content.AddAttribute(109, "class", "mb-0");
                    content.OpenElement(110, "ul");
                    content.AddAttribute(111, "class", "nav nav-tabs flex-nowrap text-nowrap border-bottom-0");

                    content.OpenElement(112, "li");
                    // InvalidTabs marks tabs by position, with 1 for this first tab. For example,
                    // if InvalidTabs contains 1, the class becomes "nav-item invalid-tab".
                    // Otherwise it is "nav-item " with a trailing space, which the browser
                    // ignores.
                    content.AddAttribute(113, "class", "nav-item " + (InvalidTabs.Contains(1) ? "invalid-tab" : ""));
                    content.OpenElement(114, "a");
                    // This link carries active and its pane carries "show active", so the first
                    // tab is the one showing on load. These class strings never change between
                    // renders, so Blazor's diff leaves them untouched and a tab Bootstrap has
                    // switched to stays shown after a re-render.
                    content.AddAttribute(115, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active");
                    content.AddAttribute(116, "data-bs-toggle", "tab");
                    // The href must equal the id of the matching pane. If TabGuid_Teklif held
                    // "t1", the link would be "#t1" and Bootstrap would show the element with id
                    // "t1". The value therefore has to be a valid HTML id without spaces.
                    content.AddAttribute(117, "href", "#" + TabGuid_Teklif);
                    content.AddContent(118, (string)Localizer["teklif"]);
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(119, "\r\n                    ");

                    content.OpenElement(120, "li");
                    // The second tab is checked against position 2 in InvalidTabs. Its href points
                    // at the detail pane through TabGuid_Detay.
                    content.AddAttribute(121, "class", "nav-item " + (InvalidTabs.Contains(2) ? "invalid-tab" : ""));
                    content.OpenElement(122, "a");
                    content.AddAttribute(123, "class", "nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0");
                    content.AddAttribute(124, "data-bs-toggle", "tab");
                    content.AddAttribute(125, "href", "#" + TabGuid_Detay);
                    content.AddContent(126, (string)Localizer["teklifdetaylari"]);
                    content.CloseElement();
                    content.CloseElement();

                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(127, "\r\n        ");

                    // Tab contents
                    content.OpenElement(128, "div");
                    // Both tab panes share one card fixed at 50vh that scrolls vertically. Tall
                    // content in either pane scrolls inside the card instead of pushing the totals
                    // card down.
                    content.AddAttribute(129, "class", "card mb-2 overflow-y-scroll");
                    content.AddAttribute(130, "style", "min-height: 50vh; height: 50vh;");
                    content.OpenElement(131, "div");
                    content.AddAttribute(132, "class", "tab-content");
                    content.AddAttribute(133, "id", "myTabContent");

                    content.OpenElement(134, "div");
                    // The first pane holds the line-item grid. Its id must match the first tab's
                    // href.
                    content.AddAttribute(135, "class", "tab-pane fade show active");
                    content.AddAttribute(136, "id", TabGuid_Teklif);
                    content.AddAttribute(137, "role", "tabpanel");
                    content.OpenElement(138, "div");
                    content.AddAttribute(139, "class", "border-light flex-row h-100 mx-0 p-3");
                    content.AddAttribute(140, "style", "border-start-start-radius: 0px;");
                    content.OpenElement(141, "div");
                    content.AddAttribute(142, "class", "w-100 overflow-hidden");
                    content.OpenElement(143, "div");
                    content.AddAttribute(144, "class", "row mx-0");
                    content.OpenElement(145, "div");
                    content.AddAttribute(146, "class", "col-12");

                    // Line-item grid over TalepDetDataSource. Typing starts an edit and Enter
                    // moves along the row. New rows appear at the bottom. There is no pager and
                    // all rows are shown with virtual scrolling. Sorting and the grid's own
                    // validation are turned off.
                    content.OpenComponent<GridView>(147);
                    content.AddComponentParameter(148, "style", "height: 45vh;");
                    content.AddComponentParameter(149, "EditOnKeyPress", true);
                    content.AddComponentParameter(150, "EnterKeyDirection", GridEnterKeyDirection.Row);
                    content.AddComponentParameter(151, "Data", TalepDetDataSource);
                    content.AddComponentParameter(152, "TextWrapEnabled", false);
                    content.AddComponentParameter(153, "Pager", false);
                    content.AddComponentParameter(154, "ShowAllRows", true);
                    content.AddComponentParameter(155, "AllowSelectRowByClick", true);
                    content.AddComponentParameter(156, "AllowSort", false);
                    content.AddComponentParameter(157, "VirtualScrollingEnabled", true);
                    content.AddComponentParameter(158, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
                    content.AddComponentParameter(159, "ValidationEnabled", false);
                    // Grid_CustomizeEditModel receives every edit model the grid creates, which is
                    // where a new or edited row's model can be prepared before editing begins.
                    content.AddComponentParameter(160, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModel));
                    // When BelgeKilit is true, a null delegate is passed, so Grid_EditModelSaving
                    // is never reached for a locked document. When it is false, every row save
                    // goes through that method.
                    content.AddComponentParameter(161, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, BelgeKilit ? null : (Func<GridEditModelSavingEventArgs, Task>)Grid_EditModelSaving));
                    // Locking also hides the row context menu and switches the grid from in-cell
                    // editing to the EditForm edit mode. The lock therefore changes both how rows
                    // can be edited and whether they can be saved.
                    content.AddComponentParameter(162, "ShowRowContextMenu", !BelgeKilit);
                    content.AddComponentParameter(163, "EditMode", BelgeKilit ? GridEditMode.EditForm : GridEditMode.EditCell);
                    // Grid_RowContextMenuShown is called when the context menu opens, and
                    // GridRowContextMenuItemTemplate renders its items. Both stay wired while
                    // locked, but the menu is only shown when ShowRowContextMenu is true.
                    content.AddComponentParameter(164, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, Grid_RowContextMenuShown));
                    content.AddComponentParameter(165, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)GridRowContextMenuItemTemplate);
                    // Columns and the cell display and edit templates are supplied by method
                    // groups of this class. The large jumps in sequence numbers between these
                    // calls are allowed because only the order matters.
                    content.AddComponentParameter(209, "Columns", (RenderFragment)GridColumnsContent);
                    content.AddComponentParameter(668, "DataColumnCellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)GridCellDisplayTemplate);
                    content.AddComponentParameter(676, "DataColumnCellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)GridCellEditTemplate);
                    // SetGridReference receives the grid instance after it is rendered. Any field
                    // it sets stays unset until the first render completes, so code running
                    // earlier cannot reach the grid.
                    content.AddComponentReferenceCapture(874, SetGridReference);
                    content.CloseComponent();

                    // These five closes end the col-12 div, the row, the overflow wrapper, the
                    // bordered div and the first tab pane.
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(875, "\r\n                ");

                    content.OpenElement(876, "div");
                    // The detail pane has no "show active", so it stays hidden until its tab is
                    // clicked. Its id must match TabGuid_Detay in the second tab's href.
                    content.AddAttribute(877, "class", "tab-pane fade");
                    content.AddAttribute(878, "id", TabGuid_Detay);
                    content.AddAttribute(879, "role", "tabpanel");
                    content.OpenElement(880, "div");
                    content.AddAttribute(881, "class", "border-light flex-row h-100 mx-0 p-3");
                    content.AddAttribute(882, "style", "border-start-start-radius: 0px;");
                    content.OpenElement(883, "div");
                    content.AddAttribute(884, "class", "w-100 overflow-hidden");
                    content.OpenElement(885, "div");
                    content.AddAttribute(886, "class", "row mx-0");
                    content.OpenElement(887, "div");
                    content.AddAttribute(888, "class", "row mt-4 mx-2");
                    content.OpenElement(889, "div");
                    content.AddAttribute(890, "class", "d-flex gap-10 flex-column flex-md-row");

                    // Each detail section is a collapsible QuavinexTreeContent whose body comes
                    // from a method-group fragment. TreeViewOpened true starts the section
                    // expanded.
                    content.OpenComponent<QuavinexTreeContent>(891);
                    content.AddComponentParameter(892, "Title", (string)Localizer["genelbilgiler"]);
                    content.AddComponentParameter(893, "TreeViewOpened", true);
                    content.AddComponentParameter(894, "ChildContent", (RenderFragment)GenelBilgilerContent);
                    content.CloseComponent();
                    content.AddMarkupContent(919, "\r\n\r\n                                        ");

                    content.OpenElement(920, "div");
                    // The document-type and special-code sections are grouped in one full-width
                    // row below the general information section.
                    content.AddAttribute(921, "class", "row w-100 my-5");
                    content.OpenComponent<QuavinexTreeContent>(922);
                    content.AddComponentParameter(923, "Title", (string)Localizer["belgeturbilgisi"]);
                    content.AddComponentParameter(924, "TreeViewOpened", true);
                    content.AddComponentParameter(925, "ChildContent", (RenderFragment)BelgeTurBilgisiContent);
                    content.CloseComponent();
                    content.AddMarkupContent(935, "\r\n                                            ");
                    content.OpenComponent<QuavinexTreeContent>(936);
                    content.AddComponentParameter(937, "Title", (string)Localizer["ozelkodbilgisi"]);
                    content.AddComponentParameter(938, "TreeViewOpened", true);
                    content.AddComponentParameter(939, "ChildContent", (RenderFragment)OzelKodBilgisiContent);
                    content.CloseComponent();
                    content.CloseElement();
                    content.AddMarkupContent(979, "\r\n                                        ");

                    content.OpenElement(980, "div");
                    // The invoice withholding section sits alone in its own full-width row.
                    content.AddAttribute(981, "class", "row w-100 my-5");
                    content.OpenComponent<QuavinexTreeContent>(982);
                    content.AddComponentParameter(983, "Title", (string)Localizer["faturatevkifatbilgileri"]);
                    content.AddComponentParameter(984, "TreeViewOpened", true);
                    content.AddComponentParameter(985, "ChildContent", (RenderFragment)FaturaTevkifatBilgileriContent);
                    content.CloseComponent();
                    content.CloseElement();

                    // These eight closes end the flex container, the two row divs, the overflow
                    // wrapper, the bordered div, the detail pane, the tab-content div and the
                    // tab-content card.
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(996, "\r\n        ");

                    // Totals card
                    content.OpenElement(997, "div");
                    // The totals card has three groups: general discount entry on the left, and
                    // two read-only total columns to the right.
                    content.AddAttribute(998, "class", "card mb-2");
                    content.OpenElement(999, "div");
                    content.AddAttribute(1000, "class", "col-12 d-flex flex-column flex-md-row");

                    content.OpenElement(1001, "div");
                    content.AddAttribute(1002, "class", "d-flex flex-column flex-start text-nowrap");
                    content.OpenElement(1003, "div");
                    content.AddAttribute(1004, "class", "d-flex flex-row");

                    // General discount amount, stored in Talep.a_giskonto. Entering it only stores
                    // the value. No total changes until the apply button below runs
                    // GenelIskontoUygula.
                    content.OpenComponent<QUAVINEXInput<double?>>(1005);
                    content.AddComponentParameter(1006, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_geneliskonto"]);
                    content.AddComponentParameter(1007, "InputGroupType", InputGroupType.Number);
                    content.AddComponentParameter(1008, "Label", (string)Localizer["geneliskonto"]);
                    content.AddComponentParameter(1009, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1010, "Value", Talep.a_giskonto);
                    content.AddComponentParameter(1011, "ValueChanged", EventCallback.Factory.Create<double?>(this, value => Talep.a_giskonto = value));
                    content.AddComponentParameter(1012, "ValueExpression", (Expression<Func<double?>>)(() => Talep.a_giskonto));
                    content.CloseComponent();
                    content.AddMarkupContent(1013, "\r\n                        ");

                    // Discount-type choice stored in the non-null int GenelIskontoTur. Keys 1, 2
                    // and 3 map to "Yüzdelik", "Fiyat" and "Fiyat (KDV'li)"; for example, picking
                    // "Fiyat" stores 2. TextFieldName and ValueFieldName name the Value and Key
                    // properties of KeyValuePair. The dictionary is built anew on each render, and
                    // its label is hidden with d-none.
                    content.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int>>(1014);
                    content.AddComponentParameter(1015, "AllowSearch", false);
                    content.AddComponentParameter(1016, "LabelCssClass", "d-none");
                    content.AddComponentParameter(1017, "TextFieldName", "Value");
                    content.AddComponentParameter(1018, "ValueFieldName", "Key");
                    content.AddComponentParameter(1019, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string> { { 1, "Yüzdelik" }, { 2, "Fiyat" }, { 3, "Fiyat (KDV'li)" } });
                    content.AddComponentParameter(1020, "Value", GenelIskontoTur);
                    content.AddComponentParameter(1021, "ValueChanged", EventCallback.Factory.Create<int>(this, value => GenelIskontoTur = value));
                    content.AddComponentParameter(1022, "ValueExpression", (Expression<Func<int>>)(() => GenelIskontoTur));
                    content.CloseComponent();
                    content.AddMarkupContent(1023, "\r\n                        ");

                    content.OpenElement(1024, "div");
                    content.AddAttribute(1025, "class", "align-items-center d-flex p-2");
                    // The apply button is disabled when BelgeKilit is true. Its click runs
                    // GenelIskontoUygula with the MouseEventArgs, and the receiver this then
                    // re-renders so the recalculated totals show.
                    content.OpenComponent<QuavinexTooltipButton>(1026);
                    content.AddComponentParameter(1027, "Enabled", !BelgeKilit);
                    content.AddComponentParameter(1028, "Text", (string)Localizer["iskuygula"]);
                    content.AddComponentParameter(1029, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, GenelIskontoUygula));
                    content.CloseComponent();
                    content.CloseElement();

                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(1030, "\r\n                ");

                    content.OpenElement(1031, "div");
                    // The middle group grows to fill the space and, from md up, sits in a
                    // one-third-width column of read-only totals.
                    content.AddAttribute(1032, "class", "d-flex flex-column flex-end flex-grow-1 text-nowrap");
                    content.OpenElement(1033, "div");
                    content.AddAttribute(1034, "class", "col-12 col-md-4");

                    // Total, line-discount total, general-discount total and subtotal are
                    // display-only, with ReadOnly fixed to true and bound to page fields. N2 shows
                    // group separators and two decimals in the current culture. For example,
                    // 1234.5 appears as "1,234.50" under en-US and as "1.234,50" under tr-TR.
                    content.OpenComponent<QUAVINEXInput<double>>(1035);
                    content.AddComponentParameter(1036, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_toplam"]);
                    content.AddComponentParameter(1037, "DisplayFormat", "N2");
                    content.AddComponentParameter(1038, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1039, "MaxLength", (int?)99);
                    content.AddComponentParameter(1040, "Label", (string)Localizer["toplam"]);
                    content.AddComponentParameter(1041, "ReadOnly", true);
                    content.AddComponentParameter(1042, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1043, "InputCssClass", "text-end");
                    content.AddComponentParameter(1044, "Value", toplam);
                    content.AddComponentParameter(1045, "ValueChanged", EventCallback.Factory.Create<double>(this, value => toplam = value));
                    content.AddComponentParameter(1046, "ValueExpression", (Expression<Func<double>>)(() => toplam));
                    content.CloseComponent();
                    content.AddMarkupContent(1047, "\r\n                        ");

                    // Line-discount total shown from kiskontotoplam. It uses the same read-only N2
                    // display as the total above.
                    content.OpenComponent<QUAVINEXInput<double>>(1048);
                    content.AddComponentParameter(1049, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_kiskontotoplam"]);
                    content.AddComponentParameter(1050, "DisplayFormat", "N2");
                    content.AddComponentParameter(1051, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1052, "MaxLength", (int?)99);
                    content.AddComponentParameter(1053, "Label", (string)Localizer["kiskontotoplam"]);
                    content.AddComponentParameter(1054, "ReadOnly", true);
                    content.AddComponentParameter(1055, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1056, "InputCssClass", "text-end");
                    content.AddComponentParameter(1057, "Value", kiskontotoplam);
                    content.AddComponentParameter(1058, "ValueChanged", EventCallback.Factory.Create<double>(this, value => kiskontotoplam = value));
                    content.AddComponentParameter(1059, "ValueExpression", (Expression<Func<double>>)(() => kiskontotoplam));
                    content.CloseComponent();
                    content.AddMarkupContent(1060, "\r\n                        ");

                    // General-discount total shown from giskontotoplam. It reflects whatever the
                    // apply button last wrote into that field.
                    content.OpenComponent<QUAVINEXInput<double>>(1061);
                    content.AddComponentParameter(1062, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_giskontotoplam"]);
                    content.AddComponentParameter(1063, "DisplayFormat", "N2");
                    content.AddComponentParameter(1064, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1065, "MaxLength", (int?)99);
                    content.AddComponentParameter(1066, "Label", (string)Localizer["giskontotoplam"]);
                    content.AddComponentParameter(1067, "ReadOnly", true);
                    content.AddComponentParameter(1068, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1069, "InputCssClass", "text-end");
                    content.AddComponentParameter(1070, "Value", giskontotoplam);
                    content.AddComponentParameter(1071, "ValueChanged", EventCallback.Factory.Create<double>(this, value => giskontotoplam = value));
                    content.AddComponentParameter(1072, "ValueExpression", (Expression<Func<double>>)(() => giskontotoplam));
                    content.CloseComponent();
                    content.AddMarkupContent(1073, "\r\n                        ");

                    // Subtotal shown from aratoplam, the last of the middle column's four values.
                    content.OpenComponent<QUAVINEXInput<double>>(1074);
                    content.AddComponentParameter(1075, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_aratoplam"]);
                    content.AddComponentParameter(1076, "DisplayFormat", "N2");
                    content.AddComponentParameter(1077, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1078, "MaxLength", (int?)99);
                    content.AddComponentParameter(1079, "Label", (string)Localizer["aratoplam"]);
                    content.AddComponentParameter(1080, "ReadOnly", true);
                    content.AddComponentParameter(1081, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1082, "InputCssClass", "text-end");
                    content.AddComponentParameter(1083, "Value", aratoplam);
                    content.AddComponentParameter(1084, "ValueChanged", EventCallback.Factory.Create<double>(this, value => aratoplam = value));
                    content.AddComponentParameter(1085, "ValueExpression", (Expression<Func<double>>)(() => aratoplam));
                    content.CloseComponent();

                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(1086, "\r\n                ");

                    content.OpenElement(1087, "div");
                    // The right-hand group stacks VAT total, withholding amount, currency total
                    // and grand total. justify-content-between spreads its contents over the
                    // card's height.
                    content.AddAttribute(1088, "class", "d-flex flex-column justify-content-between");
                    content.OpenElement(1089, "div");

                    content.OpenComponent<QUAVINEXInput<double>>(1090);
                    content.AddComponentParameter(1091, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_kdvtoplami"]);
                    content.AddComponentParameter(1092, "DisplayFormat", "N2");
                    content.AddComponentParameter(1093, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1094, "MaxLength", (int?)99);
                    content.AddComponentParameter(1095, "Label", (string)Localizer["kdvtoplami"]);
                    content.AddComponentParameter(1096, "ReadOnly", true);
                    content.AddComponentParameter(1097, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1098, "InputCssClass", "text-end");
                    content.AddComponentParameter(1099, "Value", kdvtoplami);
                    content.AddComponentParameter(1100, "ValueChanged", EventCallback.Factory.Create<double>(this, value => kdvtoplami = value));
                    content.AddComponentParameter(1101, "ValueExpression", (Expression<Func<double>>)(() => kdvtoplami));
                    content.CloseComponent();
                    content.AddMarkupContent(1102, "\r\n                        ");

                    // Withholding amount shown from tevkifattutari. It is read-only like every
                    // other total.
                    content.OpenComponent<QUAVINEXInput<double>>(1103);
                    content.AddComponentParameter(1104, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_tevkifattutari"]);
                    content.AddComponentParameter(1105, "DisplayFormat", "N2");
                    content.AddComponentParameter(1106, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1107, "MaxLength", (int?)99);
                    content.AddComponentParameter(1108, "Label", (string)Localizer["tevkifattutari"]);
                    content.AddComponentParameter(1109, "ReadOnly", true);
                    content.AddComponentParameter(1110, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1111, "InputCssClass", "text-end");
                    content.AddComponentParameter(1112, "Value", tevkifattutari);
                    content.AddComponentParameter(1113, "ValueChanged", EventCallback.Factory.Create<double>(this, value => tevkifattutari = value));
                    content.AddComponentParameter(1114, "ValueExpression", (Expression<Func<double>>)(() => tevkifattutari));
                    content.CloseComponent();
                    content.AddMarkupContent(1115, "\r\n                        ");

                    // Currency total shown from doviztop. It is read-only like every other total.
                    content.OpenComponent<QUAVINEXInput<double>>(1116);
                    content.AddComponentParameter(1117, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_doviztoplam"]);
                    content.AddComponentParameter(1118, "DisplayFormat", "N2");
                    content.AddComponentParameter(1119, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1120, "MaxLength", (int?)99);
                    content.AddComponentParameter(1121, "Label", (string)Localizer["doviztop"]);
                    content.AddComponentParameter(1122, "ReadOnly", true);
                    content.AddComponentParameter(1123, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1124, "InputCssClass", "text-end");
                    content.AddComponentParameter(1125, "Value", doviztop);
                    content.AddComponentParameter(1126, "ValueChanged", EventCallback.Factory.Create<double>(this, value => doviztop = value));
                    content.AddComponentParameter(1127, "ValueExpression", (Expression<Func<double>>)(() => doviztop));
                    content.CloseComponent();
                    content.AddMarkupContent(1128, "\r\n                        ");

                    // Grand total shown from geneltoplam. It is the last input of the totals card.
                    content.OpenComponent<QUAVINEXInput<double>>(1129);
                    content.AddComponentParameter(1130, "InfoTooltip", (string)Localizer["tooltip_satinalma_talepkayit_geneltoplam"]);
                    content.AddComponentParameter(1131, "DisplayFormat", "N2");
                    content.AddComponentParameter(1132, "InputGroupType", InputGroupType.TextBox);
                    content.AddComponentParameter(1133, "MaxLength", (int?)99);
                    content.AddComponentParameter(1134, "Label", (string)Localizer["geneltoplam"]);
                    content.AddComponentParameter(1135, "ReadOnly", true);
                    content.AddComponentParameter(1136, "DivCssClass", "align-items-center d-flex p-2");
                    content.AddComponentParameter(1137, "InputCssClass", "text-end");
                    content.AddComponentParameter(1138, "Value", geneltoplam);
                    content.AddComponentParameter(1139, "ValueChanged", EventCallback.Factory.Create<double>(this, value => geneltoplam = value));
                    content.AddComponentParameter(1140, "ValueExpression", (Expression<Func<double>>)(() => geneltoplam));
                    content.CloseComponent();

                    // These four closes end the right group's inner div, the right group, the
                    // card's flex row and the totals card.
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                    content.CloseElement();
                }));
                // Closes the loading panel and then the EditForm. Everything rendered after this
                // point is outside the form and does not receive its cascaded EditContext.
                formBuilder.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(1141, "\r\n");

            // The message box is rendered outside the form and captured into MessageBox. The field
            // is only set once the first render has run, so code that shows messages must not run
            // before that.
            __builder.OpenComponent<Client.Components.General.MessageBox>(1142);
            __builder.AddComponentReferenceCapture(1143, value => MessageBox = (Client.Components.General.MessageBox)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(1144, "\r\n");

            // The toast provider is captured into Toast in the same way, for other methods of the
            // page to show notifications through it.
            __builder.OpenComponent<ToastProvider>(1145);
            __builder.AddComponentReferenceCapture(1146, value => Toast = (ToastProvider)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(1147, "\r\n\r\n");

            __builder.OpenComponent<Client.Pages.SatisDagitim.Components.DovizBilgisiPopup>(1148);
            // onSubmit delivers a tuple of the chosen DovizResultModel and three doubles to
            // DovizBilgisiPopup_Selected. The popup itself is reached through the captured
            // DovizBilgisiPopup field.
            __builder.AddComponentParameter(1149, "onSubmit", EventCallback.Factory.Create<(DovizResultModel, double, double, double)>(this, DovizBilgisiPopup_Selected));
            __builder.AddComponentReferenceCapture(1150, value => DovizBilgisiPopup = (Client.Pages.SatisDagitim.Components.DovizBilgisiPopup)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(1151, "\r\n");

            // Rendered with no parameters. It is only reachable through the
            // DepoSubeBazindaStokMiktariPopup field set by the reference capture.
            __builder.OpenComponent<Client.Pages.SatisDagitim.Components.DepoSubeBazindaStokMiktariPopup>(1152);
            __builder.AddComponentReferenceCapture(1153, value => DepoSubeBazindaStokMiktariPopup = (Client.Pages.SatisDagitim.Components.DepoSubeBazindaStokMiktariPopup)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(1154, "\r\n");

            // KayitBilgisi likewise takes no parameters and is used only through its captured
            // field.
            __builder.OpenComponent<Client.Pages.SatisDagitim.Components.KayitBilgisi>(1155);
            __builder.AddComponentReferenceCapture(1156, value => KayitBilgisi = (Client.Pages.SatisDagitim.Components.KayitBilgisi)value);
            __builder.CloseComponent();
            __builder.AddMarkupContent(1157, "\r\n\r\n");

            // Document-creation popup. Its header text is a literal, not a Localizer lookup. The
            // body and footer fragments ignore their IPopupElementInfo context and bind straight
            // to the BelgeOlusur and BelgeOlustur fields.
            __builder.OpenComponent<Client.Components.General.Popup>(1158);
            __builder.AddComponentParameter(1159, "HeaderText", "Teklif Bilgileri");
            __builder.AddComponentParameter(1160, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                // Document type stored in the nullable int BelgeOlusur_Tur. It stays null until
                // the user picks either key 38 ("Alınan Teklifler") or key 39 ("Verilen
                // Teklifler"), so BelgeOlustur has to expect null.
                body.OpenComponent<Client.Components.ComboBoxInput<KeyValuePair<int, string>, int?>>(1161);
                body.AddComponentParameter(1162, "Label", (string)Localizer["belgeturu"]);
                body.AddComponentParameter(1163, "AllowSearch", false);
                body.AddComponentParameter(1164, "Data", (IEnumerable<KeyValuePair<int, string>>)new Dictionary<int, string> { { 38, "Alınan Teklifler" }, { 39, "Verilen Teklifler" } });
                body.AddComponentParameter(1165, "TextFieldName", "Value");
                body.AddComponentParameter(1166, "ValueFieldName", "Key");
                body.AddComponentParameter(1167, "Value", BelgeOlusur_Tur);
                body.AddComponentParameter(1168, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => BelgeOlusur_Tur = value));
                body.AddComponentParameter(1169, "ValueExpression", (Expression<Func<int?>>)(() => BelgeOlusur_Tur));
                body.CloseComponent();
                body.AddMarkupContent(1170, "\r\n        ");

                // Account picker. It takes its rows from _cariDataSource and its columns from
                // ModernSelectBoxGridColumns.Cari(), which is called again on each render. The
                // chosen id is stored in the nullable int BelgeOlusur_Cari, which stays null until
                // something is chosen. PageSelectBox_PopupSelectFunctions is passed as the
                // picker's page functions.
                body.OpenComponent<QUAVINEXModernPageSelectBoxInput_1<CariModel, CariListModel, Cari>>(1171);
                body.AddComponentParameter(1172, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                body.AddComponentParameter(1173, "Label", (string)Localizer["cari"]);
                body.AddComponentParameter(1174, "HeaderText", (string)Localizer["cari"]);
                body.AddComponentParameter(1175, "NullText", (string)Localizer["cariseciniz"]);
                body.AddComponentParameter(1176, "PopupModelIsTModel", false);
                body.AddComponentParameter(1177, "GridColumns", Client.Components.Utilities.ModernSelectBoxGridColumns.Cari());
                body.AddComponentParameter(1178, "DevExtremeDataSource", _cariDataSource);
                body.AddComponentParameter(1179, "Value", BelgeOlusur_Cari);
                body.AddComponentParameter(1180, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => BelgeOlusur_Cari = value));
                body.CloseComponent();
                body.AddMarkupContent(1181, "\r\n        ");

                // Document number for the document to be created, stored in
                // BelgeOlustur_FaturaBNO. MaxLength 99 is passed to the input.
                body.OpenComponent<QUAVINEXInput<string>>(1182);
                body.AddComponentParameter(1183, "InputGroupType", InputGroupType.TextBox);
                body.AddComponentParameter(1184, "MaxLength", (int?)99);
                body.AddComponentParameter(1185, "Label", (string)Localizer["belgeno"]);
                body.AddComponentParameter(1186, "Value", BelgeOlustur_FaturaBNO);
                body.AddComponentParameter(1187, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BelgeOlustur_FaturaBNO = value));
                body.AddComponentParameter(1188, "ValueExpression", (Expression<Func<string>>)(() => BelgeOlustur_FaturaBNO));
                body.CloseComponent();
            }));
            __builder.AddComponentParameter(1189, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                // The footer button calls BelgeOlustur through a lambda that drops the
                // MouseEventArgs. If BelgeOlustur returns a Task, the lambda passes it through, so
                // the callback awaits it before this component re-renders.
                footer.OpenComponent<DxButton>(1190);
                footer.AddComponentParameter(1191, "Text", (string)Localizer["belgeolustur"]);
                footer.AddComponentParameter(1192, "CssClass", "btn btn-primary");
                footer.AddComponentParameter(1193, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => BelgeOlustur()));
                footer.CloseComponent();
            }));
            // BelgeOlusturPopup receives the popup instance after rendering. Other methods open or
            // close the popup through this field.
            __builder.AddComponentReferenceCapture(1194, value => BelgeOlusturPopup = (Client.Components.General.Popup)value);
            __builder.CloseComponent();
        }
    }
}
