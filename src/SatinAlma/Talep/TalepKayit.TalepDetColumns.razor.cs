/*
 * Builds the columns of the request detail grid in code rather than in markup. A static table of
 * column descriptors drives a loop that emits one DevExpress data column per entry. Two fixed
 * columns come before the data columns: a selection column and a command column. The command
 * column's header adds a row and its cells delete or cancel. The header and cell icon buttons
 * share one renderer, which switches their CSS classes to a muted look when the document's durum
 * is nonzero.
 */
using BlazorComponentBus;
using QUAVINEXModels;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Admin;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Reports;
using QUAVINEXModels.Models.View;
using QUAVINEXModels.Models.View.BaseView;
using QUAVINEXValidator;
using Client.Components;
using Client.Components.Interface;
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Serilog;
using System.Text.Json;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Admin.AdminPage;
using Microsoft.AspNetCore.Components.Forms;
using DevExpress.XtraPrinting;
using DevExpress.Blazor.Reporting;

namespace Client.Pages.SatinAlma.Talep
{
    public partial class TalepKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        

        /// <summary>
        /// True for any durum other than zero. In this file it only chooses the CSS classes of the
        /// icon buttons, so the click callbacks are attached either way.
        /// </summary>
        private bool BelgeKilit => Model.durum != 0;

        /// <summary>
        /// Describes one data column. By default a column has width "auto", a minimum width of 90,
        /// is shown, has an editor in the edit row and is not numeric. A null Width means no Width
        /// parameter is passed to the grid at all.
        /// </summary>
        private sealed record TalepDetColumn(
            string CaptionKey,
            string FieldName,
            string CaptionSuffix = "",
            string Width = "auto",
            int MinWidth = 90,
            bool Visible = true,
            bool EditorVisible = true,
            bool Numeric = false);

        /// <summary>
        /// Array order is the order in which the columns are rendered. CaptionKey is looked up in
        /// Localizer and FieldName is the bound data field. Entries with EditorVisible false show
        /// no editor while a row is being edited.
        /// </summary>
        private static readonly TalepDetColumn[] TalepDetColumns =
        {
            new("sira", "sira", Width: null, EditorVisible: false),
            new("stokkodu", "skod"),
            new("stokadi", "sadi"),
            new("imiktar", "sbrmmik"),
            new("ibirim", "sabirim"),
            new("ibirimfiyat", "sbrmfiy", Numeric: true),
            new("kdv", "skdvo"),
            new("isk", "sisko"),
            new("tutar", "stutar", EditorVisible: false, Numeric: true),
            new("kdvtutari", "tut_kdv", EditorVisible: false, Numeric: true),
            new("satirtutari", "tut_top", EditorVisible: false, Numeric: true),
            new("sirano", "sirano", Visible: false, EditorVisible: false),
            new("stokid", "sid", Visible: false, EditorVisible: false),
            new("kapanan", "skar", Visible: false, EditorVisible: false),
            new("kalan", "skalan", Visible: false, EditorVisible: false),
            new("brnetfiyatvergiharic", "netbrmfiyat", EditorVisible: false, Numeric: true),
            new("isk", "sisko1", CaptionSuffix: " 1", Visible: false),
            new("isk", "sisko2", CaptionSuffix: " 2", Visible: false),
            new("isk", "sisko3", CaptionSuffix: " 3", Visible: false),
            new("isk", "sisko4", CaptionSuffix: " 4", Visible: false),
            new("isk", "sisko5", CaptionSuffix: " 5", Visible: false),
            new("iskontotutari", "tut_isk", Visible: false, EditorVisible: false, Numeric: true),
            new("anamiktar", "smik", Visible: false, EditorVisible: false),
            new("satiraciklamasi", "sack", MinWidth: 150, Visible: false, EditorVisible: false),
            new("anabirim", "sbrm", Visible: false, EditorVisible: false),
            new("anabirimfiyat", "sfiyat", Visible: false, EditorVisible: false, Numeric: true),
            new("carpan", "sbrmcarp", Visible: false, EditorVisible: false),
            new("satirindirimi", "a_indirim", Visible: false, Numeric: true),
            new("gisikp", "a_gsisko", Visible: false, EditorVisible: false),
            new("gisktutari", "a_gsiskt", Visible: false, EditorVisible: false, Numeric: true),
            new("stoktipi", "a_reftip", Visible: false, EditorVisible: false),
            new("tur", "a_tur", Visible: false, EditorVisible: false),
            new("id", "a_id", Visible: false, EditorVisible: false),
            new("dovizturu", "sdovadi", Visible: false),
            new("dovizid", "sdovtur", Visible: false, EditorVisible: false),
            new("dovizkuru", "sdovkur", Visible: false, Numeric: true),
            new("doviztutar", "sdovtut", Visible: false, EditorVisible: false, Numeric: true),
            new("kdvsiztutar", "a_kdvsiztut", Visible: false, EditorVisible: false, Numeric: true),
            new("dovizbirimfiyat", "sdovtutharic", Visible: false, Numeric: true),
            new("barkod", "sbarkod", Visible: false, EditorVisible: false),
            new("aratoplam", "sataratop", Visible: false, EditorVisible: false),
            new("stokgrup", "a_grup1", CaptionSuffix: " 1", Visible: false, EditorVisible: false),
            new("stokgrup", "a_grup2", CaptionSuffix: " 2", Visible: false, EditorVisible: false),
            new("stokgrup", "a_grup3", CaptionSuffix: " 3", Visible: false, EditorVisible: false),
            new("stokgrup", "a_grup4", CaptionSuffix: " 4", Visible: false, EditorVisible: false),
            new("stokgrup", "a_grup5", CaptionSuffix: " 5", Visible: false, EditorVisible: false),
            new("stokgrup", "a_grup6", CaptionSuffix: " 6", Visible: false, EditorVisible: false),
            new("tevkifatorani", "a_kdvtevora", Visible: false),
            new("tevkifattutari", "a_kdvtevtut", Visible: false, EditorVisible: false, Numeric: true),
            new("stokalternatifadi", "a_aadi", Visible: false, EditorVisible: false),
            new("stokaciklama", "a_acik", Visible: false),
            new("dovitztutarvergiharic", "dovtutharic_top", Visible: false, EditorVisible: false, Numeric: true),
            new("proje", "proje_kod", Visible: false),
            new("projeaciklamasi", "proje_aciklama", Visible: false, EditorVisible: false),
        };

