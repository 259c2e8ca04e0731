/*
 * Hand-builds two side-by-side DevExpress grids for the popup with RenderTreeBuilder: service
 * entries on the left and staff work records on the right. Selecting a left row filters the right
 * grid's data to records whose a_aid equals the selected a_id. Both grids get the same option
 * block, including the shared Grid_EditModelSaving handler, and a command column with add and
 * delete icons. Component references are captured into the two fields so that later clicks can
 * reach the live grid, for example to cancel an edit.
 */
using QUAVINEXModels.Models.Api;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.ServisYonetimi
{
    public partial class ServisIslemleriPopup
    {
        /// <summary>
        /// Set by AddComponentReferenceCapture during rendering, so it is null until the first
        /// render completes.
        /// </summary>
        protected Components.General.GridView? ServiseGirisGrid;
        protected Components.General.GridView? PersonelİslemGrid;

        private void BuildIslemGrids(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-12 col-md-5 me-2");
            builder.OpenComponent<Components.General.GridView>(2);
            builder.AddComponentParameter(3, "Data", ServiseGirisDataSource);
            // AddGridOptions takes sequences 4 through 15, which is why the next parameter starts
            // at 16.
            AddGridOptions(builder, 4);
            // Only the left grid reports selection changes; the right grid has no such handler.
            builder.AddComponentParameter(16, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, ServisSelected));
            builder.AddAttribute(17, "Columns", (RenderFragment)(columns =>
            {
                // The add icon raises a synthetic Insert key through Grid_KeyUp, passing this
                // grid's data source, its reference and the a_id key field typed as int?.
                AddCommandColumn(columns, 0,
                    () => Grid_KeyUp<ServisIslemGetModel>(new KeyboardEventArgs { Key = "Insert" }, ServiseGirisDataSource, ServiseGirisGrid, "a_id", typeof(int?)),
                    index => DeleteServisData(index),
                    () => ServiseGirisGrid);
                AddDataColumn(columns, 1, "Cihaz Id", "a_cid");
                AddDataColumn(columns, 2, "Arıza Metni", "a_adi");
                AddDataColumn(columns, 3, "Geliş Sıra", "a_sira");
                // Kept as a hidden column so the key field stays bound without being displayed.
                AddDataColumn(columns, 4, "Id", "a_id", false);
            }));
            builder.AddComponentReferenceCapture(18, value => ServiseGirisGrid = (Components.General.GridView)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-12 col-md-6 ms-2");
            builder.OpenComponent<Components.General.GridView>(21);
            builder.AddComponentParameter(22, "Data", YapilanIslemlerDataSource);
            // Here the options take sequences 23 through 34, so Columns continues at 35.
            AddGridOptions(builder, 23);
            builder.AddAttribute(35, "Columns", (RenderFragment)(columns =>
            {
                AddCommandColumn(columns, 0,
                    () => Grid_KeyUp<ServisPersonel>(new KeyboardEventArgs { Key = "Insert" }, YapilanIslemlerDataSource, PersonelİslemGrid, "a_id", typeof(int?)),
                    index => DeletePersonelData(index),
                    () => PersonelİslemGrid);
                AddDataColumn(columns, 1, "Personel Adı", "a_adi");
                AddDataColumn(columns, 2, "Yapılan İşlem", "a_yapilan");
                AddDataColumn(columns, 3, "Yapıldığı Tarih", "a_yaptar");
                AddDataColumn(columns, 4, "Yapıldığı Saat", "a_yapsat");
                AddDataColumn(columns, 5, "ariza", "a_aid", false);
                AddDataColumn(columns, 6, "Cihaz Id", "a_cid", false);
                AddDataColumn(columns, 7, "id", "a_id", false);
                AddDataColumn(columns, 8, "Per_Id", "a_pid", false);
                AddDataColumn(columns, 9, "Sira", "a_sira", false);
            }));
            builder.AddComponentReferenceCapture(36, value => PersonelİslemGrid = (Components.General.GridView)value);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Any argument that is not a ServisIslemGetModel, null included, leaves the right grid's
        /// data unchanged.
        /// </summary>
        private void ServisSelected(object e)
        {
            if (e is ServisIslemGetModel item)
            {
                // A null a_id is compared as 0. For example, selecting an entry with a_id 7 keeps
                // only YapilanIslemler rows whose a_aid is 7, and the result is stored in a new
                // list.
                YapilanIslemlerDataSource = YapilanIslemler.ToList().Where(l => l.a_aid == (item?.a_id ?? 0)).ToList();
            }
        }

        /// <summary>
        /// Writes twelve consecutive sequence numbers starting at sequence, so callers must leave
        /// that range free.
        /// </summary>
        private void AddGridOptions(RenderTreeBuilder builder, int sequence)
        {
            builder.AddComponentParameter(sequence, "style", "height: 30vh;");
            builder.AddComponentParameter(sequence + 1, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(sequence + 2, "FocusedRowEnabled", true);
            builder.AddComponentParameter(sequence + 3, "ShowFilterRow", true);
            builder.AddComponentParameter(sequence + 4, "ShowRowContextMenu", true);
            builder.AddComponentParameter(sequence + 5, "TextWrapEnabled", false);
            builder.AddComponentParameter(sequence + 6, "Pager", false);
            builder.AddComponentParameter(sequence + 7, "CustomCellColumns", true);
            builder.AddComponentParameter(sequence + 8, "ValidationEnabled", false);
            builder.AddComponentParameter(sequence + 9, "EditNewRowPosition", GridEditNewRowPosition.Bottom);
            builder.AddComponentParameter(sequence + 10, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            builder.AddComponentParameter(sequence + 11, "EditMode", GridEditMode.EditRow);
        }

        /// <summary>
        /// The region gives the column its own sequence space, so numbering inside it restarts at 0
        /// whatever the caller's sequence is.
        /// </summary>
        private void AddCommandColumn(RenderTreeBuilder builder, int sequence, Func<Task> addRow, Action<int> deleteRow, Func<Components.General.GridView?> grid)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridCommandColumn>(0);
            builder.AddComponentParameter(1, "Width", "65px");
            builder.AddAttribute(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => link =>
                AddIconLink(link, "fas fa-plus", addRow)));
            builder.AddAttribute(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => link =>
                AddIconLink(link, "fas fa-trash-alt", () =>
                {
                    // Receives the row's visible index, meaning its position as currently shown in
                    // the grid.
                    deleteRow(context.VisibleIndex);
                    return Task.CompletedTask;
                })));
            builder.AddAttribute(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => link =>
                AddIconLink(link, "fas fa-trash-alt", async () =>
                {
                    // A null DataItem means the row being edited has no saved item yet, so the
                    // edit is cancelled instead of deleting a row.
                    if (context.DataItem == null)
                    {
                        // The grid is fetched through the delegate at click time, and nothing is
                        // done if the reference has not been captured.
                        var target = grid();
                        if (target != null)
                            await target.CancelEditAsync();
                    }
                    else
                    {
                        deleteRow(context.VisibleIndex);
                    }
                })));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void AddIconLink(RenderTreeBuilder builder, string iconClass, Func<Task> onClick)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "style", "text-decoration: none;");
            builder.AddAttribute(2, "class", "cursor-pointer");
            // The Func<Task> is wrapped as a mouse-click callback bound to this component, so the
            // component re-renders once the task completes.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            // Emitted as raw markup, so iconClass lands in the class attribute exactly as given.
            builder.AddMarkupContent(4, $"<i class=\"{iconClass} user-select-none fs-2 text-primary\"></i>");
            builder.CloseElement();
        }

        private static void AddDataColumn(RenderTreeBuilder builder, int sequence, string caption, string fieldName, bool visible = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            builder.AddComponentParameter(1, "Caption", caption);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "Width", "auto");
            builder.AddComponentParameter(4, "MinWidth", 90);
            // Visible is passed only when the column is hidden, so visible columns keep the grid's
            // default.
            if (!visible)
                builder.AddComponentParameter(5, "Visible", false);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
