/*
 * Renders a loading panel that wraps a GridView listing the rows of CariHareketData, built
 * directly against Blazor's RenderTreeBuilder instead of Razor markup. BuildHareketGrid first
 * opens the panel and binds its Visible state both ways to LoadingPanelVisible. It then nests the
 * grid as the panel's ChildContent and declares a leading link-icon command column followed by
 * data columns, ten of which start visible and twenty-three hidden. Last, it captures the grid
 * instance into gridHareket. Both the row double-click handler and the icon's click handler read
 * that reference when the user acts, so the render has always stored it before either event can
 * fire.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Client.Pages.CRM.Musteri.CrmMusteriKart
{
    public partial class Cari_HareketBilgileri : ComponentBase
    {

        /// <summary>
        /// Writes the whole panel-and-grid subtree into the builder it is given, so the caller
        /// decides where in its own tree the grid appears. Its signature, void taking a
        /// RenderTreeBuilder, matches the RenderFragment delegate, so the method group can be
        /// passed wherever a RenderFragment is expected. Each integer argument below is a Blazor
        /// sequence number. The renderer matches frames between renders by these literals, so they
        /// must stay fixed, ascending in source order and unique within this method. A new column
        /// takes unused numbers rather than renumbering existing ones.
        /// </summary>
        private void BuildHareketGrid(RenderTreeBuilder __builder1)
        {
            // The loading panel is the outermost component, and everything after it is passed in
            // as its child content, so the grid is only ever rendered inside the panel.
            __builder1.OpenComponent<global::Client.Components.General.LoadingPanelComponent>(139);
            // Visible is read from LoadingPanelVisible on every render, so other code shows or
            // hides the panel by changing that field and letting this component re-render.
            __builder1.AddComponentParameter(140, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(LoadingPanelVisible)));
            // VisibleChanged completes a two-way binding: when the panel reports a new value, the
            // lambda stores it in LoadingPanelVisible. The callback is created with this component
            // as receiver, so Blazor re-renders this component after it runs. The next render then
            // passes the updated value down again instead of overwriting the panel's change with a
            // stale one.
            __builder1.AddComponentParameter(141, "VisibleChanged", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<bool>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => LoadingPanelVisible = __value, LoadingPanelVisible)))));
            // ChildContent is a fragment the panel renders itself. The lambda writes with the
            // panel's builder (__builder2), not __builder1, which is what nests the grid frames
            // inside the panel rather than beside it.
            __builder1.AddAttribute(142, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // The GridView instance created here receives the columns declared below and is
                // the same instance later stored in gridHareket by the reference capture at the
                // end of this fragment.
                __builder2.OpenComponent<global::Client.Components.General.GridView>(143);
                // Data is passed as a plain object, so CariHareketData can be any collection the
                // grid accepts. It is read again on each render, so replacing the field and
                // re-rendering refreshes the rows. Row items must expose the FieldName values used
                // by the columns below, or those cells have nothing to show.
                __builder2.AddComponentParameter(144, "Data", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(CariHareketData));
                // The fixed height of half the viewport bounds the grid's scroll area. With
                // virtual scrolling on, rows scroll inside that box instead of stretching the page
                // by one row height per record.
                __builder2.AddComponentParameter(145, "style", "height: 50vh;");
                // Virtual scrolling takes the place of paging here: the pager is switched off on
                // the next line, so every row is reached by scrolling within the fixed-height
                // area.
                __builder2.AddComponentParameter(146, "VirtualScrollingEnabled", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                __builder2.AddComponentParameter(147, "Pager", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                // Clicking a row selects it. Focused-row tracking is turned off two lines down, so
                // selection, not a focused row, is what marks the clicked row.
                __builder2.AddComponentParameter(148, "AllowSelectRowByClick", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                __builder2.AddComponentParameter(149, "PageSize", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(500)));
                __builder2.AddComponentParameter(150, "FocusedRowEnabled", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                // A row double-click calls HareketRowDoubleClick with both the event arguments and
                // the grid reference. The lambda reads gridHareket when the event fires, not when
                // this line runs. So it sees the instance captured at the end of this fragment,
                // even though on the very first render that capture has not happened yet when this
                // parameter is set.
                __builder2.AddComponentParameter(151, "RowDoubleClick", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::DevExpress.Blazor.GridRowClickEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::DevExpress.Blazor.GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridHareket)))));
                // The filter row adds per-column filter editors under the headers. The command
                // column declared below blanks its own cell in that row, so only data columns get
                // an editor.
                __builder2.AddComponentParameter(152, "ShowFilterRow", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                // Row hover highlighting works independently of selection, so a selected row and a
                // hovered row can be marked at the same time.
                __builder2.AddComponentParameter(153, "HighlightRowOnHover", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                __builder2.AddComponentParameter(154, "ShowRowContextMenu", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true)));
                // Text wrapping is off, so long values such as Aciklama stay on one line and are
                // cut at the column width rather than making the row taller.
                __builder2.AddComponentParameter(155, "TextWrapEnabled", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                // Columns is a fragment of column components written with __builder3. Their order
                // below is the grid's initial left-to-right order, so moving a block moves the
                // column.
                __builder2.AddAttribute(156, "Columns", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // The first column is a command column that holds the per-row link icon
                    // instead of the grid's standard command buttons.
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridCommandColumn>(157);
                    // A 20px width fits only the icon.
                    __builder3.AddComponentParameter(158, "Width", "20px");
                    // Keeping this column out of the column chooser means the link icon cannot be
                    // hidden there, unlike the hidden data columns below.
                    __builder3.AddComponentParameter(159, "ShowInColumnChooser", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    // An empty filter-row template replaces the command column's default
                    // filter-row content with nothing, leaving that cell blank in the filter row
                    // enabled above.
                    __builder3.AddAttribute(160, "FilterRowCellTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnFilterRowCellTemplateContext>)((context) => (__builder4) => {
                    }));
                    // Likewise, the empty header template renders nothing, so the command column's
                    // header cell stays blank.
                    __builder3.AddAttribute(161, "HeaderTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnHeaderTemplateContext>)((context) => (__builder4) => {
                    }));
                    // Each data row's command cell renders an anchor holding the link icon.
                    // context supplies that row's VisibleIndex and the command column itself, both
                    // used by the click handler.
                    __builder3.AddAttribute(162, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext>)((context) => (__builder4) => {
                        // The anchor has no href, so navigation plays no part; the only action on
                        // it is the onclick handler below.
                        __builder4.OpenElement(163, "a");
                        __builder4.AddAttribute(164, "style", "text-decoration: none;");
                        // cursor-pointer shows the hand cursor over the anchor. show-on-row-hover
                        // is a CSS class name for hover-only display, so whether the icon is
                        // always visible depends on the stylesheet.
                        __builder4.AddAttribute(165, "class", "cursor-pointer show-on-row-hover");
                        // Clicking the icon calls the grid's InvokeRowDoubleClick with the row's
                        // VisibleIndex and the command column. The grid decides what happens, not
                        // this cell. VisibleIndex is the row's position among the rows currently
                        // shown, so it follows filtering and sorting. For example, the third row
                        // shown after a filter has index 2, whatever its position in
                        // CariHareketData. gridHareket is read at click time, after the capture
                        // has stored it.
                        __builder4.AddAttribute(166, "onclick", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => { gridHareket.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn); }));
                        // The icon is a single static markup frame. user-select-none keeps clicks
                        // on it from selecting text.
                        __builder4.AddMarkupContent(167, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    // Whitespace-only markup frames like this one sit between the column
                    // components and add nothing visible to the grid.
                    __builder3.AddMarkupContent(168, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(169);
                    // This column is bound to a_id and, unlike the rest, uses the literal caption
                    // "Cari ID" instead of a Localizer key, so its header does not change with the
                    // UI culture.
                    __builder3.AddComponentParameter(170, "Caption", "Cari ID");
                    __builder3.AddComponentParameter(171, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_id")));
                    __builder3.AddComponentParameter(172, "Width", "50");
                    // Visible false only hides the column at start; it stays declared, so the grid
                    // can still show it later, for example through its column chooser.
                    __builder3.AddComponentParameter(173, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    // The custom cell template receives context.Value, the raw field value rather
                    // than formatted display text, and wraps it in a span.
                    __builder3.AddAttribute(174, "CellDisplayTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder4) => {
                        __builder4.OpenElement(175, "span");
                        // fs-6 sets a small font size and ps-1 adds a little left padding to the
                        // value.
                        __builder4.AddAttribute(176, "class", "fs-6 ps-1");
                        // AddContent turns the value into text. A null value renders as an empty
                        // cell rather than failing.
                        __builder4.AddContent(177, context.Value);
                        __builder4.CloseElement();
                    }));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(178, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(179);
                    // Captions are fetched from Localizer by key on each render, so a culture
                    // change followed by a re-render updates the headers. Changing a caption's
                    // wording means editing the entry for its key, not this code.
                    __builder3.AddComponentParameter(180, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["islemyeri"])));
                    __builder3.AddComponentParameter(181, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Islem_Yeri")));
                    // MinWidth 120 keeps the column from shrinking below 120 pixels on narrow
                    // screens. Most columns here share that floor; Aciklama and Islem_Adi are
                    // given wider ones.
                    __builder3.AddComponentParameter(182, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(183, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(184);
                    __builder3.AddComponentParameter(185, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["islemturu"])));
                    __builder3.AddComponentParameter(186, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Islem_Turu")));
                    __builder3.AddComponentParameter(187, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(188, "Width", "auto0");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(189, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(190);
                    // Tarih has no DisplayFormat, so its values appear in the default format for
                    // the field's type and the current culture.
                    __builder3.AddComponentParameter(191, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["tarih"])));
                    __builder3.AddComponentParameter(192, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Tarih")));
                    __builder3.AddComponentParameter(193, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(194, "Width", "auto");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(195, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(196);
                    // Tutar is the first amount column and sets the pattern the other amount
                    // columns repeat: right alignment plus format N2.
                    __builder3.AddComponentParameter(197, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["tutar"])));
                    __builder3.AddComponentParameter(198, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Tutar")));
                    __builder3.AddComponentParameter(199, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(200, "Width", "auto");
                    // Right alignment lines up the digits of amounts of different lengths under
                    // each other.
                    __builder3.AddComponentParameter(201, "TextAlignment", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right)));
                    // N2 shows two decimal places with the culture's group separator. For example,
                    // 1234.5 displays as 1,234.50 under en-US and as 1.234,50 under tr-TR. Only
                    // the display is rounded; sorting and filtering still use the underlying
                    // value.
                    __builder3.AddComponentParameter(202, "DisplayFormat", "N2");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(203, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(204);
                    // Aciklama is the free-text column among the visible ones, and with wrapping
                    // off its width decides how much text is readable.
                    __builder3.AddComponentParameter(205, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["aciklama"])));
                    __builder3.AddComponentParameter(206, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Aciklama")));
                    // Its floor of 170 pixels, above the 120 most columns use, leaves more room
                    // before long text is cut.
                    __builder3.AddComponentParameter(207, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(170)));
                    __builder3.AddComponentParameter(208, "Width", "auto");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(209, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(210);
                    // Borc repeats Tutar's right alignment and N2 format. Values of 50 and 1250.75
                    // therefore display as 50.00 and 1,250.75 under en-US, with their decimal
                    // points aligned.
                    __builder3.AddComponentParameter(211, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["borc"])));
                    __builder3.AddComponentParameter(212, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Borc")));
                    __builder3.AddComponentParameter(213, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(214, "Width", "auto");
                    __builder3.AddComponentParameter(215, "TextAlignment", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right)));
                    __builder3.AddComponentParameter(216, "DisplayFormat", "N2");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(217, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(218);
                    // Alacak uses the same numeric settings as Borc. Keep the amount columns'
                    // format and alignment in step when changing one, or the columns stop lining
                    // up.
                    __builder3.AddComponentParameter(219, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["alacak"])));
                    __builder3.AddComponentParameter(220, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Alacak")));
                    __builder3.AddComponentParameter(221, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(222, "Width", "auto");
                    __builder3.AddComponentParameter(223, "TextAlignment", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right)));
                    __builder3.AddComponentParameter(224, "DisplayFormat", "N2");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(225, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(226);
                    // Bakiye shows the value each row already carries. Nothing in this grid
                    // derives it from Borc and Alacak, so a wrong balance comes from the data, not
                    // from this code.
                    __builder3.AddComponentParameter(227, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["bakiye"])));
                    __builder3.AddComponentParameter(228, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Bakiye")));
                    __builder3.AddComponentParameter(229, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(230, "Width", "auto");
                    __builder3.AddComponentParameter(231, "TextAlignment", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right)));
                    __builder3.AddComponentParameter(232, "DisplayFormat", "N2");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(233, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(234);
                    // Tur is a plain visible text column with no formatting or template.
                    __builder3.AddComponentParameter(235, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["tur"])));
                    __builder3.AddComponentParameter(236, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Tur")));
                    __builder3.AddComponentParameter(237, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(238, "Width", "auto");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(239, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(240);
                    // Sube_Adi is the last column visible at start. Every column declared after it
                    // passes Visible false.
                    __builder3.AddComponentParameter(241, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["subeadi"])));
                    __builder3.AddComponentParameter(242, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Sube_Adi")));
                    __builder3.AddComponentParameter(243, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(244, "Width", "auto");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(245, "\r\n\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(246);
                    // Islem_Adi starts the hidden group.
                    __builder3.AddComponentParameter(247, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["islemadi"])));
                    __builder3.AddComponentParameter(248, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Islem_Adi")));
                    // Its 250 pixel floor is the widest in the grid and takes effect only once a
                    // user shows the column.
                    __builder3.AddComponentParameter(249, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(250)));
                    __builder3.AddComponentParameter(250, "Width", "auto");
                    __builder3.AddComponentParameter(251, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(252, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(253);
                    // VTarih is a second date column, hidden and without a DisplayFormat, so once
                    // shown it uses the same default date display as Tarih.
                    __builder3.AddComponentParameter(254, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["vadetarihi"])));
                    __builder3.AddComponentParameter(255, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("VTarih")));
                    __builder3.AddComponentParameter(256, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(257, "Width", "auto");
                    __builder3.AddComponentParameter(258, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(259, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(260);
                    __builder3.AddComponentParameter(261, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["belgeno"])));
                    // Belge_No is hidden like the rest of this group; a hidden column stays
                    // registered with the grid, so it can be filtered once shown.
                    __builder3.AddComponentParameter(262, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Belge_No")));
                    __builder3.AddComponentParameter(263, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(264, "Width", "auto");
                    __builder3.AddComponentParameter(265, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(266, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(267);
                    // a_tur is bound by its raw field name; the caption comes from the key atur.
                    __builder3.AddComponentParameter(268, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["atur"])));
                    __builder3.AddComponentParameter(269, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_tur")));
                    __builder3.AddComponentParameter(270, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(271, "Width", "auto");
                    __builder3.AddComponentParameter(272, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(273, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(274);
                    __builder3.AddComponentParameter(275, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["aid"])));
                    __builder3.AddComponentParameter(276, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_id")));
                    __builder3.AddComponentParameter(277, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(278, "Width", "auto");
                    __builder3.AddComponentParameter(279, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(280, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(281);
                    // Cari_Kodu and the following Cari_Adi are declared hidden. Removing either
                    // declaration would remove the option to show that field in the grid at all.
                    __builder3.AddComponentParameter(282, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["carikodu"])));
                    __builder3.AddComponentParameter(283, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Cari_Kodu")));
                    __builder3.AddComponentParameter(284, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(285, "Width", "auto");
                    __builder3.AddComponentParameter(286, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(287, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(288);
                    __builder3.AddComponentParameter(289, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["cariadi"])));
                    __builder3.AddComponentParameter(290, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Cari_Adi")));
                    __builder3.AddComponentParameter(291, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(292, "Width", "auto");
                    __builder3.AddComponentParameter(293, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(294, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(295);
                    // a_yertur and the next column a_yerid are bound as separate hidden columns,
                    // each needing a matching property on the row items to show values.
                    __builder3.AddComponentParameter(296, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["yertur"])));
                    __builder3.AddComponentParameter(297, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_yertur")));
                    __builder3.AddComponentParameter(298, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(299, "Width", "auto");
                    __builder3.AddComponentParameter(300, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(301, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(302);
                    __builder3.AddComponentParameter(303, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["yerid"])));
                    __builder3.AddComponentParameter(304, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_yerid")));
                    __builder3.AddComponentParameter(305, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(306, "Width", "auto");
                    __builder3.AddComponentParameter(307, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(308, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(309);
                    // a_ref_id is bound under the key referansid and starts hidden.
                    __builder3.AddComponentParameter(310, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["referansid"])));
                    __builder3.AddComponentParameter(311, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_ref_id")));
                    __builder3.AddComponentParameter(312, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(313, "Width", "auto");
                    __builder3.AddComponentParameter(314, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(315, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(316);
                    // a_sube_id is declared as its own hidden column, separate from the visible
                    // Sube_Adi column.
                    __builder3.AddComponentParameter(317, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["subeid"])));
                    __builder3.AddComponentParameter(318, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_sube_id")));
                    __builder3.AddComponentParameter(319, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(320, "Width", "auto");
                    __builder3.AddComponentParameter(321, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(322, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(323);
                    // a_cdate and a_ctime are bound as two separate hidden columns with no
                    // DisplayFormat, so each shows its field in the default format for its own
                    // type.
                    __builder3.AddComponentParameter(324, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["olusturmatarihi"])));
                    __builder3.AddComponentParameter(325, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_cdate")));
                    __builder3.AddComponentParameter(326, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(327, "Width", "auto");
                    __builder3.AddComponentParameter(328, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(329, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(330);
                    __builder3.AddComponentParameter(331, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["olusturmasaati"])));
                    __builder3.AddComponentParameter(332, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_ctime")));
                    __builder3.AddComponentParameter(333, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(334, "Width", "auto");
                    __builder3.AddComponentParameter(335, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(336, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(337);
                    // a_mtime follows the same pattern as a_ctime: hidden and unformatted.
                    __builder3.AddComponentParameter(338, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["guncellemesaati"])));
                    __builder3.AddComponentParameter(339, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_mtime")));
                    __builder3.AddComponentParameter(340, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(341, "Width", "auto");
                    __builder3.AddComponentParameter(342, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(343, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(344);
                    // a_did, a_dkur and a_dtut form a hidden group whose captions come from the
                    // keys dovizid, dovizkur and doviztutar.
                    __builder3.AddComponentParameter(345, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["dovizid"])));
                    __builder3.AddComponentParameter(346, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_did")));
                    __builder3.AddComponentParameter(347, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(348, "Width", "auto");
                    __builder3.AddComponentParameter(349, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(350, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(351);
                    // a_dkur has no DisplayFormat, so it is shown in its type's default format
                    // rather than rounded to two places as the amount columns are.
                    __builder3.AddComponentParameter(352, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["dovizkur"])));
                    __builder3.AddComponentParameter(353, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_dkur")));
                    __builder3.AddComponentParameter(354, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(355, "Width", "auto");
                    __builder3.AddComponentParameter(356, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(357, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(358);
                    __builder3.AddComponentParameter(359, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["doviztutar"])));
                    // a_dtut is the only hidden column with numeric formatting. Right alignment
                    // and N2 make it match the visible amount columns once shown; for example,
                    // 99.5 displays as 99.50.
                    __builder3.AddComponentParameter(360, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("a_dtut")));
                    __builder3.AddComponentParameter(361, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(362, "Width", "auto");
                    __builder3.AddComponentParameter(363, "TextAlignment", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::DevExpress.Blazor.GridTextAlignment>(global::DevExpress.Blazor.GridTextAlignment.Right)));
                    __builder3.AddComponentParameter(364, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.AddComponentParameter(365, "DisplayFormat", "N2");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(366, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(367);
                    // Dov_Cins is hidden and unformatted, shown as plain text once made visible.
                    __builder3.AddComponentParameter(368, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["dovizcinsi"])));
                    __builder3.AddComponentParameter(369, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("Dov_Cins")));
                    __builder3.AddComponentParameter(370, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(371, "Width", "auto");
                    __builder3.AddComponentParameter(372, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(373, "\r\n\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(374);
                    // The four ozel_kod columns follow one pattern: hidden, with a 120 pixel floor
                    // and a localized caption. A further code column would copy this block with
                    // sequence numbers not yet used in this method.
                    __builder3.AddComponentParameter(375, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod1"])));
                    __builder3.AddComponentParameter(376, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ozel_kod1")));
                    __builder3.AddComponentParameter(377, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(378, "Width", "auto");
                    __builder3.AddComponentParameter(379, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(380, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(381);
                    __builder3.AddComponentParameter(382, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod2"])));
                    __builder3.AddComponentParameter(383, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ozel_kod2")));
                    __builder3.AddComponentParameter(384, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(385, "Width", "auto");
                    __builder3.AddComponentParameter(386, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(387, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(388);
                    __builder3.AddComponentParameter(389, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod3"])));
                    __builder3.AddComponentParameter(390, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ozel_kod3")));
                    __builder3.AddComponentParameter(391, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(392, "Width", "auto");
                    __builder3.AddComponentParameter(393, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(394, "\r\n                                ");
                    __builder3.OpenComponent<global::DevExpress.Blazor.DxGridDataColumn>(395);
                    __builder3.AddComponentParameter(396, "Caption", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Localizer["ozelkod4"])));
                    __builder3.AddComponentParameter(397, "FieldName", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("ozel_kod4")));
                    __builder3.AddComponentParameter(398, "MinWidth", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(120)));
                    __builder3.AddComponentParameter(399, "Width", "auto");
                    __builder3.AddComponentParameter(400, "Visible", (object)(global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false)));
                    // Closing the last column ends the Columns fragment; nothing after this is a
                    // column.
                    __builder3.CloseComponent();
                }));
                // The reference capture stores the GridView instance in gridHareket once the
                // component exists. It must follow the component's parameters and come before
                // CloseComponent. The field holds the instance only after a render has run, which
                // is why both click handlers above read it when an event fires instead of
                // capturing its value while building the tree.
                __builder2.AddComponentReferenceCapture(401, (__value) => {
                    gridHareket = (global::Client.Components.General.GridView)__value;
                });
                // Closes the GridView. Every Open call in this method is matched by a Close in
                // reverse order, and an unmatched pair would misnest all frames that follow.
                __builder2.CloseComponent();
            }));
            // Closes the loading panel, ending the subtree this method adds to the caller's
            // builder.
            __builder1.CloseComponent();
        }
    }
}