        /// <summary>
        /// Sequence numbers are constants, which Blazor's diffing needs. Inside the loop, 10 to 18
        /// repeat for every column because they mark the same code positions. Each conditional
        /// parameter keeps its own fixed number, so skipping one does not shift the others.
        /// </summary>
        private void RenderTalepDetColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "Width", "20px");
            builder.AddComponentParameter(2, "ShowInColumnChooser", false);
            builder.CloseComponent();

            // The plus button builds a synthetic Insert key event and passes it to Grid_KeyUp with
            // the detail data source, the grid, "sid" and int. This way it goes through the same
            // handler that a keyboard Insert uses.
            RenderFragment<GridCommandColumnHeaderTemplateContext> headerTemplate = context => fragmentBuilder =>
                RenderGridIconButton(fragmentBuilder, "fa-plus", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => Grid_KeyUp<TalepDetayModel>(new KeyboardEventArgs { Key = "Insert" }, TalepDetDataSource, TalepGrid, "sid", typeof(int))));

            // In display mode, the trash button deletes the row at the clicked row's visible
            // index.
            RenderFragment<GridCommandColumnCellDisplayTemplateContext> cellDisplayTemplate = context => fragmentBuilder =>
                RenderGridIconButton(fragmentBuilder, "fa-trash-alt", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => DeleteTalepDet(context.VisibleIndex)));

            RenderFragment<GridCommandColumnCellEditTemplateContext> cellEditTemplate = context => fragmentBuilder =>
                RenderGridIconButton(fragmentBuilder, "fa-trash-alt", EventCallback.Factory.Create<MouseEventArgs>(this,
                    async () =>
                    {
                        // A row in edit mode with no data item is the new row being inserted.
                        // Nothing exists to delete, so the edit is cancelled instead.
                        if (context.DataItem == null)
                        {
                            // TalepGrid can still be null if the grid reference has not been
                            // captured, and in that case nothing happens.
                            if (TalepGrid != null)
                                await TalepGrid.CancelEditAsync();
                        }
                        else
                        {
                            DeleteTalepDet(context.VisibleIndex);
                        }
                    }));

            builder.OpenComponent<DxGridCommandColumn>(3);
            builder.AddComponentParameter(4, "Width", "65px");
            builder.AddComponentParameter(5, "ShowInColumnChooser", false);
            builder.AddAttribute(6, "HeaderTemplate", headerTemplate);
            builder.AddAttribute(7, "CellDisplayTemplate", cellDisplayTemplate);
            builder.AddAttribute(8, "CellEditTemplate", cellEditTemplate);
            builder.CloseComponent();

            foreach (var column in TalepDetColumns)
            {
                builder.OpenComponent<DxGridDataColumn>(10);
                // The caption is the localized text plus the optional suffix. For example,
                // "stokgrup" with " 3" gives the localized text followed by " 3".
                builder.AddComponentParameter(11, "Caption", $"{Localizer[column.CaptionKey]}{column.CaptionSuffix}");
                builder.AddComponentParameter(12, "FieldName", column.FieldName);
                // Width is set only when it is not null, which applies to the sira column.
                if (column.Width != null)
                    builder.AddComponentParameter(13, "Width", column.Width);
                builder.AddComponentParameter(14, "MinWidth", column.MinWidth);
                // Visible is written only when it is false, because grid columns are visible by
                // default. Hidden columns can still be turned on later through the column chooser,
                // unlike the two fixed columns.
                if (!column.Visible)
                    builder.AddComponentParameter(15, "Visible", false);
                if (column.Numeric)
                {
                    // N2 shows two decimals with group separators according to the current
                    // culture. For example, 1234.5 appears as 1,234.50 under en-US, and the value
                    // is right-aligned.
                    builder.AddComponentParameter(16, "DisplayFormat", "N2");
                    builder.AddComponentParameter(17, "TextAlignment", GridTextAlignment.Right);
                }
                // Hides this column's editor in the edit row.
                if (!column.EditorVisible)
                    builder.AddComponentParameter(18, "DataRowEditorVisible", false);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Renders a clickable anchor that wraps a Font Awesome icon, and attaches onClick to the
        /// anchor.
        /// </summary>
        private void RenderGridIconButton(RenderTreeBuilder builder, string icon, EventCallback<MouseEventArgs> onClick)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            // The pointer cursor class is added only while the document is unlocked. When it is
            // locked, the class attribute is an empty string.
            builder.AddAttribute(2, "class", BelgeKilit ? "" : "cursor-pointer");
            builder.AddAttribute(3, "onclick", onClick);
            builder.OpenElement(4, "i");
            // For example, "fa-plus" on an unlocked document gives "text-primary fas fa-plus
            // user-select-none fs-2". On a locked document, text-muted takes the place of
            // text-primary.
            builder.AddAttribute(5, "class", (BelgeKilit ? "text-muted" : "text-primary") + $" fas {icon} user-select-none fs-2");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
