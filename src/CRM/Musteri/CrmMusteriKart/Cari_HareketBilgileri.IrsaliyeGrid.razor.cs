/*
 * Builds a loading panel whose content is a grid over CariİrsaliyeData, with one narrow link-icon
 * command column followed by 73 data columns, of which 13 start visible and 60 start hidden.
 * LoadingPanelVisible drives the panel, and VisibleChanged writes the panel's reported state back
 * into that field, so the two agree after each render. The grid reaches the rest of the component
 * in two ways. A row double-click calls HareketRowDoubleClick with the grid reference. A click on
 * a row's link icon calls InvokeRowDoubleClick on that same reference. Both paths read
 * gridİrsaliye only when the user acts, and the reference capture at the end of the grid fills it
 * once the grid instance exists. Captions come from Localizer on every render, and several numeric
 * columns are right-aligned with the N2 display format.
 */
using System.Threading.Tasks;
using Client.Components.General;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {
        /// <summary>
        /// RenderIrsaliyeGrid builds the loading panel with the delivery-note grid as its child content, so the
        /// panel can cover the grid while data loads. Every sequence number here is a literal, and
        /// they rise from 1052 to 1606 in source order. Blazor matches frames between renders by
        /// these numbers, so each number must stay tied to the same element or component. If a
        /// number moves to a different column or element, the diff treats the old one as removed
        /// and builds a new one. For the grid, that means a new instance that loses its filter row
        /// input and scroll position.
        /// </summary>
        private void RenderIrsaliyeGrid(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
        {
            // The panel is the outermost frame, so everything built inside its ChildContent
            // fragment becomes its content. The CloseComponent call at the very end of the method
            // pairs with this open. Any frame added after that close would become a sibling of the
            // panel instead of part of it. Parameter names passed to the panel must match
            // parameters it declares. Blazor throws when it applies a parameter name that a
            // component does not accept, unless that component captures unmatched values.
            __builder2.OpenComponent<Client.Components.General.LoadingPanelComponent>(1052);
            // Visible reads LoadingPanelVisible each time this method runs, so the panel shows
            // whatever the field holds at render time. Code that changes the field only takes
            // effect on screen after the next render of this component. TypeCheck<bool> just
            // returns its argument typed as bool and adds no conversion.
            __builder2.AddComponentParameter(1053, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(LoadingPanelVisible));
            // Pairing Visible with VisibleChanged is Blazor's two-way binding pattern. When the
            // panel raises VisibleChanged with a new value, the lambda stores it in
            // LoadingPanelVisible. Because the callback is created with this component as
            // receiver, the component re-renders after the assignment. Example: the panel raises
            // false, the field becomes false, and the next render passes Visible=false back down.
            // Without this callback, the next render would push an older value of true back into
            // the panel.
            __builder2.AddComponentParameter(1054, "VisibleChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback((object)this, __value => LoadingPanelVisible = __value, LoadingPanelVisible))));
            // The grid is handed over as the panel's ChildContent, so the panel decides where its
            // content is drawn. This lambda is a new delegate each time the method runs. Blazor
            // cannot prove that delegate-typed parameters are unchanged, so the panel is
            // re-rendered along with this component. The fragment body below then runs again when
            // the panel renders its content.
            __builder2.AddAttribute(1055, "ChildContent", (RenderFragment)(__builder3 =>
            {
                // GridView is the type that the reference capture below casts the instance to. If
                // this open were switched to another component type, that cast would throw when
                // the reference is captured. The builder accepts attributes only directly after
                // this open frame and its earlier attributes. So every grid parameter must be
                // added before the reference capture and before CloseComponent.
                __builder3.OpenComponent<Client.Components.General.GridView>(1056);
                // Data receives CariİrsaliyeData as a plain object, whatever its static type. The
                // grid therefore gets the instance the field holds at render time. Assigning a
                // different collection to the field and then re-rendering hands the new instance
                // to the grid.
                __builder3.AddComponentParameter(1057, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(CariİrsaliyeData));
                // The fixed height of half the viewport keeps the grid's box the same size
                // whatever the number of rows. Example: in a viewport 900px tall the grid is 450px
                // tall, and with virtual scrolling enabled the remaining rows are reached by
                // scrolling inside that box. The lowercase name "style" is passed as a component
                // parameter, so it reaches GridView under exactly that name.
                __builder3.AddComponentParameter(1058, "style", (object)"height: 50vh;");
                // Row selection by click is switched on here, while FocusedRowEnabled is switched
                // off two parameters below. A single click therefore works on selection only, not
                // on a focused-row state. A double-click goes to RowDoubleClick instead.
                __builder3.AddComponentParameter(1059, "AllowSelectRowByClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // Virtual scrolling is enabled, and Pager is switched off further down. The whole
                // of CariİrsaliyeData is reached through one scrolling area inside the 50vh box
                // rather than through pages.
                __builder3.AddComponentParameter(1060, "VirtualScrollingEnabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder3.AddComponentParameter(1061, "FocusedRowEnabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                // With the filter row on, each column can fill a cell in that row. The command
                // column supplies an empty FilterRowCellTemplate below, so its cell above the link
                // icons stays blank while the data columns keep their filter editors.
                __builder3.AddComponentParameter(1062, "ShowFilterRow", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // The row context menu is switched on for the grid as a whole. None of the columns
                // below changes it, so every data row gets the same menu behaviour.
                __builder3.AddComponentParameter(1063, "ShowRowContextMenu", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // The lambda reads the gridİrsaliye field when a double-click happens, not when
                // this render builds the callback. On the very first render the field can still be
                // null here. By the time a user can double-click a row, the reference capture
                // below has stored the instance. The cast to Func<GridRowClickEventArgs, Task>
                // makes the callback await HareketRowDoubleClick. Because this component is the
                // receiver, it re-renders once after the handler's synchronous part and again
                // after the task completes.
                __builder3.AddComponentParameter(1064, "RowDoubleClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<GridRowClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridRowClickEventArgs>((object)this, (System.Func<GridRowClickEventArgs, Task>)(e => HareketRowDoubleClick(e, gridİrsaliye)))));
                // Text wrapping is off, so each cell keeps its text on one line. Long values
                // therefore widen an auto-width column or stay within its set width, instead of
                // making rows taller.
                __builder3.AddComponentParameter(1065, "TextWrapEnabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                // With Pager off, there is no page footer. Paging is replaced by the virtual
                // scrolling set earlier, and all rows of CariİrsaliyeData sit in one scroll range.
                __builder3.AddComponentParameter(1066, "Pager", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                // Columns is a fragment of column components rather than a data list. The order in
                // which they are opened below is the order they take from left to right: the
                // command column first, then the data columns. Hidden columns keep their place in
                // this order, so making one visible shows it between its declared neighbours.
                __builder3.AddAttribute(1067, "Columns", (RenderFragment)(__builder4 =>
                {
                    // The command column comes first, so the link icon sits at the left edge of
                    // every row.
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridCommandColumn>(1068);
                    // Width is the string "20px", so the column is held at a fixed 20 pixels, just
                    // enough for the single icon. The data columns use "auto" or "50" instead.
                    __builder4.AddComponentParameter(1069, "Width", (object)"20px");
                    // The command column is kept out of the column chooser, so users cannot hide
                    // the only column that carries the link icon.
                    __builder4.AddComponentParameter(1070, "ShowInColumnChooser", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The template returns at once and writes no frames. The filter-row cell of
                    // this column is therefore empty rather than showing any default
                    // command-column content.
                    __builder4.AddAttribute(1071, "FilterRowCellTemplate", (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => __builder5 =>
                    {
                        return;
                    }));
                    // The header template also returns without output. The header cell above the
                    // icons is blank, which keeps the 20px column free of any default header
                    // content.
                    __builder4.AddAttribute(1072, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => __builder5 =>
                    {
                        return;
                    }));
                    // Each row's cell is built from its own context. That context supplies the
                    // row's VisibleIndex and the CommandColumn object, and the click handler below
                    // uses both.
                    __builder4.AddAttribute(1073, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => __builder5 =>
                    {
                        // The link is an anchor with no href, so clicking it does not navigate.
                        // All the work is done by the onclick callback. The inline style removes
                        // underlining, and the classes set pointer and hover styling through the
                        // page's stylesheets.
                        __builder5.OpenElement(1074, "a");
                        __builder5.AddAttribute(1075, "style", "text-decoration: none;");
                        __builder5.AddAttribute(1076, "class", "cursor-pointer show-on-row-hover");
                        // The handler passes the row's VisibleIndex and this command column, cast
                        // to IGridColumn, to InvokeRowDoubleClick on gridİrsaliye. It also passes
                        // two false flags and a default InputDevice. VisibleIndex counts rows as
                        // currently shown, after filtering and sorting, not by position in
                        // CariİrsaliyeData. Example: if the filter row leaves three rows, the
                        // third one shown has VisibleIndex 2 wherever it sits in the data. The
                        // field is read at click time, and this cell only exists inside the
                        // rendered grid, so the reference is already set when the click arrives.
                        __builder5.AddAttribute(1077, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (System.Action)(() => gridİrsaliye.InvokeRowDoubleClick(context.VisibleIndex, (IGridColumn)context.CommandColumn, false, false, default(InputDevice)))));
                        // The icon is added as one static markup frame. Blazor renders it as raw
                        // HTML and compares it as a whole string between renders. Changing the
                        // icon or its classes means editing this literal, and no per-row value can
                        // be inserted into it.
                        __builder5.AddMarkupContent(1078, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                        __builder5.CloseElement();
                    }));
                    // This closes the command column. The column's width, chooser flag and three
                    // templates were all added as attributes between its open and this close.
                    __builder4.CloseComponent();
                    // These markup frames carry only a line break and indentation between column
                    // components, and they add no column. Because each holds its own fixed number,
                    // removing one would not change the identity of the columns on either side.
                    __builder4.AddMarkupContent(1079, "\r\n                                ");
                    // This first data column is hidden and has a fixed, non-localized caption,
                    // "Cari ID". Its width is the string "50" rather than "auto", so it keeps a
                    // narrow fixed width if a user shows it through the column chooser.
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1080);
                    __builder4.AddComponentParameter(1081, "Caption", (object)"Cari ID");
                    __builder4.AddComponentParameter(1082, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_id"));
                    __builder4.AddComponentParameter(1083, "Width", (object)"50");
                    __builder4.AddComponentParameter(1084, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The custom cell template wraps the raw value in a span with spacing classes
                    // instead of leaving the default display. AddContent with an object writes the
                    // value's text form. Example: a value of 42 renders as "42", and a null value
                    // renders an empty span.
                    __builder4.AddAttribute(1085, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => __builder5 =>
                    {
                        __builder5.OpenElement(1086, "span");
                        __builder5.AddAttribute(1087, "class", "fs-6 ps-1");
                        // context.Value is the unformatted value of a_id for this row. It goes
                        // through no DisplayFormat, because this template replaces the column's
                        // default display.
                        __builder5.AddContent(1088, context.Value);
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1089, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1090);
                    // The caption is looked up from Localizer by the key "id" on each render, then
                    // cast to string. A change of culture therefore shows in the header on the
                    // next render without rebuilding the grid.
                    __builder4.AddComponentParameter(1091, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["id"]));
                    __builder4.AddComponentParameter(1092, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_id"));
                    __builder4.AddComponentParameter(1093, "Width", (object)"50");
                    __builder4.AddComponentParameter(1094, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // This template repeats the span markup of the previous column, so both narrow
                    // id columns look the same if a user shows them.
                    __builder4.AddAttribute(1095, "CellDisplayTemplate", (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => __builder5 =>
                    {
                        __builder5.OpenElement(1096, "span");
                        __builder5.AddAttribute(1097, "class", "fs-6 ps-1");
                        __builder5.AddContent(1098, context.Value);
                        __builder5.CloseElement();
                    }));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1099, "\r\n                                ");
                    // This is the first column that starts visible, bound to a_tarih. It sets no
                    // DisplayFormat, so the value is shown in the grid's default text form for its
                    // type.
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1100);
                    __builder4.AddComponentParameter(1101, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["tarih"]));
                    __builder4.AddComponentParameter(1102, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tarih"));
                    // MinWidth 120 together with Width "auto" lets the grid size the column to its
                    // content while keeping it at least 120 pixels wide. Example: a short date
                    // that would need 80 pixels still gets 120. Most data columns below use the
                    // same pair.
                    __builder4.AddComponentParameter(1103, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1104, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1105, "\r\n                                ");
                    // The visible columns from here through a_ambar_kod follow directly after
                    // a_tarih. They make up the default view before anyone opens the column
                    // chooser.
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1106);
                    __builder4.AddComponentParameter(1107, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["belgeno"]));
                    __builder4.AddComponentParameter(1108, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_bno"));
                    __builder4.AddComponentParameter(1109, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1110, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1111, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1112);
                    __builder4.AddComponentParameter(1113, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["islemno"]));
                    __builder4.AddComponentParameter(1114, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("b_islemno"));
                    __builder4.AddComponentParameter(1115, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1116, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1117, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1118);
                    __builder4.AddComponentParameter(1119, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["belgeaciklamasi"]));
                    __builder4.AddComponentParameter(1120, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("b_ack"));
                    // The column bound to b_ack gets a MinWidth of 170 instead of 120. It is the
                    // only data column here with a larger floor, which keeps its longer text
                    // readable when space is tight.
                    __builder4.AddComponentParameter(1121, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(170));
                    __builder4.AddComponentParameter(1122, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1123, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1124);
                    __builder4.AddComponentParameter(1125, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokkod"]));
                    __builder4.AddComponentParameter(1126, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("skod"));
                    __builder4.AddComponentParameter(1127, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1128, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1129, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1130);
                    // The column bound to sbrmmik is visible but sets neither right alignment nor
                    // a DisplayFormat. Its values use the grid's default alignment and text form
                    // for their type.
                    __builder4.AddComponentParameter(1131, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["imiktar"]));
                    __builder4.AddComponentParameter(1132, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sbrmmik"));
                    __builder4.AddComponentParameter(1133, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1134, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1135, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1136);
                    __builder4.AddComponentParameter(1137, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["birim"]));
                    __builder4.AddComponentParameter(1138, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sabirim"));
                    __builder4.AddComponentParameter(1139, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1140, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1141, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1142);
                    __builder4.AddComponentParameter(1143, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["ibirimfiyat"]));
                    __builder4.AddComponentParameter(1144, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sbrmfiy"));
                    __builder4.AddComponentParameter(1145, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1146, "Width", (object)"auto");
                    // The column bound to sbrmfiy is right-aligned but has no DisplayFormat. It
                    // lines up on the right like the formatted amount columns, but its decimals
                    // appear as the value itself provides them.
                    __builder4.AddComponentParameter(1147, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1148, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1149);
                    __builder4.AddComponentParameter(1150, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kdv"]));
                    __builder4.AddComponentParameter(1151, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("skdvo"));
                    __builder4.AddComponentParameter(1152, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1153, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1154, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1155);
                    __builder4.AddComponentParameter(1156, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kdvtutari"]));
                    __builder4.AddComponentParameter(1157, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_kdvtevtut"));
                    __builder4.AddComponentParameter(1158, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1159, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1160, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    // N2 is the standard .NET numeric format: group separators and exactly two
                    // decimals, following the current culture. Example: 1234.5 shows as "1,234.50"
                    // under en-US and as "1.234,50" under tr-TR. A value of 7 shows as "7.00"
                    // under en-US.
                    __builder4.AddComponentParameter(1161, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1162, "\r\n                                ");
                    // The two columns bound to a_ambar_adi and a_ambar_kod are the last visible
                    // ones before the long run of hidden columns. After them, only the a_tur
                    // column at the end starts visible.
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1163);
                    __builder4.AddComponentParameter(1164, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["depoadi"]));
                    __builder4.AddComponentParameter(1165, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_ambar_adi"));
                    __builder4.AddComponentParameter(1166, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1167, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1168, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1169);
                    __builder4.AddComponentParameter(1170, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["depokodu"]));
                    __builder4.AddComponentParameter(1171, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_ambar_kod"));
                    __builder4.AddComponentParameter(1172, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1173, "Width", (object)"auto");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1174, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1175);
                    __builder4.AddComponentParameter(1176, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["iskonto"]));
                    __builder4.AddComponentParameter(1177, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sisko"));
                    __builder4.AddComponentParameter(1178, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1179, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1180, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    // From here on, most columns set Visible to false. They are still declared
                    // with their captions, widths, alignment and formats, so a user who shows one
                    // through the column chooser sees it already configured.
                    __builder4.AddComponentParameter(1181, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1182, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1183);
                    __builder4.AddComponentParameter(1184, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["tutar"]));
                    __builder4.AddComponentParameter(1185, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("tut_top"));
                    __builder4.AddComponentParameter(1186, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1187, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1188, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to tut_top is hidden but keeps N2. If a user shows it, a
                    // value such as 1500 appears as "1,500.00" under en-US rather than as the raw
                    // number.
                    __builder4.AddComponentParameter(1189, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1190, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1191);
                    __builder4.AddComponentParameter(1192, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["barkod"]));
                    __builder4.AddComponentParameter(1193, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_barkod"));
                    __builder4.AddComponentParameter(1194, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1195, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1196, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to a_barkod is hidden and sets no alignment. If shown, its
                    // values use the grid's default alignment rather than lining up on the right
                    // like the amount columns.
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1197, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1198);
                    __builder4.AddComponentParameter(1199, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["birimfiyatkdv"]));
                    __builder4.AddComponentParameter(1200, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("skdvo"));
                    __builder4.AddComponentParameter(1201, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1202, "Width", (object)"auto");
                    // Right alignment is kept on this hidden column, so it lines up with the other
                    // right-aligned numbers when shown. It has no DisplayFormat, so its decimals
                    // are not fixed to two.
                    __builder4.AddComponentParameter(1203, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1204, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1205, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1206);
                    __builder4.AddComponentParameter(1207, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["carpan"]));
                    __builder4.AddComponentParameter(1208, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_fcarp"));
                    __builder4.AddComponentParameter(1209, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1210, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1211, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1212, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1213);
                    __builder4.AddComponentParameter(1214, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["depoid"]));
                    __builder4.AddComponentParameter(1215, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_ambar_id"));
                    __builder4.AddComponentParameter(1216, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1217, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1218, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1219, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1220);
                    __builder4.AddComponentParameter(1221, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["dovizid"]));
                    __builder4.AddComponentParameter(1222, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sdovtur"));
                    __builder4.AddComponentParameter(1223, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1224, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1225, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to sdovtur is hidden and sets no alignment or format. It
                    // shows its values as given when made visible.
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1226, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1227);
                    __builder4.AddComponentParameter(1228, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["satistutari"]));
                    __builder4.AddComponentParameter(1229, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("stutar"));
                    __builder4.AddComponentParameter(1230, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1231, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1232, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1233, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to stutar combines right alignment and N2. Example: when
                    // shown, 99.999 displays as "100.00" under en-US, because N2 rounds to two
                    // decimals for display only and leaves the value in CariİrsaliyeData
                    // unchanged.
                    __builder4.AddComponentParameter(1234, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1235, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1236);
                    __builder4.AddComponentParameter(1237, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["dovizkuru"]));
                    __builder4.AddComponentParameter(1238, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sdovkur"));
                    __builder4.AddComponentParameter(1239, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1240, "Width", (object)"auto");
                    // The column bound to sdovkur is right-aligned without a DisplayFormat. Its
                    // values keep every decimal they carry instead of being rounded to two places
                    // the way the N2 columns are.
                    __builder4.AddComponentParameter(1241, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1242, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1243, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1244);
                    __builder4.AddComponentParameter(1245, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["doviztutar"]));
                    __builder4.AddComponentParameter(1246, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sdovtut"));
                    __builder4.AddComponentParameter(1247, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1248, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1249, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1250, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to sdovtut uses N2 like the other formatted amounts. Its
                    // values therefore show with two decimals and group separators in the current
                    // culture once the column is visible.
                    __builder4.AddComponentParameter(1251, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1252, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1253);
                    __builder4.AddComponentParameter(1254, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["dovizturu"]));
                    __builder4.AddComponentParameter(1255, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Dov_Cins"));
                    __builder4.AddComponentParameter(1256, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1257, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1258, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1259, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1260);
                    __builder4.AddComponentParameter(1261, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["gisk"]));
                    __builder4.AddComponentParameter(1262, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_gsisko"));
                    __builder4.AddComponentParameter(1263, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1264, "Width", (object)"auto");
                    // The column bound to a_gsisko is hidden but right-aligned. It sets no format,
                    // so its number shows as given when a user makes it visible.
                    __builder4.AddComponentParameter(1265, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1266, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1267, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1268);
                    __builder4.AddComponentParameter(1269, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["gonderilmedetayi"]));
                    __builder4.AddComponentParameter(1270, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_gndetay"));
                    __builder4.AddComponentParameter(1271, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1272, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1273, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1274, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1275);
                    __builder4.AddComponentParameter(1276, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["gonderimsekli"]));
                    __builder4.AddComponentParameter(1277, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_gnsekil"));
                    __builder4.AddComponentParameter(1278, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1279, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1280, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1281, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1282);
                    __builder4.AddComponentParameter(1283, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["gtip"]));
                    __builder4.AddComponentParameter(1284, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_gtip"));
                    __builder4.AddComponentParameter(1285, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1286, "Width", (object)"auto");
                    // The columns bound to a_gnsekil, a_gtip and a_gtno are hidden and carry only
                    // caption, width and visibility settings. They show their values in the grid's
                    // default form.
                    __builder4.AddComponentParameter(1287, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1288, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1289);
                    __builder4.AddComponentParameter(1290, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["gumruktakipno"]));
                    __builder4.AddComponentParameter(1291, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_gtno"));
                    __builder4.AddComponentParameter(1292, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1293, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1294, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1295, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1296);
                    __builder4.AddComponentParameter(1297, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["indirim"]));
                    __builder4.AddComponentParameter(1298, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_indirim"));
                    __builder4.AddComponentParameter(1299, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1300, "Width", (object)"auto");
                    // The column bound to a_indirim is hidden and has neither alignment nor format
                    // set, unlike the amount columns that sit near it.
                    __builder4.AddComponentParameter(1301, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1302, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1303);
                    __builder4.AddComponentParameter(1304, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["irsaliyeno"]));
                    __builder4.AddComponentParameter(1305, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_irsaliye"));
                    __builder4.AddComponentParameter(1306, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1307, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1308, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1309, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1310);
                    __builder4.AddComponentParameter(1311, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["irsaliyeturu"]));
                    __builder4.AddComponentParameter(1312, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_irsaliye"));
                    __builder4.AddComponentParameter(1313, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1314, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1315, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1316, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1317);
                    // The number suffix is appended after the lookup, so all five columns share
                    // the single Localizer key "isk". Example: if the lookup returns X, the
                    // captions of the columns bound to sisko1 through sisko5 become "X 1" through
                    // "X 5". Adding a sixth column needs only a new suffix, not a new key.
                    __builder4.AddComponentParameter(1318, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["isk"]) + " 1"));
                    __builder4.AddComponentParameter(1319, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sisko1"));
                    __builder4.AddComponentParameter(1320, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1321, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1322, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1323, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1324);
                    // The second of the five numbered captions follows the same pattern: the
                    // lookup of "isk" plus " 2", bound to sisko2.
                    __builder4.AddComponentParameter(1325, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["isk"]) + " 2"));
                    __builder4.AddComponentParameter(1326, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sisko2"));
                    __builder4.AddComponentParameter(1327, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1328, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1329, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1330, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1331);
                    __builder4.AddComponentParameter(1332, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["isk"]) + " 3"));
                    __builder4.AddComponentParameter(1333, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sisko3"));
                    __builder4.AddComponentParameter(1334, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1335, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1336, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1337, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1338);
                    __builder4.AddComponentParameter(1339, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["isk"]) + " 4"));
                    __builder4.AddComponentParameter(1340, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sisko4"));
                    __builder4.AddComponentParameter(1341, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1342, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1343, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1344, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1345);
                    // The last of the five numbered columns is bound to sisko5. All five share the
                    // same width settings and start hidden.
                    __builder4.AddComponentParameter(1346, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["isk"]) + " 5"));
                    __builder4.AddComponentParameter(1347, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sisko5"));
                    __builder4.AddComponentParameter(1348, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1349, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1350, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1351, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1352);
                    __builder4.AddComponentParameter(1353, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["iskontotutari"]));
                    __builder4.AddComponentParameter(1354, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_isktop"));
                    __builder4.AddComponentParameter(1355, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1356, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1357, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1358, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to a_isktop is right-aligned and uses N2. When shown, its
                    // totals line up with the other formatted amount columns.
                    __builder4.AddComponentParameter(1359, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1360, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1361);
                    __builder4.AddComponentParameter(1362, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["islemid"]));
                    __builder4.AddComponentParameter(1363, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_id"));
                    __builder4.AddComponentParameter(1364, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1365, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1366, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1367, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1368);
                    __builder4.AddComponentParameter(1369, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["islemturu"]));
                    __builder4.AddComponentParameter(1370, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1371, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1372, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1373, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1374, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1375);
                    __builder4.AddComponentParameter(1376, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kdvgrubu"]));
                    // The column bound to a_kdvgrp is hidden with no alignment. Its values are
                    // shown as given if a user enables the column.
                    __builder4.AddComponentParameter(1377, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_kdvgrp"));
                    __builder4.AddComponentParameter(1378, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1379, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1380, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1381, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1382);
                    __builder4.AddComponentParameter(1383, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kdvtutari"]));
                    __builder4.AddComponentParameter(1384, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_kdvtevtut"));
                    __builder4.AddComponentParameter(1385, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1386, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1387, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1388, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.AddComponentParameter(1389, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1390, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1391);
                    __builder4.AddComponentParameter(1392, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["masraf"]));
                    __builder4.AddComponentParameter(1393, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_masraf"));
                    __builder4.AddComponentParameter(1394, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1395, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1396, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1397, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1398);
                    // The columns bound to a_birim, sfiyat and miktar are hidden. Of these three,
                    // only the one bound to sfiyat is right-aligned, and none of them sets a
                    // DisplayFormat.
                    __builder4.AddComponentParameter(1399, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["anabirim"]));
                    __builder4.AddComponentParameter(1400, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_birim"));
                    __builder4.AddComponentParameter(1401, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1402, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1403, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1404, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1405);
                    __builder4.AddComponentParameter(1406, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["anabirimfiyat"]));
                    __builder4.AddComponentParameter(1407, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sfiyat"));
                    __builder4.AddComponentParameter(1408, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1409, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1410, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1411, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1412, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1413);
                    __builder4.AddComponentParameter(1414, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["anamiktar"]));
                    __builder4.AddComponentParameter(1415, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("miktar"));
                    __builder4.AddComponentParameter(1416, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1417, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1418, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1419, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1420);
                    __builder4.AddComponentParameter(1421, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["asortiid"]));
                    // The columns bound to a_asorti_id and a_asorti_mik are hidden and carry only
                    // caption, width and visibility settings.
                    __builder4.AddComponentParameter(1422, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_asorti_id"));
                    __builder4.AddComponentParameter(1423, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1424, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1425, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1426, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1427);
                    __builder4.AddComponentParameter(1428, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["asortimiktari"]));
                    __builder4.AddComponentParameter(1429, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_asorti_mik"));
                    __builder4.AddComponentParameter(1430, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1431, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1432, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1433, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1434);
                    __builder4.AddComponentParameter(1435, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["otvtutari"]));
                    __builder4.AddComponentParameter(1436, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_otvtut"));
                    __builder4.AddComponentParameter(1437, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1438, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1439, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1440, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // The column bound to a_otvtut uses right alignment and N2. Example: 0.5 shows
                    // as "0.50" under en-US when the column is visible.
                    __builder4.AddComponentParameter(1441, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1442, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1443);
                    __builder4.AddComponentParameter(1444, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["otvturu"]));
                    // The column bound to a_otv is hidden with no alignment or format set. When a
                    // user shows it, its values appear as given.
                    __builder4.AddComponentParameter(1445, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_otv"));
                    __builder4.AddComponentParameter(1446, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1447, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1448, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1449, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1450);
                    __builder4.AddComponentParameter(1451, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["otv"]));
                    __builder4.AddComponentParameter(1452, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1453, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1454, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1455, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1456, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1457);
                    __builder4.AddComponentParameter(1458, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["personeladi"]));
                    __builder4.AddComponentParameter(1459, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1460, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1461, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1462, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1463, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1464);
                    __builder4.AddComponentParameter(1465, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["personelid"]));
                    // The column bound to a_personel_id is hidden and uses the standard MinWidth
                    // 120 and auto width, unlike the two narrow id columns at the start of the
                    // list.
                    __builder4.AddComponentParameter(1466, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_personel_id"));
                    __builder4.AddComponentParameter(1467, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1468, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1469, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1470, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1471);
                    __builder4.AddComponentParameter(1472, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["satiraciklamasi"]));
                    // The column bound to sack is hidden and keeps the standard 120 minimum.
                    // Because text wrapping is off for the grid, longer values stay on one line
                    // when the column is shown.
                    __builder4.AddComponentParameter(1473, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sack"));
                    __builder4.AddComponentParameter(1474, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1475, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1476, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1477, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1478);
                    __builder4.AddComponentParameter(1479, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["satirindirimi"]));
                    __builder4.AddComponentParameter(1480, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1481, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1482, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1483, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1484, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.AddComponentParameter(1485, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1486, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1487);
                    __builder4.AddComponentParameter(1488, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["sayisalnot"]));
                    __builder4.AddComponentParameter(1489, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1490, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1491, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1492, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1493, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1494);
                    __builder4.AddComponentParameter(1495, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["serino"]));
                    __builder4.AddComponentParameter(1496, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1497, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1498, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1499, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1500, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1501);
                    __builder4.AddComponentParameter(1502, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["serilot"]));
                    __builder4.AddComponentParameter(1503, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1504, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1505, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1506, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1507, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1508);
                    __builder4.AddComponentParameter(1509, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["sira"]));
                    // The columns bound to a_sira and a_sirano are hidden and set only caption,
                    // width and visibility.
                    __builder4.AddComponentParameter(1510, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_sira"));
                    __builder4.AddComponentParameter(1511, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1512, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1513, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1514, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1515);
                    __builder4.AddComponentParameter(1516, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["sirano"]));
                    __builder4.AddComponentParameter(1517, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_sirano"));
                    __builder4.AddComponentParameter(1518, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1519, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1520, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1521, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1522);
                    // As with the five numbered columns earlier, the suffix is added outside the
                    // lookup, so one key, "stokgrup", serves all five captions. Example: a lookup
                    // result Y yields "Y 1" through "Y 5" for the columns bound to a_grup1 through
                    // a_grup5.
                    __builder4.AddComponentParameter(1523, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokgrup"]) + " 1"));
                    __builder4.AddComponentParameter(1524, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_grup1"));
                    __builder4.AddComponentParameter(1525, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1526, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1527, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1528, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1529);
                    __builder4.AddComponentParameter(1530, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokgrup"]) + " 2"));
                    __builder4.AddComponentParameter(1531, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_grup2"));
                    __builder4.AddComponentParameter(1532, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1533, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1534, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1535, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1536);
                    __builder4.AddComponentParameter(1537, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokgrup"]) + " 3"));
                    __builder4.AddComponentParameter(1538, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_grup3"));
                    __builder4.AddComponentParameter(1539, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1540, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1541, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1542, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1543);
                    __builder4.AddComponentParameter(1544, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokgrup"]) + " 4"));
                    __builder4.AddComponentParameter(1545, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_grup4"));
                    __builder4.AddComponentParameter(1546, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1547, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1548, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1549, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1550);
                    // The fifth numbered column is bound to a_grup5. It closes the run of five
                    // columns that share the "stokgrup" key.
                    __builder4.AddComponentParameter(1551, "Caption", (object)(Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokgrup"]) + " 5"));
                    __builder4.AddComponentParameter(1552, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_grup5"));
                    __builder4.AddComponentParameter(1553, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1554, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1555, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1556, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1557);
                    __builder4.AddComponentParameter(1558, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stoktipi"]));
                    __builder4.AddComponentParameter(1559, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1560, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1561, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1562, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1563, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1564);
                    __builder4.AddComponentParameter(1565, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokturu"]));
                    // The column bound to sstur is hidden. Like the surrounding columns, it keeps
                    // the standard 120-pixel minimum and auto width.
                    __builder4.AddComponentParameter(1566, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("sstur"));
                    __builder4.AddComponentParameter(1567, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1568, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1569, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1570, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1571);
                    __builder4.AddComponentParameter(1572, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["stokid"]));
                    // The column bound to a_stok_id is hidden and carries no custom template. It
                    // shows the raw value in the grid's default text form, unlike the two
                    // span-wrapped id columns at the start.
                    __builder4.AddComponentParameter(1573, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_stok_id"));
                    __builder4.AddComponentParameter(1574, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1575, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1576, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1577, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1578);
                    __builder4.AddComponentParameter(1579, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["teslimyeri"]));
                    // The column bound to a_tesyer is hidden with the standard width settings.
                    __builder4.AddComponentParameter(1580, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tesyer"));
                    __builder4.AddComponentParameter(1581, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1582, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1583, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1584, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1585);
                    __builder4.AddComponentParameter(1586, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["tevkifatorani"]));
                    __builder4.AddComponentParameter(1587, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1588, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1589, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1590, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1591, "\r\n                                ");
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1592);
                    __builder4.AddComponentParameter(1593, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["tevkifattutari"]));
                    __builder4.AddComponentParameter(1594, "FieldName", (object)"");
                    __builder4.AddComponentParameter(1595, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1596, "Width", (object)"auto");
                    __builder4.AddComponentParameter(1597, "TextAlignment", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridTextAlignment>(GridTextAlignment.Right));
                    __builder4.AddComponentParameter(1598, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                    // This hidden column keeps right alignment and N2, matching the other
                    // formatted amount columns, so it is styled the same way if a user shows it.
                    __builder4.AddComponentParameter(1599, "DisplayFormat", (object)"N2");
                    __builder4.CloseComponent();
                    __builder4.AddMarkupContent(1600, "\r\n                                ");
                    // The last column is bound to a_tur and omits Visible, so it starts shown.
                    // Hidden columns take no space, so the default visible order from left to
                    // right is: command column, a_tarih, a_bno, b_islemno, b_ack, skod, sbrmmik,
                    // sabirim, sbrmfiy, skdvo, a_kdvtevtut, a_ambar_adi, a_ambar_kod, then a_tur.
                    // That makes a_tur the rightmost column.
                    __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(1601);
                    __builder4.AddComponentParameter(1602, "Caption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["tur"]));
                    __builder4.AddComponentParameter(1603, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("a_tur"));
                    __builder4.AddComponentParameter(1604, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(120));
                    __builder4.AddComponentParameter(1605, "Width", (object)"auto");
                    __builder4.CloseComponent();
                }));
                // The capture runs once the GridView instance exists and stores it in
                // gridİrsaliye. Until then the field is null, so code that reads it before the
                // first render completes sees null. Both click paths above read the field only
                // when a user acts, so they see the stored instance. This frame follows the grid's
                // last attribute, because the builder accepts no attribute after it.
                __builder3.AddComponentReferenceCapture(1606, (__value) => {
                    gridİrsaliye = (GridView)__value;
                }
                );
                // This closes the grid and ends the panel's ChildContent fragment. Every frame
                // added since the grid was opened belongs to the grid.
                __builder3.CloseComponent();
            }
            ));
            // This closes the panel opened at the top of the method. It must be the last frame, so
            // that the grid and all its columns are nested inside the panel.
            __builder2.CloseComponent();
        }
    }
}
