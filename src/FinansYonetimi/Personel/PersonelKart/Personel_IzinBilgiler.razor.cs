/*
 * Shows and edits an employee's leave records in a DevExpress-based grid whose markup is built in
 * code rather than in Razor. BuildRenderTree wraps a GridViewTemplate whose body comes from
 * BuildGridBody, which binds DataSource and wires the save and delete events. BuildColumns adds a
 * command column with add and delete links, a selection column and three data columns. After
 * rendering, OnAfterRenderAsync makes DataSource the model's own leave list, so every grid edit
 * changes PersonelModel in place. New rows go through Grid_KeyUp, which saves any open edit first;
 * removals go through DeleteGridItem or the grid's delete event.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utils;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Personel.PersonelKart
{
    public class Personel_IzinBilgiler : ComponentBase
    {
        /// <summary>
        /// Set by the parent component; of this model, only izin_list is read or written here.
        /// </summary>
        [Parameter]
        public PersonelModel PersonelModel { get; set; }



        #region Injects
        [Inject]
        IStringLocalizer<Resource> Localizer { get; set; }
        [Inject]
        PermissionManager permissionManager { get; set; }
        [Inject]
        ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject]
        MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        HttpClient HttpClient { get; set; }
        [Inject]
        TabLayoutManager TabPageManager { get; set; }

        [Inject]
        EnumService EnumService { get; set; }

        [Inject]
        DateTimeService DateTimeService { get; set; }

        [Inject]
        IJSRuntime JsRuntime { get; set; }


        [Inject]
        AuthStateMonitorService AuthMonitor { get; set; }


        [Inject]
        ParametreService parametreler { get; set; }

        [Inject]
        NavigationManager Navigation { get; set; }

        [Inject]
        ShortcutManager ShortcutManager { get; set; }

        [Inject]
        ApiService Api { get; set; }


        [Inject]
        LoadingManager LoadingManager { get; set; }

        [Inject] IKTTheme KTTheme { get; set; }

        #endregion


        /// <summary>
        /// Starts as an empty list so the grid never binds null; once OnAfterRenderAsync swaps it,
        /// each Add, Remove and index assignment below changes the model's list directly.
        /// </summary>
        protected List<PersonelIzinModel> DataSource = new List<PersonelIzinModel>();

        /// <summary>
        /// Assigned by the reference capture in BuildGridBody, so it is null until the grid has
        /// rendered once; Grid_KeyUp checks for null, while the delete paths use it as already set.
        /// </summary>
        protected GridView grid { get; set; }


        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-md-12 col-sm-12 align-items-start");
            // Sequence numbers are literal constants across all three builder methods, because
            // Blazor's diff matches them between renders.
            builder.OpenComponent<GridViewTemplate>(9);
            // On the first render this passes null, since the reference capture below has not yet
            // filled grid; later renders pass the captured instance.
            builder.AddComponentParameter(10, "grid", grid);
            builder.AddAttribute(11, "GridBody", (RenderFragment)BuildGridBody);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildGridBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridView>(12);
            // The list object itself is passed, so reassigning DataSource rebinds the grid on the
            // next render.
            builder.AddComponentParameter(13, "Data", DataSource);
            builder.AddComponentParameter(14, "style", "height: 70vh;");
            builder.AddComponentParameter(15, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(16, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(17, "FocusedRowEnabled", true);
            builder.AddComponentParameter(18, "ShowFilterRow", true);
            builder.AddComponentParameter(19, "TextWrapEnabled", false);
            builder.AddComponentParameter(20, "Pager", false);
            // Inline cell editing; committing a row raises EditModelSaving, which copies the
            // edited model into DataSource.
            builder.AddComponentParameter(21, "EditMode", GridEditMode.EditCell);
            builder.AddComponentParameter(22, "EditModelSaving",
                EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
            builder.AddComponentParameter(23, "DataItemDeleting",
                EventCallback.Factory.Create<GridDataItemDeletingEventArgs>(this, Grid_DataItemDeleting));
            builder.AddAttribute(24, "Columns", (RenderFragment)BuildColumns);
            // Uses sequence 68, above the 25–67 range taken by the columns, and stores the
            // rendered GridView in grid.
            builder.AddComponentReferenceCapture(68, value => grid = (GridView)value);
            builder.CloseComponent();
        }

        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridCommandColumn>(25);
            builder.AddComponentParameter(26, "Width", "65px");
            builder.AddComponentParameter(27, "ShowInColumnChooser", false);
            // The plus link in the header fakes an Insert key press, so adding a row reuses
            // Grid_KeyUp's save-then-add path.
            builder.AddAttribute(28, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
            {
                header.OpenElement(29, "a");
                header.AddAttribute(30, "style", "text-decoration: none;");
                header.AddAttribute(31, "class", "cursor-pointer");
                header.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => Grid_KeyUp(new KeyboardEventArgs { Key = "Insert" })));
                header.AddMarkupContent(33, "<i class=\"fas fa-plus user-select-none fs-2 text-primary\"></i>");
                header.CloseElement();
            }));
            builder.AddAttribute(34, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
            {
                cell.OpenElement(35, "a");
                cell.AddAttribute(36, "style", "text-decoration: none;");
                cell.AddAttribute(37, "class", "cursor-pointer");
                // The visible index is captured per cell, so the click deletes the row that this
                // link is drawn on.
                cell.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this,
                    () => DeleteGridItem(context.VisibleIndex)));
                cell.AddMarkupContent(39, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                cell.CloseElement();
            }));
            builder.AddAttribute(40, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
            {
                cell.OpenElement(41, "a");
                cell.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
                {
                    // A null DataItem means the edited row is new and not yet in DataSource, so
                    // the link cancels the edit instead of deleting.
                    if (context.DataItem == null)
                        await grid?.CancelEditAsync();
                    else
                        await DeleteGridItem(context.VisibleIndex);
                }));
                cell.AddAttribute(43, "style", "text-decoration: none;");
                cell.AddAttribute(44, "class", "cursor-pointer");
                cell.AddMarkupContent(45, "<i class=\"fas fa-trash-alt user-select-none fs-2 text-primary\"></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DxGridSelectionColumn>(47);
            // Pinned to the left so the selection checkboxes stay visible when the data columns
            // scroll.
            builder.AddComponentParameter(48, "FixedPosition", GridColumnFixedPosition.Left);
            builder.AddComponentParameter(49, "Width", "60px");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(51);
            builder.AddComponentParameter(52, "Caption", Localizer["baslangictarihi"].Value);
            // FieldName is matched against PersonelIzinModel members by name, so these strings
            // must follow any rename; captions come from localization keys.
            builder.AddComponentParameter(53, "FieldName", "baslangic_tarih");
            builder.AddComponentParameter(54, "MinWidth", 100);
            builder.AddComponentParameter(55, "Width", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(57);
            builder.AddComponentParameter(58, "Caption", Localizer["bitistarihi"].Value);
            builder.AddComponentParameter(59, "FieldName", "bitis_tarih");
            builder.AddComponentParameter(60, "MinWidth", 100);
            builder.AddComponentParameter(61, "Width", "auto");
            builder.CloseComponent();

            builder.OpenComponent<DxGridDataColumn>(63);
            builder.AddComponentParameter(64, "Caption", Localizer["aciklama"].Value);
            builder.AddComponentParameter(65, "FieldName", "aciklama");
            builder.AddComponentParameter(66, "MinWidth", 100);
            builder.AddComponentParameter(67, "Width", "auto");
            builder.CloseComponent();
        }

        /// <summary>
        /// Runs after every render, not just the first. DataSource then points at the model's own
        /// list, so adds, replacements and removals in the grid act directly on
        /// PersonelModel.izin_list. The first render shows the initial empty list, then a new
        /// render is requested when the list changes. Throws if
        /// PersonelModel is null. A model without a leave list (a new employee) is given an empty
        /// one, so the rows added here reach the model that is saved.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            PersonelModel.izin_list ??= new List<PersonelIzinModel>();
            // Comparing references, not contents, ends the render loop: after the swap this check
            // is false on later renders, so only one extra render is requested.
            if (!ReferenceEquals(DataSource, PersonelModel.izin_list))
            {
                DataSource = PersonelModel.izin_list;
                StateHasChanged();
            }


            await base.OnAfterRenderAsync(firstRender);
        }
        private void Grid_EditModelSaving(GridEditModelSavingEventArgs e)
        {
            // EditModel is the edited copy; the row in DataSource is not changed until this copy
            // is added or put in its place.
            var currentRow = (PersonelIzinModel)e.EditModel;


            if (e.IsNew)
            {
                DataSource.Add(currentRow);
            }
            else
            {
                // IndexOf locates the original row through Equals; if it is no longer in the list
                // the result is -1 and the edit is dropped.
                var index = DataSource.IndexOf(e.DataItem as PersonelIzinModel);
                if (index >= 0)
                {
                    DataSource[index] = currentRow;
                }

            }
        }
        private void Grid_DataItemDeleting(GridDataItemDeletingEventArgs e)
        {
            // Any item that is not a PersonelIzinModel is ignored, so nothing is removed for it.
            var dataItem = e.DataItem as PersonelIzinModel;
            if (dataItem is not null)
            {
                DataSource.Remove(dataItem);
            }
        }
        protected virtual async Task DeleteGridItem(int index)
        {
            // An open edit is saved first so a pending row is committed before the index is
            // resolved to an item.
            if (grid.IsEditingNewRow() || grid.IsEditing())
                await grid?.SaveChangesAsync();
            // GetDataItem maps the visible index to the row object, which matters because the
            // filter row can make visible positions differ from DataSource positions.
            var dataItem = (PersonelIzinModel)grid.GetDataItem(index);
            DataSource.Remove(dataItem);
            // The selection is cleared in three ways so the removed object does not stay selected
            // on this page or anywhere else in the grid.
            grid.DeselectDataItem(dataItem);
            grid.DeselectAllOnPage();
            await grid.DeselectAllAsync();
        }

        protected virtual async Task Grid_KeyUp(KeyboardEventArgs e)
        {
            // Shift+Enter and Insert both start a new row; every other key is ignored.
            if ((e.Key == "Enter" && e.ShiftKey) || e.Key == "Insert")
            {
                if (grid is not null)
                {
                    // BeginUpdate batches the save and the new-row start into one grid refresh;
                    // the finally block makes EndUpdate run even if saving throws.
                    grid.BeginUpdate();
                    try
                    {
                        if (grid.IsEditingNewRow() || grid.IsEditing())
                            await grid.SaveChangesAsync();
                        await grid.StartEditNewRowAsync();
                    }
                    finally
                    {
                        grid.EndUpdate();
                    }
                }
            }
        }

    }
}
