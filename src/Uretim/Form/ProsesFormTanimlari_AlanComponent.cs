/*
 * Shows a popup with an inline-editable grid of field definitions that belong to one parent
 * record, and keeps each insert, update and delete in step with the server. Init stores the parent
 * id, loads the list through Api and opens the popup. The grid then reads DataSource, and its save
 * and delete links call Grid_EditModelSaving and DeleteItem, which change DataSource only after
 * the server reports success. The tur value of a row picks an entry in TurCesitleri, and that
 * entry's Type decides which editor and which display the three value columns get, while the
 * values themselves stay strings read and written by reflection. The grid, popup, message box and
 * toast references are filled in while rendering, so calls made before the first render find them
 * null.
 */
#pragma warning disable 1591

namespace Client.Pages.Uretim.Form
{
    #line default
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
#nullable restore
#line 1 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Components;
using Enums = QUAVINEXModels.Enums;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Models.Results;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Utilities;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using DevExpress.Blazor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Microsoft.AspNetCore.Components.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using System.Net;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using System.Net.Http.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using System.Reflection;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Microsoft.AspNetCore.Components.Authorization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using QUAVINEXModels.Models.Api;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using QUAVINEXModels.Utilities;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Components.General;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Components.InputGroups;

#line default
#line hidden
#nullable disable
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using Client.Components.Models;
    using Client.Components.Resources;
    using QUAVINEXModels;
#nullable restore
#line 19 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Microsoft.AspNetCore.Authorization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
using Client.Components.Utilities;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Callers drive this component through Init(id). Until Init has run, DataSource is an empty
    /// list, master is 0 and the popup stays hidden, because the only call to popup.Show in this
    /// class sits inside Init's success branch.
    /// </summary>
    public class ProsesFormTanimlari_AlanComponent : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// Builds a Popup holding the GridView, then a MessageBox and a ToastProvider beside it.
        /// The integer given with each Open and Add call is a sequence number that Blazor's diffing
        /// uses to match frames between renders. Each number must stay fixed for its position and
        /// rise in source order, so a new frame needs its own number rather than one already in
        /// use.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Client.Components.General.Popup>(0);
            // The popup is at least seventy percent of the viewport width wide, leaving room for
            // the seven data columns at their hundred-pixel minimum plus the eighty-pixel command
            // column.
            __builder.AddComponentParameter(1, "MinWidth", (object)(
#nullable restore
#line 24 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                         "70vw"

#line default
#line hidden
#nullable disable
            ));
            // The grid sits inside the popup's Body template, so it renders as part of the popup's
            // content rather than directly under this component.
            __builder.AddAttribute(2, "Body", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IPopupElementInfo>)((PopupContext) => (__builder2) => {
                __builder2.OpenComponent<Client.Components.General.GridView>(3);
                // Bound to the same list that the handlers change: Init swaps in a new list
                // instance, while Grid_EditModelSaving and DeleteItem add, replace or remove
                // entries in the current one.
                __builder2.AddComponentParameter(4, "Data", (object)(
#nullable restore
#line 27 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     DataSource

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(5, "AllowSelectRowByClick", (object)(
#nullable restore
#line 28 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                             true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(6, "ShowFilterRow", (object)(
#nullable restore
#line 29 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                   true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(7, "style", (object)(
#nullable restore
#line 30 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                           "height: calc(100vh - 100px);"

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(8, "TextWrapEnabled", (object)(
#nullable restore
#line 31 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                    false

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(9, "ValidationEnabled", (object)(
#nullable restore
#line 32 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                    false

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(10, "CustomCellColumns", (object)(
#nullable restore
#line 33 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                    true

#line default
#line hidden
#nullable disable
                ));
                // Runs Grid_CustimizeEditModel whenever an edit starts. Both the plus link in the
                // header and the save-then-add flow start a new row through StartEditNewRowAsync,
                // so both reach the defaults set there.
                __builder2.AddComponentParameter(11, "CustomizeEditModel", (object)(
#nullable restore
#line 34 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                       Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridCustomizeEditModelEventArgs>(this, Grid_CustimizeEditModel)

#line default
#line hidden
#nullable disable
                ));
                // Every save of an edited or new row goes through Grid_EditModelSaving. That
                // handler sets Cancel when the server call fails, and the save link below reads
                // the result through IsEditing.
                __builder2.AddComponentParameter(12, "EditModelSaving", (object)(
#nullable restore
#line 35 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                  Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridEditModelSavingEventArgs>(this, Grid_EditModelSaving)

#line default
#line hidden
#nullable disable
                ));
                // Editing happens inside the row itself. That is why the command column has a
                // CellEditTemplate with save and cancel links, shown in place of the pen and trash
                // links while a row is being edited.
                __builder2.AddComponentParameter(13, "EditMode", (object)(
#nullable restore
#line 36 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                              GridEditMode.EditRow

#line default
#line hidden
#nullable disable
                ));
                // Paging is switched off together with ShowAllRows, so the grid lists every entry
                // of DataSource rather than one page of it.
                __builder2.AddComponentParameter(14, "Pager", (object)(
#nullable restore
#line 37 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                          false

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddComponentParameter(15, "ShowAllRows", (object)(
#nullable restore
#line 38 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                               true

#line default
#line hidden
#nullable disable
                ));
                __builder2.AddAttribute(16, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridCommandColumn>(17);
                    __builder3.AddComponentParameter(18, "Width", (object)
#nullable restore
#line 43 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                       "80px"

#line default
#line hidden
#nullable disable
                    );
                    // The header of the command column holds a plus link that opens a blank row
                    // for entry. The link does not wait for any existing edit to be saved first.
                    __builder3.AddAttribute(19, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnHeaderTemplateContext>)((DevExpress.Blazor.GridCommandColumnHeaderTemplateContext context) => (__builder4) => {
                        __builder4.OpenElement(20, "a");
                        __builder4.AddAttribute(21, "style", "text-decoration: none;");
                        __builder4.AddAttribute(22, "class", "cursor-pointer");
                        __builder4.AddAttribute(23, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 45 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                                                                                                                                               () => grid?.StartEditNewRowAsync()

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddMarkupContent(24, "<i class=\"text-primary fas fa-plus user-select-none fs-1\"></i>");
                        __builder4.CloseElement();
                    }
                    ));
                    // In display mode each row gets a pen link and a trash link, both keyed by the
                    // row's VisibleIndex. DeleteItem turns that index back into a data item
                    // through the grid before anything is sent to the server.
                    __builder3.AddAttribute(25, "CellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext>)((DevExpress.Blazor.GridCommandColumnCellDisplayTemplateContext context) => (__builder4) => {
                        __builder4.OpenElement(26, "a");
                        __builder4.AddAttribute(27, "style", "text-decoration: none;");
                        __builder4.AddAttribute(28, "class", "cursor-pointer");
                        __builder4.AddAttribute(29, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 50 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                                                                     () => grid?.StartEditRowAsync(context.VisibleIndex)

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddMarkupContent(30, "<i class=\"text-primary fas fa-pen user-select-none fs-1\"></i>");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(31, "\r\n                        ");
                        __builder4.OpenElement(32, "a");
                        __builder4.AddAttribute(33, "style", "text-decoration: none;");
                        __builder4.AddAttribute(34, "class", "cursor-pointer");
                        __builder4.AddAttribute(35, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 55 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                             () => DeleteItem(context.VisibleIndex)

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddMarkupContent(36, "<i class=\"text-primary fas fa-trash-alt user-select-none fs-1\"></i>");
                        __builder4.CloseElement();
                    }
                    ));
                    // While a row is being edited, its command cell shows a save link and a cancel
                    // link in place of the pen and trash links.
                    __builder3.AddAttribute(37, "CellEditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridCommandColumnCellEditTemplateContext>)((DevExpress.Blazor.GridCommandColumnCellEditTemplateContext context) => (__builder4) => {
                        __builder4.OpenElement(38, "a");
                        // Save, then pause, then open a fresh new row. The pause yields to the
                        // renderer between the two grid calls, so the save button lets the user
                        // enter rows one after another. A refused save keeps its row in edit mode,
                        // and then no new row is opened.
                        __builder4.AddAttribute(39, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => {
                            await (grid?.SaveChangesAsync());
                            await Task.Delay(10);
                            if (grid?.IsEditing() == true)
                                return;
                            await (grid?.StartEditNewRowAsync());
                        }
                        ));
                        __builder4.AddAttribute(40, "style", "text-decoration: none;");
                        __builder4.AddAttribute(41, "class", "cursor-pointer");
                        __builder4.AddMarkupContent(42, "<i class=\"text-primary fas fa-save user-select-none fs-1\"></i>");
                        __builder4.CloseElement();
                        __builder4.AddMarkupContent(43, "\r\n                        ");
                        __builder4.OpenElement(44, "a");
                        // Cancel drops the edit without any server call. DataSource stays as it
                        // was, since only Grid_EditModelSaving and DeleteItem write to it.
                        __builder4.AddAttribute(45, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#nullable restore
#line 63 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                        () => grid?.CancelEditAsync()

#line default
#line hidden
#nullable disable
                        ));
                        __builder4.AddAttribute(46, "style", "text-decoration: none;");
                        __builder4.AddAttribute(47, "class", "cursor-pointer");
                        __builder4.AddMarkupContent(48, "<i class=\"text-primary fas fa-times user-select-none fs-1\"></i>");
                        __builder4.CloseElement();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(49, "\r\n                ");
                    // The id column is hidden and has no editor. The key the server assigns in
                    // Grid_EditModelSaving therefore never shows and cannot be changed in the
                    // grid, yet DeleteItem still reads it from the data item.
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(50);
                    __builder3.AddComponentParameter(51, "Caption", (object)(string)(
#nullable restore
#line 67 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["id"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(52, "FieldName", (object)"id");
                    __builder3.AddComponentParameter(53, "DataRowEditorVisible", (object)(
#nullable restore
#line 67 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                         false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(54, "Visible", (object)(
#nullable restore
#line 67 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                              false

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(55, "Width", (object)"auto");
                    __builder3.AddComponentParameter(56, "MinWidth", (object)(
#nullable restore
#line 67 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                           100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(57, "\r\n                ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(58);
                    __builder3.AddComponentParameter(59, "Caption", (object)(string)(
#nullable restore
#line 68 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["aciklama"]

#line default
#line hidden
#nullable disable
                    ));
                    // This FieldName matches the aciklama branch of the edit template, which gives
                    // it a multiline textbox instead of the grid's default editor.
                    __builder3.AddComponentParameter(60, "FieldName", (object)"aciklama");
                    __builder3.AddComponentParameter(61, "Width", (object)"auto");
                    __builder3.AddComponentParameter(62, "MinWidth", (object)(
#nullable restore
#line 68 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                     100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(63, "\r\n                ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(64);
                    __builder3.AddComponentParameter(65, "Caption", (object)(string)(
#nullable restore
#line 69 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["tur"]

#line default
#line hidden
#nullable disable
                    ));
                    // The tur column shows the label from TurCesitleri rather than the stored
                    // number, and edits through a combobox over the same dictionary.
                    __builder3.AddComponentParameter(66, "FieldName", (object)"tur");
                    __builder3.AddComponentParameter(67, "Width", (object)"auto");
                    __builder3.AddComponentParameter(68, "MinWidth", (object)(
#nullable restore
#line 69 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                 100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(69, "\r\n                ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(70);
                    __builder3.AddComponentParameter(71, "Caption", (object)(string)(
#nullable restore
#line 70 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["varsaylandeger"]

#line default
#line hidden
#nullable disable
                    ));
                    // The FieldName here, and those of the next two columns, go to GetProperty in
                    // both templates. Each must be the exact name of a property on
                    // ProsesFormTanimlariAlanModel. The caption key varsaylandeger differs from
                    // the field name and only sets the header text.
                    __builder3.AddComponentParameter(72, "FieldName", (object)"varsaylan");
                    __builder3.AddComponentParameter(73, "Width", (object)"auto");
                    __builder3.AddComponentParameter(74, "MinWidth", (object)(
#nullable restore
#line 70 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                         100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(75, "\r\n                ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(76);
                    __builder3.AddComponentParameter(77, "Caption", (object)(string)(
#nullable restore
#line 71 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["baslangicdegeri"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(78, "FieldName", (object)"baslangic_deger");
                    __builder3.AddComponentParameter(79, "Width", (object)"auto");
                    __builder3.AddComponentParameter(80, "MinWidth", (object)(
#nullable restore
#line 71 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                  100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(81, "\r\n                ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(82);
                    __builder3.AddComponentParameter(83, "Caption", (object)(string)(
#nullable restore
#line 72 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["bitisdegeri"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(84, "FieldName", (object)"bitis_deger");
                    __builder3.AddComponentParameter(85, "Width", (object)"auto");
                    __builder3.AddComponentParameter(86, "MinWidth", (object)(
#nullable restore
#line 72 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(87, "\r\n                ");
                    __builder3.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(88);
                    __builder3.AddComponentParameter(89, "Caption", (object)(string)(
#nullable restore
#line 73 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                     Localizer["ekaciklama"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(90, "FieldName", (object)"ek_aciklama");
                    __builder3.AddComponentParameter(91, "Width", (object)"auto");
                    __builder3.AddComponentParameter(92, "MinWidth", (object)(
#nullable restore
#line 73 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                      100

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.CloseComponent();
                }
                ));
                // One display template serves every data column and branches on FieldName. The tur
                // column and the three value columns get their own markup, and any other column,
                // aciklama and ek_aciklama included, falls to the plain-text branch at the end.
                __builder2.AddAttribute(93, "DataColumnCellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => (__builder3) => {
                    string fieldName = context.DataColumn.FieldName;
                    ProsesFormTanimlariAlanModel model = context.DataItem as ProsesFormTanimlariAlanModel;
                    if (fieldName == "tur")
                    {
                        // A null tur is looked up as key 1, the same value Grid_CustimizeEditModel
                        // gives new rows. Item1 of the entry found is the label shown in the cell.
                        TurCesitleri.TryGetValue(model.tur.GetValueOrDefault(1), out var turTuru);
                        __builder3.OpenElement(94, "span");
                        __builder3.AddAttribute(95, "class", "d-block fs-6 h-100 ps-1 w-100");
                        __builder3.AddAttribute(96, "tabindex", "-1");
                        __builder3.OpenElement(97, "span");
                        __builder3.AddAttribute(98, "class", "align-items-center d-flex h-100 justify-content-center w-100");
                        __builder3.AddContent(99, turTuru.Item1);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }
                    else if (fieldName == "varsaylan" || fieldName == "baslangic_deger" || fieldName == "bitis_deger")
                    {
                        // The row's own tur decides how each value cell is drawn, so the same
                        // column can show text in one row and a checkbox in the next. The cell's
                        // value is read by reflection under the column's FieldName.
                        var result = TurCesitleri.TryGetValue(model.tur.GetValueOrDefault(1), out var turTuru);
                        var val = model.GetType().GetProperty(fieldName).GetValue(model);
                        // Text, whole-number, decimal and date types all show the grid's
                        // DisplayText of the stored string. Yazi and Baslik both map to
                        // typeof(string) in TurCesitleri, so both take this branch.
                        if (turTuru.Item2 == typeof(string) || turTuru.Item2 == typeof(int) || turTuru.Item2 == typeof(double) || turTuru.Item2 == typeof(DateOnly))
                        {
                            // The grid's alignment class for the column is turned into a flex
                            // rule. A column the grid would align right gets justify-content-end,
                            // so the custom span keeps that alignment; any other result leaves the
                            // class suffix empty.
                            var CssClass = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
                            __builder3.OpenElement(100, "span");
                            __builder3.AddAttribute(101, "class", "d-block fs-6 h-100 ps-1 w-100");
                            __builder3.AddAttribute(102, "tabindex", "-1");
                            __builder3.OpenElement(103, "span");
                            __builder3.AddAttribute(104, "class", "align-items-center d-flex h-100 w-100 " + (
#nullable restore
#line 100 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                         CssClass

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.AddContent(105, 
#nullable restore
#line 100 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                     context.DisplayText

#line default
#line hidden
#nullable disable
                            );
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                        }
                        else if (turTuru.Item2 == typeof(bool))
                        {
                            // A stored value that is neither "0" nor "1" is shown as 1. For
                            // example, "" or "abc" displays as value 1, while "0" displays as 0.
                            // Only the local val changes here; the model keeps its text.
                            if (val == null || (val.ToString() != "0" && val.ToString() != "1"))
                            {
                                val = "1";
                            }
                            __builder3.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(106);
                            __builder3.AddComponentParameter(107, "CheckboxValueInt", (object)(
#nullable restore
#line 107 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                             Convert.ToInt32(val)

#line default
#line hidden
#nullable disable
                            ));
                            // ReadOnly keeps a click on the checkbox in display mode from changing
                            // anything. Values change only through the checkbox in the edit
                            // template, which writes back to the model.
                            __builder3.AddComponentParameter(108, "ReadOnly", (object)(
#nullable restore
#line 107 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                            true

#line default
#line hidden
#nullable disable
                            ));
                            __builder3.CloseComponent();
                        }
                    }
                    else
                    {
                        var CssClass = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";
                        __builder3.OpenElement(109, "span");
                        __builder3.AddAttribute(110, "class", "d-block fs-6 h-100 ps-1 w-100");
                        __builder3.AddAttribute(111, "tabindex", "-1");
                        __builder3.OpenElement(112, "span");
                        __builder3.AddAttribute(113, "class", "align-items-center d-flex h-100 w-100 " + (
#nullable restore
#line 110 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                     CssClass

#line default
#line hidden
#nullable disable
                        ));
                        __builder3.AddContent(114, 
#nullable restore
#line 110 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                 context.DisplayText

#line default
#line hidden
#nullable disable
                        );
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }
                }
                ));
                // The edit template branches on FieldName like the display template, but reads
                // context.EditModel. Every change lands on the object that Grid_EditModelSaving
                // later receives as e.EditModel.
                __builder2.AddAttribute(115, "DataColumnCellEditTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellEditTemplateContext>)((context) => (__builder3) => {
                    string fieldName = context.DataColumn.FieldName;
#nullable restore
#line 117 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                              ProsesFormTanimlariAlanModel model = context.EditModel as ProsesFormTanimlariAlanModel;

#line default
#line hidden
#nullable disable

#nullable restore
#line 117 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                    

                        // The description is a multiline textbox with row size 45. TextValue
                        // supplies the current text, TextValueChanged writes the new text back to
                        // model.aciklama, and TextValueExpression names that property for the
                        // input.
                        if (fieldName == "aciklama")
                        {

#line default
#line hidden
#nullable disable
                    __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent.TypeInference.CreateQUAVINEXInput_0<string>(__builder3, 116, 117, 
#nullable restore
#line 119 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                        InputGroupType.Textbox

#line default
#line hidden
#nullable disable
                    , 118, 
#nullable restore
#line 119 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                               45

#line default
#line hidden
#nullable disable
                    , 119, 
#nullable restore
#line 119 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                                  true

#line default
#line hidden
#nullable disable
                    , 120, 
#nullable restore
#line 119 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                                         model.aciklama

#line default
#line hidden
#nullable disable
                    , 121, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => model.aciklama = __value, model.aciklama))
                    , 122, (System.Linq.Expressions.Expression<Func<string>>)(() => model.aciklama)
                    );
#nullable restore
#line 120 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                        }
                        else if (fieldName == "ek_aciklama")
                        {

#line default
#line hidden
#nullable disable
                    // The extra description uses the same textbox setup as aciklama, bound in the
                    // same two-way way to model.ek_aciklama.
                    __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent.TypeInference.CreateQUAVINEXInput_1<string>(__builder3, 123, 124, 
#nullable restore
#line 122 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                        InputGroupType.Textbox

#line default
#line hidden
#nullable disable
                    , 125, 
#nullable restore
#line 122 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                               45

#line default
#line hidden
#nullable disable
                    , 126, 
#nullable restore
#line 122 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                                  true

#line default
#line hidden
#nullable disable
                    , 127, 
#nullable restore
#line 122 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                                         model.ek_aciklama

#line default
#line hidden
#nullable disable
                    , 128, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => model.ek_aciklama = __value, model.ek_aciklama))
                    , 129, (System.Linq.Expressions.Expression<Func<string>>)(() => model.ek_aciklama)
                    );
#nullable restore
#line 123 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                        }
                        else if (fieldName == "tur")
                        {

#line default
#line hidden
#nullable disable
                    // The combobox lists TurCesitleri as key-value pairs. TextFieldName
                    // Value.Item1 shows each label, and ValueFieldName Key makes the chosen item's
                    // int key the value, stored as int? in model.tur. NullText appears while tur
                    // is null.
                    __builder3.OpenComponent<DevExpress.Blazor.DxComboBox<System.Collections.Generic.KeyValuePair<System.Int32, System.Tuple<System.String, System.Type>>, System.Nullable<System.Int32>>>(130);
                    __builder3.AddComponentParameter(131, "TextFieldName", (object)(
#nullable restore
#line 126 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                     "Value.Item1"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(132, "ValueFieldName", (object)(
#nullable restore
#line 126 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                            "Key"

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(133, "Data", (object)(
#nullable restore
#line 126 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                               TurCesitleri

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(134, "NullText", (object)(string)(
#nullable restore
#line 126 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                Localizer["birtursecin"]

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(135, "Value", (object)(
#nullable restore
#line 127 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                         model.tur

#line default
#line hidden
#nullable disable
                    ));
                    __builder3.AddComponentParameter(136, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, (item) =>
                    {
                        // The three values are cleared only when the type moves away from Tarih.
                        // For example, a row of type Tarih changed to TamSayi has varsaylan,
                        // baslangic_deger and bitis_deger set to "". A switch between other types
                        // keeps the text, so "12" entered under TamSayi stays after a move to
                        // VirgulluSayi. A move into Tarih also keeps the text, which the date
                        // editor then tries to parse.
                        if (model.tur.GetValueOrDefault() == (int)SistemGelistirmeVeriTipi.Tarih && item.GetValueOrDefault() != (int)SistemGelistirmeVeriTipi.Tarih)
                        {
                            model.baslangic_deger = "";
                            model.bitis_deger = "";
                            model.varsaylan = "";
                        }
                        // tur is assigned only after the check above, because that check must
                        // compare against the old type. With the order reversed, leaving Tarih
                        // would never clear the values.
                        model.tur = item;
                    }
                        )));
                    __builder3.CloseComponent();
#nullable restore
#line 128 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                        }
                        else if (fieldName == "varsaylan" || fieldName == "baslangic_deger" || fieldName == "bitis_deger")
                        {
                            // The type comes from the edit model, so picking a new type in the
                            // combobox switches the three value editors on the next render of the
                            // row.
                            var result = TurCesitleri.TryGetValue(model.tur.GetValueOrDefault(1), out var turTuru);
                            var val = model.GetType().GetProperty(fieldName).GetValue(model);
                            // Plain and heading text types get a multiline input with no TipGrubu
                            // set. The value is passed in as the stored string.
                            if (turTuru.Item2 == typeof(string))
                            {

#line default
#line hidden
#nullable disable
                    __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent.TypeInference.CreateQUAVINEXInput_2<string>(__builder3, 137, 138, 
#nullable restore
#line 133 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                        true

#line default
#line hidden
#nullable disable
                    , 139, 
#nullable restore
#line 133 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                          val.ToString()

#line default
#line hidden
#nullable disable
                    , 140, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, EventCallback.Factory.Create<string>(this, (string newValue) =>
                                {
                                    // A null from the input is stored as "". Both templates call
                                    // val.ToString() on the value they read back under this field
                                    // name.
                                    if (newValue == null) newValue = "";
                                    model.GetType().GetProperty(fieldName).SetValue(model, (string)newValue);
                                }
                        )));
#nullable restore
#line 140 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                            }
                            else if (turTuru.Item2 == typeof(int))
                            {

#line default
#line hidden
#nullable disable
                    // Whole-number types use the IntegerOnly input group, but the value is still
                    // passed and written back as a string through reflection.
                    __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent.TypeInference.CreateQUAVINEXInput_3<string>(__builder3, 141, 142, 
#nullable restore
#line 144 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                            InputGroupType.IntegerOnly

#line default
#line hidden
#nullable disable
                    , 143, 
#nullable restore
#line 145 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                          true

#line default
#line hidden
#nullable disable
                    , 144, 
#nullable restore
#line 146 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                val.ToString()

#line default
#line hidden
#nullable disable
                    , 145, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, EventCallback.Factory.Create<string>(this, (string newValue) =>
                                {
                                    if (newValue == null) newValue = "";
                                    model.GetType().GetProperty(fieldName).SetValue(model, (string)newValue);
                                }
                        )));
#nullable restore
#line 150 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                            }
                            else if (turTuru.Item2 == typeof(double))
                            {

#line default
#line hidden
#nullable disable
                    // Decimal types use the DecimalOnly input group. As with whole numbers, only
                    // the string form of the value reaches the model.
                    __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent.TypeInference.CreateQUAVINEXInput_4<string>(__builder3, 146, 147, 
#nullable restore
#line 155 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                                                            InputGroupType.DecimalOnly

#line default
#line hidden
#nullable disable
                    , 148, 
#nullable restore
#line 156 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                          true

#line default
#line hidden
#nullable disable
                    , 149, 
#nullable restore
#line 157 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                val.ToString()

#line default
#line hidden
#nullable disable
                    , 150, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, EventCallback.Factory.Create<string>(this, (string newValue) =>
                                {
                                    if (newValue == null) newValue = "";
                                    model.GetType().GetProperty(fieldName).SetValue(model, (string)newValue);
                                }
                        )));
#nullable restore
#line 161 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                            }
                            else if (turTuru.Item2 == typeof(bool))
                            {
                                // The same normalization as in display mode applies: anything
                                // other than "0" or "1" shows the checkbox as 1. The model keeps
                                // its old text until the checkbox changes. For example, a row
                                // switched from Yazi with "abc" shows 1 but still holds "abc".
                                if (val == null || (val.ToString() != "0" && val.ToString() != "1"))
                                {
                                    val = "1";
                                }

#line default
#line hidden
#nullable disable
                    __builder3.OpenComponent<Client.Components.InputGroups.QUAVINEXCheckboxInput>(151);
                    __builder3.AddComponentParameter(152, "CheckboxValueInt", (object)(
#nullable restore
#line 166 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                         Convert.ToInt32(val)

#line default
#line hidden
#nullable disable
                    ));
                    // Every change is written back as "0" or "1" through newValue.ToString(). A
                    // null result is turned into 0 first, so the property never receives an empty
                    // string from this editor.
                    __builder3.AddComponentParameter(153, "CheckboxValueIntChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Nullable<System.Int32>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Int32>>(this, EventCallback.Factory.Create<int?>(this, (int? newValue) =>
                                            {
                                                int defaultValue = 0;
                                                if (newValue == null) newValue = defaultValue;
                                                model.GetType().GetProperty(fieldName).SetValue(model, newValue.ToString());
                                            }
                                    ))));
                    __builder3.CloseComponent();
#nullable restore
#line 178 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                            }
                            else if (turTuru.Item2 == typeof(DateOnly))
                            {
                                // TryParse reads the stored string. If it fails, date stays
                                // DateTime.MinValue and is replaced by today, so a new date row
                                // with "" opens on today's date. The model keeps "" until a date
                                // is picked.
                                DateTime.TryParse(val.ToString(), out DateTime date);
                                if (date == DateTime.MinValue)
                                {
                                    date = DateTime.Today;
                                }


#line default
#line hidden
#nullable disable
                    // The date editor is created with DateTime? as its type argument, and the
                    // parsed date is passed in as a nullable value.
                    __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent.TypeInference.CreateDxDateEdit_5<DateTime?>(__builder3, 154, 155, 
#nullable restore
#line 187 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                           (DateTime?)date

#line default
#line hidden
#nullable disable
                    , 156, 
#nullable restore
#line 187 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                    EventCallback.Factory.Create<DateTime?>(this, (DateTime? newDate) =>
                                {
                                    // Clearing the editor does not store an empty value. A cleared
                                    // date is replaced by Extensions.GetDate applied to the
                                    // current time before anything is written.
                                    if (newDate == null)
                                    {
                                        newDate = Extensions.GetDate(DateTime.Now);
                                    }
                                    date = (DateTime)newDate;
                                    // The date is written as a four-digit year, two-digit month
                                    // and two-digit day joined by hyphens, a form the TryParse
                                    // above reads back when the cell renders again.
                                    model.GetType().GetProperty(fieldName).SetValue(model, ((DateTime)newDate).ToString("yyyy-MM-dd"));
                                }
                        )

#line default
#line hidden
#nullable disable
                    , 157, 
#nullable restore
#line 187 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                                                                    DatePickerDisplayMode.DropDown

#line default
#line hidden
#nullable disable
                    , 158, (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<DevExpress.Blazor.DxDateTimeMaskProperties>(159);
                        __builder4.AddComponentParameter(160, "CaretMode", (object)
#nullable restore
#line 195 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                            MaskCaretMode.Advancing

#line default
#line hidden
#nullable disable
                        );
                        // The input mask follows Turkish culture rules. This affects only how the
                        // date is typed and shown; the string stored on the model keeps the fixed
                        // hyphenated format.
                        __builder4.AddComponentParameter(161, "Culture", (object)
#nullable restore
#line 195 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                           new System.Globalization.CultureInfo("tr-TR")

#line default
#line hidden
#nullable disable
                        );
                        __builder4.CloseComponent();
                    }
                    ));
#nullable restore
#line 196 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                        }
                    }
                }
                ));
                // Keeps the grid instance once it renders. The command links, the alignment helper
                // in both templates and DeleteItem all call through this reference.
                __builder2.AddComponentReferenceCapture(162, (__value) => {
#nullable restore
#line 27 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
                                      grid = (Client.Components.General.GridView)__value;

#line default
#line hidden
#nullable disable
                }
                );
                __builder2.CloseComponent();
            }
            ));
            // Keeps the popup instance so that Init can show it after a successful load.
            __builder.AddComponentReferenceCapture(163, (__value) => {
#nullable restore
#line 24 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
               popup = (Client.Components.General.Popup)__value;

#line default
#line hidden
#nullable disable
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(164, "\r\n\r\n");
            // The message box sits outside the popup. DeleteItem awaits its question before
            // sending a delete.
            __builder.OpenComponent<Client.Components.General.MessageBox>(165);
            __builder.AddComponentReferenceCapture(166, (__value) => {
#nullable restore
#line 205 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
 MessageBox = (Client.Components.General.MessageBox)__value;

#line default
#line hidden
#nullable disable
            }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(167, "\r\n");
            // The toast provider also sits outside the popup and reports every failed load, save
            // and delete.
            __builder.OpenComponent<Client.Components.General.ToastProvider>(168);
            __builder.AddComponentReferenceCapture(169, (__value) => {
#nullable restore
#line 206 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
 Toast = (Client.Components.General.ToastProvider)__value;

#line default
#line hidden
#nullable disable
            }
            );
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
#nullable restore
#line 208 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
       
    /// <summary>
    /// These four references are set by reference capture during rendering and are null until the
    /// first render. Every call on them in this class goes through the null-conditional operator.
    /// </summary>
    private MessageBox MessageBox;
    private ToastProvider? Toast;
    private GridView? grid;
    private Popup popup;

    /// <summary>
    /// Localizer supplies column captions, the combobox placeholder and the error and question
    /// texts. Api carries every server call made in this class.
    /// </summary>
    [Inject] IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] MessageBoxManager messageBoxManager { get; set; }
    [Inject] AuthenticationStateProvider authProvider { get; set; }
    [Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
    [Inject] DateTimeService DateTimeService { get; set; }
    [Inject] IJSRuntime JsRuntime { get; set; }
    [Inject] AuthStateMonitorService AuthMonitor { get; set; }

    [Inject] ParametreService parametreler { get; set; }
    [Inject] NavigationManager Navigation { get; set; }
    [Inject] ShortcutManager ShortcutManager { get; set; }
    [Inject] ApiService Api { get; set; }
    [Inject] LoadingManager LoadingManager { get; set; }
    [Inject] Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
    /// <summary>
    /// Holds the rows shown in the grid. It starts as an empty list so the grid has data before
    /// Init runs.
    /// </summary>
    List<ProsesFormTanimlariAlanModel> DataSource { get; set; } = new List<ProsesFormTanimlariAlanModel>();
    /// <summary>
    /// Maps each SistemGelistirmeVeriTipi value to a display label and a Type. The Type is only
    /// compared with typeof in the templates and is never used to convert a value. An entry whose
    /// Type is not string, int, double, bool or DateOnly would get neither a display nor an editor
    /// for the value columns.
    /// </summary>
    protected Dictionary<int, Tuple<string, Type>> TurCesitleri = new Dictionary<int, Tuple<string, Type>>
    {
        {
            (int)SistemGelistirmeVeriTipi.Yazi,
            new Tuple<string, Type>("Yazı", typeof(string))
        },
        {
            (int)SistemGelistirmeVeriTipi.TamSayi,
            new Tuple<string, Type>("Tam Sayı", typeof(int))
        },
        {
            (int)SistemGelistirmeVeriTipi.VirgulluSayi,
            new Tuple<string, Type>("Virgüllü Sayı", typeof(double))
        },
        {
            (int)SistemGelistirmeVeriTipi.EvetHayir,
            new Tuple<string, Type>("Evet/Hayır", typeof(bool))
        },
        {
            (int)SistemGelistirmeVeriTipi.Tarih,
            new Tuple<string, Type>("Tarih", typeof(DateOnly))
        },
        {
            (int)SistemGelistirmeVeriTipi.Baslik,
            new Tuple<string, Type>("Başlık", typeof(string))
        }
    };

    /// <summary>
    /// Parent record id set by Init and copied into each new row by Grid_CustimizeEditModel. It
    /// stays 0 if a row is created before Init has run.
    /// </summary>
    private int master;

    /// <summary>
    /// Loads the rows of one parent record and opens the popup. master is set before the request,
    /// so it changes even when the load fails.
    /// </summary>
    public void Init(int id)
    {
        master = id;
        // Api.Send is called without await and its result is read at once. The parent id goes as
        // an ("id", value) pair to the list endpoint.
        var obj = Api.Send<List<ProsesFormTanimlariAlanModel>>(EndPoints.UretimProsesFormTanimlariAlanGetList, ("id", id.ToString()));
        if (obj.Status == HttpStatusCode.OK)
        {
            // Success needs both an HTTP OK status and a DURUM equal to the message for
            // NUMARATOR.Basarili. The save and delete handlers use the same two-step check.
            if (obj.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.Basarili))
            {
                // A missing ICERIK becomes an empty list, so the grid shows no rows rather than
                // receiving null data.
                DataSource = obj.Response.ICERIK ?? new List<ProsesFormTanimlariAlanModel>();
                // The popup opens only on this path. The return skips the error toast below.
                popup?.Show();
                return;
            }

        }

        // Any failure, whether a non-OK status or an unsuccessful DURUM, ends here. The popup is
        // not opened and DataSource keeps the rows of the previous call.
        Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrardeneiyiniz"]);
    }
    #line default
    #line hidden
    #nullable disable
    #nullable restore
#line 271 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
         
    /// <summary>
    /// Sends a new row to the insert endpoint or an edited row to the update endpoint. The body
    /// awaits nothing, so it runs straight through before the returned task completes.
    /// </summary>
    private async System.Threading.Tasks.Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        ProsesFormTanimlariAlanModel model = (ProsesFormTanimlariAlanModel)e.EditModel;

        if (e.IsNew)
        {
            // The insert call returns the new row's id as an int in ICERIK.
            var resultModel = Api.Send<int>(EndPoints.UretimProsesFormTanimlariAlanInsert, model);
            if (resultModel.Status == HttpStatusCode.OK)
            {
                if (resultModel.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.Basarili))
                {
                    // The id is set before the row is added, so a later DeleteItem on this row
                    // sends the server's key rather than a default 0.
                    model.id = resultModel.Response.ICERIK;
                    // The edit model object itself becomes the new entry of DataSource.
                    DataSource.Add(model);
                    return;
                }
            }

            // Setting Cancel keeps the row in edit mode with the user's input intact. The server's
            // MESAJ is shown when present, otherwise a localized fallback.
            e.Cancel = true;
            Toast?.ShowError(resultModel.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadilutfentekrardeneyiniz"]);
        }
        else
        {
            var resultModel = Api.Send<bool>(EndPoints.UretimProsesFormTanimlariAlanUpdate, model);
            if (resultModel.Status == HttpStatusCode.OK)
            {
                if (resultModel.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.Basarili))
                {
                    // The edited model replaces the entry that holds the row's original data item.
                    // For example, editing the third entry gives IndexOf a result of 2, and
                    // DataSource[2] becomes the edit model.
                    DataSource[DataSource.IndexOf(e.DataItem as ProsesFormTanimlariAlanModel)] = model;
                    return;
                }
            }

            // A failed update is handled like a failed insert: the row stays in edit mode and the
            // server message or a localized fallback is shown.
            e.Cancel = true;
            Toast?.ShowError(resultModel.Response?.MESAJ ?? Localizer["guncellemeisleminizyapilamadilutfentekrardeneyiniz"]);
        }
    }
    #line default
    #line hidden
    #nullable disable
    #nullable restore
#line 308 "H:\pririro\Client\Client\Pages\Uretim\Form\ProsesFormTanimlari_Alan.razor"
         
    /// <summary>
    /// Asks for confirmation, maps the visible row index to its data item, and removes that item
    /// from DataSource once the server confirms the delete.
    /// </summary>
    protected virtual async Task DeleteItem(int index)
    {
        // Waits for the user's answer before anything is sent. The question text comes from the
        // localizer and the title is fixed.
        DialogResult answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

        // Only an explicit No stops here; any other DialogResult goes on to the delete.
        if (answer == DialogResult.No)
            return;

        // The visible index is turned back into a data item through the grid. If the grid is
        // missing or the item is not a ProsesFormTanimlariAlanModel, nothing is sent and no
        // message is shown.
        var dataItem = grid?.GetDataItem(index) as ProsesFormTanimlariAlanModel;
        if (dataItem != null)
        {
            // The row is deleted by its id, sent as an ("id", value) pair in the same way Init
            // sends the parent id.
            var resultModel = Api.Send<bool>(EndPoints.UretimProsesFormTanimlariAlanDelete, ("id", dataItem.id.ToString()));
            if (resultModel.Status == HttpStatusCode.OK)
            {
                if (resultModel.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.Basarili))
                {
                    // Deletion also needs ICERIK to be true. For example, an OK status with a
                    // successful DURUM but ICERIK false falls through to the error toast and the
                    // row stays.
                    if (resultModel.Response?.ICERIK == true)
                    {
                        // Remove finds the entry by equality with the object the grid returned,
                        // which is the same entry the grid took from DataSource.
                        DataSource.Remove(dataItem);
                        return;
                    }
                }
            }

            Toast?.ShowError(resultModel.Response?.MESAJ ?? Localizer["statisilinirkenbirhataolustu"]);
        }
    }

    // Event to customize new item default values.
    protected virtual void Grid_CustimizeEditModel(GridCustomizeEditModelEventArgs e)
    {
        // Only new rows get defaults; rows already in edit keep their values.
        if (e.IsNew)
        {
            var newModel = (ProsesFormTanimlariAlanModel)e.EditModel;
            // Key 1 is also the fallback both templates use for a null tur, so a new row and a row
            // with no type are drawn the same way.
            newModel.tur = 1;
            // The text fields start as empty strings, so each editor opens blank and the templates
            // have a non-null value to call ToString on.
            newModel.aciklama = "";
            newModel.ek_aciklama = "";
            newModel.varsaylan = "";
            newModel.baslangic_deger = "";
            newModel.bitis_deger = "";
            // The new row is tied to the parent record loaded by Init through the master field.
            newModel.master = master;
        }
    }
    #line default
    #line hidden
    #nullable disable
    }
}
namespace __Blazor.Client.Pages.Uretim.Form.ProsesFormTanimlari_AlanComponent
{
    #line hidden
    /// <summary>
    /// Helpers that open a component with an explicit type argument and set its parameters by name.
    /// Each takes a sequence number for the component and one number-and-value pair per parameter.
    /// Values arrive as object, so a type mismatch appears when the component receives its
    /// parameters, not when this code compiles.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Sets type group, row size, multiline flag, text, change callback and value expression on
        /// a QUAVINEXInput; the aciklama editor uses it.
        /// </summary>
        public static void CreateQUAVINEXInput_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Object __arg3, int __seq4, global::System.Object __arg4, int __seq5, global::System.Object __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "TipGrubu", __arg0);
        __builder.AddComponentParameter(__seq1, "RowSize", __arg1);
        __builder.AddComponentParameter(__seq2, "Multiline", __arg2);
        __builder.AddComponentParameter(__seq3, "TextValue", __arg3);
        __builder.AddComponentParameter(__seq4, "TextValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "TextValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Sets the same six parameters as CreateQUAVINEXInput_0; the ek_aciklama editor uses it.
        /// </summary>
        public static void CreateQUAVINEXInput_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Object __arg3, int __seq4, global::System.Object __arg4, int __seq5, global::System.Object __arg5)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "TipGrubu", __arg0);
        __builder.AddComponentParameter(__seq1, "RowSize", __arg1);
        __builder.AddComponentParameter(__seq2, "Multiline", __arg2);
        __builder.AddComponentParameter(__seq3, "TextValue", __arg3);
        __builder.AddComponentParameter(__seq4, "TextValueChanged", __arg4);
        __builder.AddComponentParameter(__seq5, "TextValueExpression", __arg5);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Sets only the multiline flag, text and change callback, leaving TipGrubu to the
        /// component's own default; the text value editor uses it.
        /// </summary>
        public static void CreateQUAVINEXInput_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.Object __arg2)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Multiline", __arg0);
        __builder.AddComponentParameter(__seq1, "TextValue", __arg1);
        __builder.AddComponentParameter(__seq2, "TextValueChanged", __arg2);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Sets type group, multiline flag, text and change callback; the whole-number value editor
        /// passes IntegerOnly.
        /// </summary>
        public static void CreateQUAVINEXInput_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Object __arg3)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "TipGrubu", __arg0);
        __builder.AddComponentParameter(__seq1, "Multiline", __arg1);
        __builder.AddComponentParameter(__seq2, "TextValue", __arg2);
        __builder.AddComponentParameter(__seq3, "TextValueChanged", __arg3);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Sets the same four parameters as CreateQUAVINEXInput_3; the decimal value editor passes
        /// DecimalOnly.
        /// </summary>
        public static void CreateQUAVINEXInput_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Object __arg3)
        {
        __builder.OpenComponent<global::Client.Components.InputGroups.QUAVINEXInput<T>>(seq);
        __builder.AddComponentParameter(__seq0, "TipGrubu", __arg0);
        __builder.AddComponentParameter(__seq1, "Multiline", __arg1);
        __builder.AddComponentParameter(__seq2, "TextValue", __arg2);
        __builder.AddComponentParameter(__seq3, "TextValueChanged", __arg3);
        __builder.CloseComponent();
        }
        /// <summary>
        /// Opens a DxDateEdit and sets its date, date-changed callback, picker display mode and
        /// child content, which carries the mask settings.
        /// </summary>
        public static void CreateDxDateEdit_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.Object __arg0, int __seq1, global::System.Object __arg1, int __seq2, global::System.Object __arg2, int __seq3, global::System.Object __arg3)
        {
        __builder.OpenComponent<global::DevExpress.Blazor.DxDateEdit<T>>(seq);
        __builder.AddComponentParameter(__seq0, "Date", __arg0);
        __builder.AddComponentParameter(__seq1, "DateChanged", __arg1);
        __builder.AddComponentParameter(__seq2, "PickerDisplayMode", __arg2);
        __builder.AddComponentParameter(__seq3, "ChildContent", __arg3);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
