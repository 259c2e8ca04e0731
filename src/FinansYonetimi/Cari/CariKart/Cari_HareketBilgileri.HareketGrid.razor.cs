/*
 * Builds the grid that shows CariHareketData using RenderTreeBuilder calls instead of Razor
 * markup. RenderHareketGrid opens a GridView and sets its scrolling, selection, filtering and
 * hover options. It then passes a Columns fragment declaring a link command column and a series of
 * data columns, most of them hidden at start. Clicking the link icon hands the row to the grid's
 * InvokeRowDoubleClick, and a real double-click goes to HareketRowDoubleClick; both paths need the
 * grid instance in gridHareket. That field is filled only by the reference capture at the end of
 * the component, so it is unset during the first render but assigned by the time a user can click.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using DevExpress.Blazor;
using DevExpress.Blazor.Internal;
using DevExpress.Data;
using DevExpress.Data.Async;
using QUAVINEXModels;
using Client.Shared;
using Client.Components.Grid;
using Client.Components.General;
using System.Runtime.InteropServices.JavaScript;
using Microsoft.AspNetCore.Authentication;


namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public partial class Cari_HareketBilgileri
    {
        /// <summary>
        /// Adds exactly one GridView component to the caller's builder, with its parameters, a
        /// Columns fragment and a reference capture. The literal numbers are Blazor sequence
        /// numbers, which the diffing uses to match frames between renders. They must stay
        /// compile-time constants that rise in source order and are never used twice. When
        /// inserting a column, use a free gap such as 166 or 176, or renumber everything after it.
        /// </summary>
        private void RenderHareketGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.General.GridView>(141);
            // The grid receives whatever CariHareketData holds when this method runs, so assigning
            // a new collection reaches the grid only on the next render of this component.
            builder.AddComponentParameter(142, "Data", CariHareketData);
            // Virtual scrolling with the pager turned off shows all rows in one scrolling area,
            // which needs a bounded height to scroll within; that is why a fixed 40vh style is
            // passed alongside it.
            builder.AddComponentParameter(143, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(144, "Pager", false);
            builder.AddComponentParameter(145, "style", "height: 40vh;");
            builder.AddComponentParameter(146, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(147, "PageSize", 500);
            // Rows are selected by click, but no focused row is kept. The icon column below
            // therefore identifies its row by visible index rather than by a focus position.
            builder.AddComponentParameter(148, "FocusedRowEnabled", false);
            // The lambda reads the gridHareket field when the event fires, not when the callback
            // is created. It therefore sees the instance stored by the reference capture below,
            // even though the field is still unset while this first render is being built.
            // HareketRowDoubleClick receives both the click arguments and the grid.
            builder.AddComponentParameter(149, "RowDoubleClick",
                EventCallback.Factory.Create<GridRowClickEventArgs>(this, e => HareketRowDoubleClick(e, gridHareket)));
            builder.AddComponentParameter(150, "ShowFilterRow", true);
            builder.AddComponentParameter(151, "HighlightRowOnHover", true);
            builder.AddComponentParameter(152, "ShowRowContextMenu", true);
            builder.AddComponentParameter(153, "TextWrapEnabled", false);
            // Columns is passed as a RenderFragment, so its body runs when the GridView renders
            // it, not while this method runs. The Localizer lookups and all column settings inside
            // are evaluated again each time the grid renders the fragment.
            builder.AddAttribute(154, "Columns", (RenderFragment)(columns =>
            {
                // Narrow first column that holds only a link icon. It is kept out of the column
                // chooser, so users cannot hide it.
                columns.OpenComponent<DxGridCommandColumn>(155);
                columns.AddComponentParameter(156, "Width", "20px");
                columns.AddComponentParameter(157, "ShowInColumnChooser", false);
                // context => cell => { } ignores its context and adds no frames, so the filter-row
                // cell and the header above the icon column stay empty instead of showing the
                // grid's default content.
                columns.AddAttribute(158, "FilterRowCellTemplate",
                    (RenderFragment<GridCommandColumnFilterRowCellTemplateContext>)(context => cell => { }));
                columns.AddAttribute(159, "HeaderTemplate",
                    (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => cell => { }));
                columns.AddAttribute(160, "CellDisplayTemplate",
                    (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
                    {
                        // The anchor has no href, so clicking it does not navigate; its only
                        // effect is the onclick handler. The inline style removes the underline.
                        cell.OpenElement(161, "a");
                        cell.AddAttribute(162, "style", "text-decoration: none;");
                        cell.AddAttribute(163, "class", "cursor-pointer show-on-row-hover");
                        // Passes the row's VisibleIndex and this command column to the grid's
                        // InvokeRowDoubleClick instead of handling the row here, so this column
                        // has no row logic of its own. VisibleIndex is a position among the rows
                        // currently shown, so the same data row gets a different index after
                        // sorting or filtering. Use it only at click time, never as a stored key.
                        cell.AddAttribute(164, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            gridHareket.InvokeRowDoubleClick(context.VisibleIndex, context.CommandColumn, false, false, default(InputDevice));
                        }));
                        // AddMarkupContent inserts the string as raw HTML without encoding. It is
                        // a constant here and must not be built from row data.
                        cell.AddMarkupContent(165, "<i class=\"fa-link fas fs-3 text-primary user-select-none\"></i>");
                        cell.CloseElement();
                    }));
                columns.CloseComponent();

                // Hidden column bound to a_id, with a hard-coded caption instead of a localizer
                // key and a span template around the value. The same field is bound again by
                // another hidden column further down under the localized aid caption.
                columns.OpenComponent<DxGridDataColumn>(167);
                columns.AddComponentParameter(168, "Caption", "Cari ID");
                columns.AddComponentParameter(169, "FieldName", "a_id");
                columns.AddComponentParameter(170, "Width", "50");
                columns.AddComponentParameter(171, "Visible", false);
                columns.AddAttribute(172, "CellDisplayTemplate",
                    (RenderFragment<GridDataColumnCellDisplayTemplateContext>)(context => cell =>
                    {
                        cell.OpenElement(173, "span");
                        cell.AddAttribute(174, "class", "fs-6 ps-1");
                        // AddContent renders context.Value through its string form; a null value
                        // adds no text, which leaves an empty span.
                        cell.AddContent(175, context.Value);
                        cell.CloseElement();
                    }));
                columns.CloseComponent();

                // Islem_Yeri through Sube_Adi are the columns shown at first. The order in which
                // columns are declared here is their initial left-to-right order in the grid.
                columns.OpenComponent<DxGridDataColumn>(177);
                columns.AddComponentParameter(178, "Caption", Localizer["islemyeri"].Value);
                columns.AddComponentParameter(179, "FieldName", "Islem_Yeri");
                columns.AddComponentParameter(180, "MinWidth", 120);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(182);
                columns.AddComponentParameter(183, "Caption", Localizer["islemturu"].Value);
                columns.AddComponentParameter(184, "FieldName", "Islem_Turu");
                columns.AddComponentParameter(185, "MinWidth", 120);
                // Width auto sizes the column to its content, while MinWidth keeps it at least 120
                // pixels wide when space is short. The other auto-width columns use the same pair.
                columns.AddComponentParameter(186, "Width", "auto");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(188);
                columns.AddComponentParameter(189, "Caption", Localizer["tarih"].Value);
                columns.AddComponentParameter(190, "FieldName", "Tarih");
                columns.AddComponentParameter(191, "MinWidth", 120);
                columns.AddComponentParameter(192, "Width", "auto");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(194);
                columns.AddComponentParameter(195, "Caption", Localizer["tutar"].Value);
                columns.AddComponentParameter(196, "FieldName", "Tutar");
                columns.AddComponentParameter(197, "MinWidth", 120);
                columns.AddComponentParameter(198, "Width", "auto");
                // Amounts are right-aligned and formatted N2, meaning two decimals with the
                // current culture's group separator. For example, 1234.5 shows as 1,234.50 under
                // an English culture and as 1.234,50 under a Turkish one. The format changes only
                // what is displayed, not the stored value.
                columns.AddComponentParameter(199, "TextAlignment", GridTextAlignment.Right);
                columns.AddComponentParameter(200, "DisplayFormat", "N2");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(202);
                columns.AddComponentParameter(203, "Caption", Localizer["aciklama"].Value);
                columns.AddComponentParameter(204, "FieldName", "Aciklama");
                // Aciklama gets a larger minimum of 170 than the 120 used by the other visible
                // columns.
                columns.AddComponentParameter(205, "MinWidth", 170);
                columns.AddComponentParameter(206, "Width", "auto");
                columns.CloseComponent();

                // Borc, Alacak and Bakiye repeat the right alignment and N2 format of Tutar, so
                // all visible numeric columns line up and show the same precision.
                columns.OpenComponent<DxGridDataColumn>(208);
                columns.AddComponentParameter(209, "Caption", Localizer["borc"].Value);
                columns.AddComponentParameter(210, "FieldName", "Borc");
                columns.AddComponentParameter(211, "MinWidth", 120);
                columns.AddComponentParameter(212, "Width", "auto");
                columns.AddComponentParameter(213, "TextAlignment", GridTextAlignment.Right);
                columns.AddComponentParameter(214, "DisplayFormat", "N2");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(216);
                columns.AddComponentParameter(217, "Caption", Localizer["alacak"].Value);
                columns.AddComponentParameter(218, "FieldName", "Alacak");
                columns.AddComponentParameter(219, "MinWidth", 120);
                columns.AddComponentParameter(220, "Width", "auto");
                columns.AddComponentParameter(221, "TextAlignment", GridTextAlignment.Right);
                columns.AddComponentParameter(222, "DisplayFormat", "N2");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(224);
                columns.AddComponentParameter(225, "Caption", Localizer["bakiye"].Value);
                columns.AddComponentParameter(226, "FieldName", "Bakiye");
                columns.AddComponentParameter(227, "MinWidth", 120);
                columns.AddComponentParameter(228, "Width", "auto");
                columns.AddComponentParameter(229, "TextAlignment", GridTextAlignment.Right);
                columns.AddComponentParameter(230, "DisplayFormat", "N2");
                columns.CloseComponent();

                // Tur and Sube_Adi are the last two columns shown at start, declared without any
                // number format.
                columns.OpenComponent<DxGridDataColumn>(232);
                columns.AddComponentParameter(233, "Caption", Localizer["tur"].Value);
                columns.AddComponentParameter(234, "FieldName", "Tur");
                columns.AddComponentParameter(235, "MinWidth", 120);
                columns.AddComponentParameter(236, "Width", "auto");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(238);
                columns.AddComponentParameter(239, "Caption", Localizer["subeadi"].Value);
                columns.AddComponentParameter(240, "FieldName", "Sube_Adi");
                columns.AddComponentParameter(241, "MinWidth", 120);
                columns.AddComponentParameter(242, "Width", "auto");
                columns.CloseComponent();

                // Every data column from here to the end starts hidden. None of them sets
                // ShowInColumnChooser, so unlike the command column they keep the grid's default
                // for that setting.
                columns.OpenComponent<DxGridDataColumn>(244);
                columns.AddComponentParameter(245, "Caption", Localizer["islemadi"].Value);
                columns.AddComponentParameter(246, "FieldName", "Islem_Adi");
                // Islem_Adi has the widest minimum, 250, so its text keeps more room if a user
                // shows it.
                columns.AddComponentParameter(247, "MinWidth", 250);
                columns.AddComponentParameter(248, "Width", "auto");
                columns.AddComponentParameter(249, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(251);
                columns.AddComponentParameter(252, "Caption", Localizer["vadetarihi"].Value);
                columns.AddComponentParameter(253, "FieldName", "VTarih");
                columns.AddComponentParameter(254, "MinWidth", 120);
                columns.AddComponentParameter(255, "Width", "auto");
                columns.AddComponentParameter(256, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(258);
                columns.AddComponentParameter(259, "Caption", Localizer["belgeno"].Value);
                columns.AddComponentParameter(260, "FieldName", "Belge_No");
                columns.AddComponentParameter(261, "MinWidth", 120);
                columns.AddComponentParameter(262, "Width", "auto");
                columns.AddComponentParameter(263, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(265);
                columns.AddComponentParameter(266, "Caption", Localizer["atur"].Value);
                columns.AddComponentParameter(267, "FieldName", "a_tur");
                columns.AddComponentParameter(268, "MinWidth", 120);
                columns.AddComponentParameter(269, "Width", "auto");
                columns.AddComponentParameter(270, "Visible", false);
                columns.CloseComponent();

                // Second column on the a_id field, this time with the localized aid caption and no
                // custom template.
                columns.OpenComponent<DxGridDataColumn>(272);
                columns.AddComponentParameter(273, "Caption", Localizer["aid"].Value);
                columns.AddComponentParameter(274, "FieldName", "a_id");
                columns.AddComponentParameter(275, "MinWidth", 120);
                columns.AddComponentParameter(276, "Width", "auto");
                columns.AddComponentParameter(277, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(279);
                columns.AddComponentParameter(280, "Caption", Localizer["carikodu"].Value);
                columns.AddComponentParameter(281, "FieldName", "Cari_Kodu");
                columns.AddComponentParameter(282, "MinWidth", 120);
                columns.AddComponentParameter(283, "Width", "auto");
                columns.AddComponentParameter(284, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(286);
                columns.AddComponentParameter(287, "Caption", Localizer["cariadi"].Value);
                columns.AddComponentParameter(288, "FieldName", "Cari_Adi");
                columns.AddComponentParameter(289, "MinWidth", 120);
                columns.AddComponentParameter(290, "Width", "auto");
                columns.AddComponentParameter(291, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(293);
                columns.AddComponentParameter(294, "Caption", Localizer["yertur"].Value);
                columns.AddComponentParameter(295, "FieldName", "a_yertur");
                columns.AddComponentParameter(296, "MinWidth", 120);
                columns.AddComponentParameter(297, "Width", "auto");
                columns.AddComponentParameter(298, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(300);
                columns.AddComponentParameter(301, "Caption", Localizer["yerid"].Value);
                columns.AddComponentParameter(302, "FieldName", "a_yerid");
                columns.AddComponentParameter(303, "MinWidth", 120);
                columns.AddComponentParameter(304, "Width", "auto");
                columns.AddComponentParameter(305, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(307);
                columns.AddComponentParameter(308, "Caption", Localizer["referansid"].Value);
                columns.AddComponentParameter(309, "FieldName", "a_ref_id");
                columns.AddComponentParameter(310, "MinWidth", 120);
                columns.AddComponentParameter(311, "Width", "auto");
                columns.AddComponentParameter(312, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(314);
                columns.AddComponentParameter(315, "Caption", Localizer["subeid"].Value);
                columns.AddComponentParameter(316, "FieldName", "a_sube_id");
                columns.AddComponentParameter(317, "MinWidth", 120);
                columns.AddComponentParameter(318, "Width", "auto");
                columns.AddComponentParameter(319, "Visible", false);
                columns.CloseComponent();

                // a_cdate, a_ctime and a_mtime follow one another. Like the rest of the hidden
                // group, they have no DisplayFormat, so their values display in the grid's default
                // form for their type.
                columns.OpenComponent<DxGridDataColumn>(321);
                columns.AddComponentParameter(322, "Caption", Localizer["olusturmatarihi"].Value);
                columns.AddComponentParameter(323, "FieldName", "a_cdate");
                columns.AddComponentParameter(324, "MinWidth", 120);
                columns.AddComponentParameter(325, "Width", "auto");
                columns.AddComponentParameter(326, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(328);
                columns.AddComponentParameter(329, "Caption", Localizer["olusturmasaati"].Value);
                columns.AddComponentParameter(330, "FieldName", "a_ctime");
                columns.AddComponentParameter(331, "MinWidth", 120);
                columns.AddComponentParameter(332, "Width", "auto");
                columns.AddComponentParameter(333, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(335);
                columns.AddComponentParameter(336, "Caption", Localizer["guncellemesaati"].Value);
                columns.AddComponentParameter(337, "FieldName", "a_mtime");
                columns.AddComponentParameter(338, "MinWidth", 120);
                columns.AddComponentParameter(339, "Width", "auto");
                columns.AddComponentParameter(340, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(342);
                columns.AddComponentParameter(343, "Caption", Localizer["dovizid"].Value);
                columns.AddComponentParameter(344, "FieldName", "a_did");
                columns.AddComponentParameter(345, "MinWidth", 120);
                columns.AddComponentParameter(346, "Width", "auto");
                columns.AddComponentParameter(347, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(349);
                columns.AddComponentParameter(350, "Caption", Localizer["dovizkur"].Value);
                columns.AddComponentParameter(351, "FieldName", "a_dkur");
                columns.AddComponentParameter(352, "MinWidth", 120);
                columns.AddComponentParameter(353, "Width", "auto");
                columns.AddComponentParameter(354, "Visible", false);
                columns.CloseComponent();

                // The only hidden column that is right-aligned and formatted N2, so it matches the
                // visible amount columns if a user shows it.
                columns.OpenComponent<DxGridDataColumn>(356);
                columns.AddComponentParameter(357, "Caption", Localizer["doviztutar"].Value);
                columns.AddComponentParameter(358, "FieldName", "a_dtut");
                columns.AddComponentParameter(359, "MinWidth", 120);
                columns.AddComponentParameter(360, "Width", "auto");
                columns.AddComponentParameter(361, "TextAlignment", GridTextAlignment.Right);
                columns.AddComponentParameter(362, "Visible", false);
                columns.AddComponentParameter(363, "DisplayFormat", "N2");
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(365);
                columns.AddComponentParameter(366, "Caption", Localizer["dovizcinsi"].Value);
                columns.AddComponentParameter(367, "FieldName", "Dov_Cins");
                columns.AddComponentParameter(368, "MinWidth", 120);
                columns.AddComponentParameter(369, "Width", "auto");
                columns.AddComponentParameter(370, "Visible", false);
                columns.CloseComponent();

                // The four ozel_kod columns differ only in their field name, their localizer key
                // and their sequence numbers.
                columns.OpenComponent<DxGridDataColumn>(372);
                columns.AddComponentParameter(373, "Caption", Localizer["ozelkod1"].Value);
                columns.AddComponentParameter(374, "FieldName", "ozel_kod1");
                columns.AddComponentParameter(375, "MinWidth", 120);
                columns.AddComponentParameter(376, "Width", "auto");
                columns.AddComponentParameter(377, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(379);
                columns.AddComponentParameter(380, "Caption", Localizer["ozelkod2"].Value);
                columns.AddComponentParameter(381, "FieldName", "ozel_kod2");
                columns.AddComponentParameter(382, "MinWidth", 120);
                columns.AddComponentParameter(383, "Width", "auto");
                columns.AddComponentParameter(384, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(386);
                columns.AddComponentParameter(387, "Caption", Localizer["ozelkod3"].Value);
                columns.AddComponentParameter(388, "FieldName", "ozel_kod3");
                columns.AddComponentParameter(389, "MinWidth", 120);
                columns.AddComponentParameter(390, "Width", "auto");
                columns.AddComponentParameter(391, "Visible", false);
                columns.CloseComponent();

                columns.OpenComponent<DxGridDataColumn>(393);
                columns.AddComponentParameter(394, "Caption", Localizer["ozelkod4"].Value);
                columns.AddComponentParameter(395, "FieldName", "ozel_kod4");
                columns.AddComponentParameter(396, "MinWidth", 120);
                columns.AddComponentParameter(397, "Width", "auto");
                columns.AddComponentParameter(398, "Visible", false);
                columns.CloseComponent();
            }));
            // Stores the rendered GridView in gridHareket after each render, and both click
            // handlers above read that field. The capture must come after every parameter and
            // attribute of the component, because Blazor rejects attribute frames added after a
            // reference capture. The cast relies on the component opened above being exactly
            // Client.Components.General.GridView.
            builder.AddComponentReferenceCapture(399, value => gridHareket = (Client.Components.General.GridView)value);
            // Closes the GridView frame. Nothing from the Columns fragment has run yet; it runs
            // later, during the grid's own render.
            builder.CloseComponent();
        }
    }
}
