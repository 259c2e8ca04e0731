/*
 * Builds hand-written render fragments for a grid of production-order route rows and the footer
 * toolbar of the page that owns them. The operator, status-combo, action-combo and status-select
 * cells embed editor components bound to the row model. When a value changes, they write it into
 * the row and hand it to page methods such as OperatorSelected, OprsDurumChanged and OprsChanged.
 * The duration cells turn stored tick counts, or the time elapsed since a date, into text through
 * GetTimeFormat. The footer renders a context menu and captures its reference into a field, so
 * that a later toolbar button can open it.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Comps;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Linq.Expressions;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// Receives the row model itself as context, not a cell display context, and renders
        /// nothing for any other type. The returned fragment is the local function below, which
        /// closes over context, so each render reads the row's current values.
        /// </summary>
        RenderFragment? OperatorItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is UretimEmriRotaListResultModel dataItem)
                {
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    // Renders a multi-select page select box for the row's operators, with the
                    // grid-specific styling flags set below.
                    builder.OpenComponent<QuavinexPageSelectBox<OperatorModel, MultipleMamulSelectBoxPage<OperatorModel>>>(5);
                    builder.AddAttribute(6, "InGrid", true);
                    builder.AddAttribute(7, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    // Builds the preselected values from the row's operator list, turning a null
                    // operator_id into 0. For example, operators with ids 5 and null give the list
                    // [5, 0].
                    builder.AddAttribute(8, "MultipleValues", (from p1 in dataItem.operatorler
                                          select p1.operator_id ?? 0).ToList());
                    // The parameter is a plain Action, not an EventCallback, so the framework does
                    // not re-render after it runs. StateHasChanged is therefore called explicitly,
                    // only after OperatorSelected has finished with the new selection.
                    builder.AddAttribute(9, "MultipleSelected",
                        new Action<List<OperatorModel>>(async (List<OperatorModel> args) =>
                        {
                            await OperatorSelected(dataItem, args);
                            StateHasChanged();
                        }
                       ));

                    builder.AddAttribute(10, "IsMultipleSelect", true);
                    builder.AddAttribute(11, "CurrentPage", this);
                    builder.AddAttribute(12, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    // The list source is built per row from the row's istasyon_id.
                    // GetOperatorListFromIstasyon is evaluated again on every render of this cell.
                    builder.AddAttribute(13, "PageParameters", new (string, object)[]{
                 ("CustomListAction", GetOperatorListFromIstasyon(dataItem.istasyon_id))
             });
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;
        }
        /// <summary>
        /// Shows aktif_sure as a duration. The context is a grid cell display context, and the row
        /// is unwrapped from DataItem. The stored value is read as TimeSpan ticks, and null becomes
        /// 0 ticks, so a missing value shows as a zero duration. For example, 36,000,000,000 ticks
        /// give one hour.
        /// </summary>
        RenderFragment? GecenSureItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is GridDataColumnCellDisplayTemplateContext dataItem)
                {
                    DateTime tarih = DateTime.Now;
                    UretimEmriRotaListResultModel model = dataItem.DataItem as UretimEmriRotaListResultModel;
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    // new TimeSpan(long) reads the value as 100-nanosecond ticks, not as seconds
                    // or milliseconds.
                    builder.AddContent(5, GetTimeFormat(new TimeSpan(model.aktif_sure.GetValueOrDefault())));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;

        }
        /// <summary>
        /// Same layout and tick conversion as GecenSureItemTemplate, but it reads pasif_sure, and
        /// null again shows as zero.
        /// </summary>
        RenderFragment? DurmaSuresiItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is GridDataColumnCellDisplayTemplateContext dataItem)
                {
                    DateTime tarih = DateTime.Now;
                    UretimEmriRotaListResultModel model = dataItem.DataItem as UretimEmriRotaListResultModel;
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    builder.AddContent(5, GetTimeFormat(new TimeSpan(model.pasif_sure.GetValueOrDefault())));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;

        }
        /// <summary>
        /// Same layout and tick conversion as the other duration cells, but it reads
        /// sure_kasilastirma, and null shows as zero.
        /// </summary>
        RenderFragment? KasilastirmaSuresiItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is GridDataColumnCellDisplayTemplateContext dataItem)
                {
                    DateTime tarih = DateTime.Now;
                    UretimEmriRotaListResultModel model = dataItem.DataItem as UretimEmriRotaListResultModel;
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    builder.AddContent(5, GetTimeFormat(new TimeSpan(model.sure_kasilastirma.GetValueOrDefault())));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;


        }
        /// <summary>
        /// Unlike the stored-duration cells, this one computes a live value: the time from
        /// son_detay_tarihi to the moment of rendering. The value only advances when the grid
        /// re-renders.
        /// </summary>
        RenderFragment? DetaySuresiItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is GridDataColumnCellDisplayTemplateContext dataItem)
                {
                    DateTime tarih = DateTime.Now;
                    UretimEmriRotaListResultModel model = dataItem.DataItem as UretimEmriRotaListResultModel;
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    // When durum is 1, 2 or 8, the cell shows zero. Any other durum, including
                    // null, shows now minus son_detay_tarihi. A null date falls back to tarih
                    // itself and so also gives zero. For example, durum 3 with son_detay_tarihi at
                    // 10:00, rendered at 10:25, shows 25 minutes. Using the single tarih snapshot
                    // for both the default and the subtraction keeps that null case at exactly
                    // zero.
                    builder.AddContent(5, GetTimeFormat((model.durum != 2 
                        && model.durum != 1 
                        && model.durum != 8) 
                        ? (tarih - model.son_detay_tarihi.GetValueOrDefault(tarih)) 
                        : new TimeSpan(0)));
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;
        }

        /// <summary>
        /// Renders the row's status as a combo box. The row's nullable durum is passed as
        /// NullableValue, and the callbacks below write changes back.
        /// </summary>
        RenderFragment? DurumItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is UretimEmriRotaListResultModel dataItem)
                {
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    // A null durum falls back to the combo's DefaultValue. Only the expressions
                    // below use this local; NullableValue still receives the raw, possibly null,
                    // durum.
                    int istasyonValue = dataItem.durum ?? QuavinexIstasyonDurumComboBox<int>.DefaultValue;
                    builder.OpenComponent<QuavinexIstasyonDurumComboBox<int>>(5);
                    builder.AddAttribute(6, "ShowValidationIcon", false);
                    // Both expressions point at the captured local, not at a row property. They
                    // give the component an expression to identify the value by, rather than a
                    // two-way binding to the row.
                    builder.AddAttribute(7, "TextExpression", (Expression<Func<string>>)(() => istasyonValue.ToString()));
                    builder.AddAttribute(8, "ValueExpression", (Expression<Func<int>>)(() => istasyonValue));
                    builder.AddAttribute(9, "NullableValue", dataItem.durum);
                    // Writes the chosen nullable value straight into the row model without any
                    // further call.
                    builder.AddAttribute(10, "NullableValueChanged", EventCallback.Factory.Create<int?>(this, (Action<int?>)delegate (int? val)
                    {
                        dataItem.durum = val;
                    }));
                    builder.AddAttribute(11, "CssClass", "d-flex p-0 w-100");
                    // A non-nullable value change is handed to OprsDurumChanged together with the
                    // row. EventCallback.Factory with this as the receiver makes the page
                    // re-render after the awaited call completes.
                    builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<int>(this, (Func<int, Task>)(async delegate (int val)
                    {
                        await OprsDurumChanged(val, dataItem);
                    })));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;

        }
        /// <summary>
        /// Renders the row's action (islem) as a combo box, following the same pattern as
        /// DurumItemTemplate. The difference is that a value change here also saves the grid and
        /// runs OprsChanged.
        /// </summary>
        RenderFragment? IslemItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is UretimEmriRotaListResultModel dataItem)
                {
                    // A null islem falls back to the combo's DefaultValue, and only the expression
                    // parameters use this local copy.
                    short islemValue = (dataItem.islem ?? QuavinexIstasyonIslemComboBox<short>.DefaultValue);
                    DateTime tarih = DateTime.Now;
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    builder.OpenComponent<QuavinexIstasyonIslemComboBox<short>>(5);
                    builder.AddAttribute(6, "ShowValidationIcon", false);
                    builder.AddAttribute(7, "TextExpression", (Expression<Func<string>>)(() => islemValue.ToString()));
                    builder.AddAttribute(8, "ValueExpression", (Expression<Func<short>>)(() => islemValue));
                    builder.AddAttribute(9, "NullableValue", dataItem.islem);
                    builder.AddAttribute(10, "NullableValueChanged", EventCallback.Factory.Create<short?>(this, (Action<short?>)delegate (short? val)
                    {
                        dataItem.islem = val;
                    }));
                    builder.AddAttribute(11, "CssClass", "d-flex p-0 w-100");
                    builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<short>(this, (Func<short, Task>)(async delegate (short val)
                    {
                        // A value of 0, or a value equal to the row's current islem, is ignored,
                        // so reselecting the same action triggers no save and no OprsChanged call.
                        if (val != 0 && val != dataItem.islem)
                        {
                            // Pending edits in grid2 are saved before the row is changed and
                            // passed on. A null grid2 skips the save, and the change still goes
                            // through.
                            if (grid2 != null) await grid2.SaveChangesAsync();
                            dataItem.islem = val;
                            await OprsChanged(dataItem);

                        }
                    })));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;

        }
        /// <summary>
        /// Renders the row's statu as a single-value page select box. Its options come from
        /// GetStatuList(2), which is evaluated on every render.
        /// </summary>
        RenderFragment? StatuItemTemplate(object context)
        {
            void renderMethod(RenderTreeBuilder builder)
            {
                if (context is UretimEmriRotaListResultModel dataItem)
                {
                    builder.OpenElement(1, "span");
                    builder.AddAttribute(2, "class", "d-block fs-6 h-100 ps-1 w-100");
                    builder.OpenElement(3, "span");
                    builder.AddAttribute(4, "class", "align-items-center d-flex h-100 w-100");
                    builder.OpenComponent<QuavinexPageSelectBox<UretimEmriStatuModel, MamulSelectBoxPage<UretimEmriStatuModel>>>(5);
                    builder.AddAttribute(6, "InGrid", true);
                    builder.AddAttribute(7, "ReadOnly", false);
                    builder.AddAttribute(8, "CssClass", "d-flex p-0 fs-6 btn-group-focus-visible bg-none-input-grid");
                    builder.AddAttribute(9, "Value", (dataItem.statu));
                    builder.AddAttribute(10, "CurrentPage", this);
                    builder.AddAttribute(11, "PageFunctions", PageSelectBox_PopupSelectFunctions);
                    builder.AddAttribute(12, "PageParameters", new (string, object)[]{
                 ("CustomListAction", GetStatuList(2))
             });
                    builder.AddAttribute(13, "Selected", EventCallback.Factory.Create<UretimEmriStatuModel>(this, (Func<UretimEmriStatuModel, Task>)(async delegate (UretimEmriStatuModel e)
                    {
                        // Only a different id is written and passed to OprsChanged, so choosing
                        // the current status again does nothing.
                        if (dataItem.statu != e.id)
                        {
                            dataItem.statu = e.id;
                            await OprsChanged(dataItem);
                        }
                    })));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            return renderMethod;
        }

        /// <summary>
        /// Builds the page footer. It contains a context menu of four actions, followed by a row of
        /// icon buttons for add, actions, change, refresh and delete. The sequence numbers only
        /// need to be unique and stable within this fragment; their exact values carry no meaning.
        /// </summary>
        RenderFragment? FooterToolbar(TabPageLayoutFooterCreatingContext context)
        {
            void renderMethod(RenderTreeBuilder __builder)
            {
                __builder.OpenComponent<DxContextMenu>(217);
                __builder.AddComponentParameter(218, "CssClass", "fs-4 mb-6");
                // The menu is positioned relative to the element matched by this CSS selector
                // inside the Overview section.
                __builder.AddComponentParameter(219, "PositionTarget", "#section-Overview .target-container");
                __builder.AddAttribute(220, "Items", (RenderFragment)delegate (RenderTreeBuilder __builder2)
                {
                    __builder2.OpenComponent<DxContextMenuItem>(221);
                    __builder2.AddComponentParameter(222, "Text", (string)Localizer["ihtiyaclistesi"]);
                    __builder2.AddComponentParameter(223, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // Each menu item shows a localized label and calls a page method with no
                    // arguments; the click event args are discarded.
                    __builder2.AddComponentParameter(224, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>((object)this, new System.Func<Task>(ClickIhtiyacListButton)));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(225, "\r\n                    ");
                    __builder2.OpenComponent<DxContextMenuItem>(226);
                    __builder2.AddComponentParameter(227, "Text", (string)Localizer["disveri"]);
                    __builder2.AddComponentParameter(228, "IconCssClass", "menu-icon-sort-by menu-icon");
                    // The external-data item opens excelPopup. The null-conditional call means
                    // Show is not called while that reference is unset.
                    __builder2.AddComponentParameter(229, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>((object)this, new System.Func<Task>(() => excelPopup?.Show())));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(230, "\r\n                    ");
                    __builder2.OpenComponent<DxContextMenuItem>(231);
                    __builder2.AddComponentParameter(232, "Text", (string)Localizer["operasyonyoğunluk"]);
                    __builder2.AddComponentParameter(233, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder2.AddComponentParameter(234, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>((object)this, new System.Func<Task>(ClickOperasyonButton)));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(235, "\r\n                    ");
                    __builder2.OpenComponent<DxContextMenuItem>(236);
                    __builder2.AddComponentParameter(237, "Text", (string)Localizer["siparistenuretimolustur"]);
                    __builder2.AddComponentParameter(238, "IconCssClass", "menu-icon-sort-by menu-icon");
                    __builder2.AddComponentParameter(239, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>((object)this, new System.Func<Task>(ClickedSiparistenUretimOlustur)));
                    __builder2.CloseComponent();
                });
                // Stores the rendered menu in FooterAddContextMenu_FaturaOlustur. The actions
                // button further down reads that field, so the menu must have been rendered before
                // that button is clicked.
                __builder.AddComponentReferenceCapture(240, (object __value) =>
                {
                    FooterAddContextMenu_FaturaOlustur = (DxContextMenu)__value;
                });
                __builder.CloseComponent();
                // The toolbar row: the add button sits in its own fixed-width wrapper div, and the
                // other buttons follow directly.
                __builder.OpenElement(242, "div");
                __builder.AddAttribute(243, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenElement(244, "div");
                __builder.AddAttribute(245, "class", "d-flex flex-nowrap flex-row input-group me-2 pe-2 w-35px hover-elevate-up");
                __builder.OpenComponent<QuavinexTooltipButton>(246);
                __builder.AddComponentParameter(247, "TooltipText", (string)Localizer["ekle"]);
                __builder.AddComponentParameter(248, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control p-2");
                __builder.AddComponentParameter(249, "IconCssClass", "fas fa-plus fs-4");
                __builder.AddComponentParameter(250, "Click", EventCallback.Factory.Create<MouseEventArgs>((object)this, new System.Func<Task>(ClickNewButton)));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(251, "\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(252);
                __builder.AddComponentParameter(253, "TooltipText", (string)Localizer["islemler"]);
                __builder.AddComponentParameter(254, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(255, "IconCssClass", "fas fa-sliders fs-4");
                // Passes the click's MouseEventArgs to the captured menu's ShowAsync. This relies
                // on the reference capture above having already run.
                __builder.AddComponentParameter(256, "Click", EventCallback.Factory.Create<MouseEventArgs>((object)this, async (MouseEventArgs e) =>
                {
                    await FooterAddContextMenu_FaturaOlustur.ShowAsync(e);
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(257, "\r\n\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(258);
                __builder.AddComponentParameter(259, "TooltipText", (string)Localizer["degistir"]);
                __builder.AddComponentParameter(260, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(261, "IconCssClass", "fas fa-edit fs-4");
                __builder.AddComponentParameter(262, "Click", EventCallback.Factory.Create<MouseEventArgs>((object)this, new System.Func<Task>(ClickUpdateButton)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(263, "\r\n\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(264);
                __builder.AddComponentParameter(265, "TooltipText", (string)Localizer["yenile"]);
                __builder.AddComponentParameter(266, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(267, "IconCssClass", "fas fa-repeat fs-4");
                __builder.AddComponentParameter(268, "Click", EventCallback.Factory.Create<MouseEventArgs>((object)this, new System.Func<Task>(RefreshList)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(269, "\r\n\r\n                ");
                __builder.OpenComponent<QuavinexTooltipButton>(270);
                __builder.AddComponentParameter(271, "TooltipText", (string)Localizer["sil"]);
                __builder.AddComponentParameter(272, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(273, "IconCssClass", "fas fa-trash-alt fs-4");
                // Delete, like refresh, change and add, calls a parameterless page method, so no
                // event data reaches it.
                __builder.AddComponentParameter(274, "Click", EventCallback.Factory.Create<MouseEventArgs>((object)this, new System.Func<Task>(DeleteSelectedItems)));
                __builder.CloseComponent();
                __builder.CloseElement();
            }

            return renderMethod;
        }

        /// <summary>
        /// True when the given order has the same id as the first selected item of grid. If grid is
        /// null, nothing is selected, or that item is not a UretimEmriListModel, the right-hand
        /// side is null and l.id is compared against null.
        /// </summary>
        private bool IsSelectedOrder(UretimEmriListModel l)
        {
            return l.id == (grid?.SelectedDataItems.FirstOrDefault() as UretimEmriListModel)?.id;
        }
    }
}
