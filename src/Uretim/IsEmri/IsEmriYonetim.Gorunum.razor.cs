/*
 * Builds the production work-order page's markup by hand in C#. A filterable main grid of
 * UretimEmriListModel sits inside GridViewTemplate, with a detail grid of
 * UretimEmriRotaListResultModel rows below it under a loading panel. Below those come a message
 * box, toasts, a recipe popup, an Excel import, two action dropdowns and a report selector. Each
 * of these components is captured into a field, such as grid, grid2, MessageBox, Toast or
 * recetePopup, so the page's handlers can drive them. Applying filters calls RefreshList, and the
 * dropdowns' open state is bound both ways to UretimDropDownOpen and YalinUretimDropDownOpen.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models.Objects;
using Client.Pages.Uretim.Recete;
using Client.Comps;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Blazor.Reporting;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriYonetim : ComponentBase, ITabLayoutPage, IDisposable
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Emits one list-box row: a div with a click callback, an optional icon and the
            // localized caption for textKey. Both dropdown bodies below reuse it.
            void AddDropDownItem(RenderTreeBuilder list, Func<Task> onClick, string icon, string textKey)
            {
                list.OpenElement(0, "div");
                list.AddAttribute(1, "class", "dxbl-listbox-item");
                list.AddAttribute(2, "tabindex", "-1");
                // Passing this as the receiver makes Blazor re-render the page after the async
                // handler finishes, so state changed by the handler shows up without a manual
                // refresh.
                list.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                list.OpenElement(4, "div");
                list.AddAttribute(5, "class", "align-items-center d-flex");
                // The second dropdown passes null here, so its items show text only.
                if (icon != null)
                {
                    // The icon string is placed straight into the class attribute of raw markup,
                    // so callers pass Font Awesome class names such as "fa-play text-primary".
                    list.AddMarkupContent(6, $"<i class=\"mx-1 fas {icon} fs-1\"></i>");
                }
                list.OpenElement(7, "span");
                list.AddContent(8, Localizer[textKey].Value);
                list.CloseElement();
                list.CloseElement();
                list.CloseElement();
            }

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            builder.OpenComponent<GridViewTemplate>(2);
            // The grid field is only set by the reference capture in GridBody once the grid has
            // rendered. On the first render this passes null, and later renders pass the real
            // GridRef.
            builder.AddComponentParameter(3, "grid", grid?.GridRef);
            builder.AddComponentParameter(4, "pageId", Id);
            builder.AddComponentParameter(5, "gridId", "UretimEmriListModel");
            // Applying any of the filters below reloads the list through RefreshList.
            builder.AddComponentParameter(6, "FilterApply", EventCallback.Factory.Create(this, new Func<Task>(RefreshList)));
            builder.AddComponentParameter(7, "FullHeight", false);
            // A fixed 50vh height, with full height turned off, leaves room for the detail grid
            // below.
            builder.AddComponentParameter(8, "Height", "50vh");
            builder.AddAttribute(9, "Filters", (RenderFragment)(filters =>
            {
                filters.OpenComponent<DateFilterComponent>(10);
                filters.AddComponentParameter(11, "Caption", Localizer["tarih"].Value);
                filters.AddComponentParameter(12, "Name", "tarih");
                // The default range runs from the first day of the current month to today at
                // midnight. For example, if the page renders on the 18th of a month at 14:30, the
                // range is the 1st at 00:00 to the 18th at 00:00. The value is recomputed on every
                // render, and the key 7 and the label "Bu Ay" are passed through as they are.
                filters.AddComponentParameter(13, "DefaultDate", new KeyValuePair<int, Tuple<string, DateTime, DateTime>>(7, Tuple.Create("Bu Ay", new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1), DateTime.Now.Date)));
                filters.CloseComponent();

                // The status filter lists filter_durum, showing Text and filtering on the integer
                // ValueInt.
                filters.OpenComponent<CustomFilterComponent<UretimOpersayonButonlariModel>>(14);
                filters.AddComponentParameter(15, "Items", filter_durum);
                filters.AddComponentParameter(16, "Caption", Localizer["durum"].Value);
                filters.AddComponentParameter(17, "Name", "durum");
                filters.AddComponentParameter(18, "TextFieldName", "Text");
                filters.AddComponentParameter(19, "ValueFieldName", "ValueInt");
                filters.CloseComponent();

                filters.OpenComponent<CustomFilterComponent<SubeModel>>(20);
                filters.AddComponentParameter(21, "Items", Filter_SubeList);
                filters.AddComponentParameter(22, "Caption", Localizer["sube"].Value);
                filters.AddComponentParameter(23, "Name", "sube");
                filters.AddComponentParameter(24, "TextFieldName", "adi");
                filters.AddComponentParameter(25, "ValueFieldName", "id");
                filters.CloseComponent();

                // This filter and the next one share the same Filter_AmbarModel list. They differ
                // only in Name ("sarf_ambar" or "uretimgiris_ambar"), which keeps their selected
                // values apart.
                filters.OpenComponent<CustomFilterComponent<AmbarModel>>(26);
                filters.AddComponentParameter(27, "Items", Filter_AmbarModel);
                filters.AddComponentParameter(28, "Caption", Localizer["sarffiredeposu"].Value);
                filters.AddComponentParameter(29, "Name", "sarf_ambar");
                filters.AddComponentParameter(30, "TextFieldName", "adi");
                filters.AddComponentParameter(31, "ValueFieldName", "id");
                filters.CloseComponent();

                filters.OpenComponent<CustomFilterComponent<AmbarModel>>(32);
                filters.AddComponentParameter(33, "Items", Filter_AmbarModel);
                filters.AddComponentParameter(34, "Caption", Localizer["uretimdengirisdeposu"].Value);
                filters.AddComponentParameter(35, "Name", "uretimgiris_ambar");
                filters.AddComponentParameter(36, "TextFieldName", "adi");
                filters.AddComponentParameter(37, "ValueFieldName", "id");
                filters.CloseComponent();
            }));
            builder.AddAttribute(38, "GridBody", (RenderFragment)(body =>
            {
                body.OpenComponent<YGrid<UretimEmriListModel>>(39);
                body.AddComponentParameter(40, "Config", GridConfig);
                body.AddComponentParameter(41, "Columns", GridColumns);
                // The main grid takes no inline edits; add, change, delete and copy go through the
                // context menu handlers.
                body.AddComponentParameter(42, "IsReadOnly", true);
                // The detail grid is wired to the same double-click and selection handlers, so
                // those handlers can receive rows of either model type.
                body.AddComponentParameter(43, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                body.AddComponentParameter(44, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, Grid1_SelectedDataItemChanged));
                body.AddComponentParameter(45, "DataSource", UretimEmriDataSource);
                // The menu is rebuilt on every right-click, so items and status entries always
                // reflect the current UretimStatuList.
                body.AddComponentParameter(46, "OnRowContextMenu", EventCallback.Factory.Create<RowContextMenuArgs>(this, e =>
                {
                    // A right-click on a row outside the selection selects that row alone. A
                    // selection that holds the clicked row is kept, so items that act on the
                    // selection act on the chosen rows, the clicked one among them.
                    if (grid?.SelectedDataItems.Contains(grid.GetDataItem(e.VisibleIndex)) != true)
                    {
                        // The callback is synchronous, so the deselect task is started but not
                        // awaited before SelectRow marks the clicked row.
                        _ = grid?.DeselectAllAsync();
                        grid?.SelectRow(e.VisibleIndex, true);
                    }

                    // Adapts a Func<Task> handler to the Action that GridHelper.AddCustomItem
                    // takes, with the caption looked up by key in Localizer.
                    void AddItem(string key, Func<Task> action) =>
                        GridHelper.AddCustomItem(e, Localizer[key].Value, new Action(async () => await action()), "", true, false, "", null);

                    AddItem("ekle", ContextMenu_EkleClick);
                    // Items given e.VisibleIndex act on the right-clicked row. Items with no
                    // index, such as "sil" or "baslat", get no row from the menu and work from the
                    // page's own state.
                    AddItem("degistir", () => ContextMenu_DegistirClick(e.VisibleIndex));
                    AddItem("sil", DeleteSelectedItems);
                    AddItem("kopyala", () => ContextMenu_KopyalaClick(e.VisibleIndex));
                    AddItem("incele", () => ContextMenu_InceleClick(e.VisibleIndex));
                    AddItem("baslat", UretimDropDownBaslat_Clicked);
                    AddItem("durdur", UretimDropDownDurdur_Clicked);
                    AddItem("tamamlandi", UretimDropDownTamamlandi_Clicked);
                    AddItem("iptal", UretimDropDownIptal_Clicked);
                    AddItem("recete", UretimDropDownRecete_Clicked);
                    AddItem("ihtiyaclistesisecilen", ContextMenu_IhtiyacListClick);
                    AddItem("yazdir", () => ContextMenu_YazdirClick(e.VisibleIndex));
                    AddItem("operasyonlariyazdir", () => ContextMenu_OperasyonYazdirClick(e.VisibleIndex));
                    AddItem("paketleme", () => ContextMenu_PaketlemeClick(e.VisibleIndex));
                    AddItem("dokumanlarigoruntule", () => ContextMenu_ResimClick(e.VisibleIndex));

                    // This overload takes no action and returns the item, which then serves as the
                    // parent of a submenu. An empty UretimStatuList leaves the submenu with no
                    // children.
                    IContextMenuItem statuMenu = GridHelper.AddCustomItem(e, Localizer["statu"].Value, "", true, false, "", null);
                    foreach (UretimEmriStatuModel statu in UretimStatuList)
                    {
                        // The foreach variable is fresh on each iteration, so each entry's closure
                        // passes its own statu.id. A null aciklama shows as an empty caption.
                        GridHelper.AddCustomItem(statuMenu, statu.aciklama ?? "", new Action(async () => await UretimDropDownStatuChange_Clicked(statu.id)), "", true, false, "", null);
                    }

                    IContextMenuItem planMenu = GridHelper.AddCustomItem(e, Localizer["planlamadurumu"].Value, "", true, false, "", null);
                    // Planning state is passed as a fixed number: 0 for "planlaniyor" and 1 for
                    // "planlandi".
                    GridHelper.AddCustomItem(planMenu, Localizer["planlaniyor"].Value, new Action(async () => await UretimPlanDurumu_Clicked(0)), "", true, false, "", null);
                    GridHelper.AddCustomItem(planMenu, Localizer["planlandi"].Value, new Action(async () => await UretimPlanDurumu_Clicked(1)), "", true, false, "", null);
                }));
                // Stores the rendered main grid, which the context menu above and
                // GridViewTemplate's grid parameter read from.
                body.AddComponentReferenceCapture(47, value => grid = (YGrid<UretimEmriListModel>)value);
                body.CloseComponent();
            }));
            // gridViewTemplate holds the wrapper so handlers can reach the template around the
            // grid.
            builder.AddComponentReferenceCapture(48, value => gridViewTemplate = (GridViewTemplate)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "mt-3 mb-20");
            builder.AddAttribute(51, "style", "height: 40rem;");
            builder.OpenComponent<LoadingPanelComponent>(52);
            // The detail grid's loading overlay is bound both ways to OprsGridLoading, so setting
            // that field shows or hides it.
            builder.AddComponentParameter(53, "Visible", OprsGridLoading);
            builder.AddComponentParameter(54, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => OprsGridLoading = value));
            builder.AddAttribute(55, "ChildContent", (RenderFragment)(content =>
            {
                // The detail grid shows OprsDetDataSource, with its own DetGridConfig and
                // DetGridColumns and no read-only flag.
                content.OpenComponent<YGrid<UretimEmriRotaListResultModel>>(56);
                content.AddComponentParameter(57, "Config", DetGridConfig);
                content.AddComponentParameter(58, "Columns", DetGridColumns);
                content.AddComponentParameter(59, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                content.AddComponentParameter(60, "SelectedDataItemChanged", EventCallback.Factory.Create<object>(this, Grid1_SelectedDataItemChanged));
                content.AddComponentParameter(61, "DataSource", OprsDetDataSource);
                // grid2 lets handlers reach the detail grid, for example to reload or read its
                // rows.
                content.AddComponentReferenceCapture(62, value => grid2 = (YGrid<UretimEmriRotaListResultModel>)value);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MessageBox>(63);
            builder.AddComponentReferenceCapture(64, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();

            // This ToastProvider and the one rendered near the end both write to the Toast field,
            // so Toast holds whichever one was captured last.
            builder.OpenComponent<ToastProvider>(65);
            builder.AddComponentReferenceCapture(66, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            // The operation status picker is only captured here; handlers open it through
            // durumSecimleri.
            builder.OpenComponent<QuavinexOperasyonDurumSecimleri>(67);
            builder.AddComponentReferenceCapture(68, value => durumSecimleri = (QuavinexOperasyonDurumSecimleri)value);
            builder.CloseComponent();

            // The recipe popup hosts ReceteYonetim with FromPopup set. It has no footer and closes
            // by its button, Escape or an outside click. The popup element context passed to Body
            // is not used.
            builder.OpenComponent<Popup>(69);
            builder.AddComponentParameter(70, "Width", "60vw");
            builder.AddComponentParameter(71, "Height", "50vh");
            builder.AddComponentParameter(72, "ShowFooter", false);
            builder.AddComponentParameter(73, "ShowCloseButton", true);
            builder.AddComponentParameter(74, "CloseOnEscape", true);
            builder.AddComponentParameter(75, "CloseOnOutsideClick", true);
            builder.AddAttribute(76, "Body", (RenderFragment<IPopupElementInfo>)(context => popupBody =>
            {
                popupBody.OpenComponent<ReceteYonetim>(77);
                popupBody.AddComponentParameter(78, "FromPopup", true);
                popupBody.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(79, value => recetePopup = (Popup)value);
            builder.CloseComponent();

            // excelPopup lets the page open the Excel import dialog from its handlers.
            builder.OpenComponent<ExcelImport>(80);
            builder.AddComponentReferenceCapture(81, value => excelPopup = (ExcelImport)value);
            builder.CloseComponent();

            // The production action dropdown is anchored under the element with id
            // uretim-dropdown-container. Clicks on that element don't close it, so opening and
            // closing follows UretimDropDownOpen through IsOpen/IsOpenChanged.
            builder.OpenComponent<DxDropDown>(82);
            builder.AddComponentParameter(83, "Width", "14rem");
            builder.AddComponentParameter(84, "PositionTarget", "#uretim-dropdown-container");
            builder.AddComponentParameter(85, "PositionMode", DropDownPositionMode.Bottom);
            builder.AddComponentParameter(86, "CloseMode", DropDownCloseMode.Hide);
            builder.AddComponentParameter(87, "PreventCloseOnPositionTargetClick", true);
            builder.AddComponentParameter(88, "IsOpen", UretimDropDownOpen);
            builder.AddComponentParameter(89, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => UretimDropDownOpen = value));
            builder.AddAttribute(90, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => list =>
            {
                list.OpenElement(91, "dxbl-listbox");
                list.AddAttribute(92, "class", "border-0 dxbl-listbox fs-4 w-100 h-100 user-select-none");
                list.OpenElement(93, "ul");
                list.AddAttribute(94, "class", "dxbs-dm");

                // Each action gets its own li, and the items run in a fixed order: baslat, durdur,
                // tamamlandi, geri_al, iptal.
                list.OpenElement(95, "li");
                AddDropDownItem(list, UretimDropDownBaslat_Clicked, "fa-play text-primary", "baslat");
                list.CloseElement();

                list.OpenElement(96, "li");
                AddDropDownItem(list, UretimDropDownDurdur_Clicked, "fa-pause text-warning", "durdur");
                list.CloseElement();

                list.OpenElement(97, "li");
                AddDropDownItem(list, UretimDropDownTamamlandi_Clicked, "fa-check text-success", "tamamlandi");
                list.CloseElement();

                list.OpenElement(98, "li");
                // geri_al is offered only in this dropdown; the row context menu has no matching
                // item.
                AddDropDownItem(list, UretimDropDownGeriAl_Clicked, "fa-rotate-left text-info", "geri_al");
                list.CloseElement();

                list.OpenElement(99, "li");
                AddDropDownItem(list, UretimDropDownIptal_Clicked, "fa-times text-danger", "iptal");
                list.CloseElement();

                list.CloseElement();
                list.CloseElement();
            }));
            builder.CloseComponent();

            // The second dropdown works like the first but is anchored to
            // yalin-uretim-dropdown-container and bound to YalinUretimDropDownOpen. The extra CSS
            // class sets its minimum width.
            builder.OpenComponent<DxDropDown>(100);
            builder.AddComponentParameter(101, "Width", "14rem");
            builder.AddComponentParameter(102, "PositionTarget", "#yalin-uretim-dropdown-container");
            builder.AddComponentParameter(103, "PositionMode", DropDownPositionMode.Bottom);
            builder.AddComponentParameter(104, "CloseMode", DropDownCloseMode.Hide);
            builder.AddComponentParameter(105, "PreventCloseOnPositionTargetClick", true);
            builder.AddComponentParameter(106, "CssClass", "min-w-225px");
            builder.AddComponentParameter(107, "IsOpen", YalinUretimDropDownOpen);
            builder.AddComponentParameter(108, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, value => YalinUretimDropDownOpen = value));
            builder.AddAttribute(109, "BodyContentTemplate", (RenderFragment<IPopupElementInfo>)(context => list =>
            {
                list.OpenElement(110, "dxbl-listbox");
                list.AddAttribute(111, "class", "border-0 dxbl-listbox fs-4 w-100 h-100 user-select-none");
                list.OpenElement(112, "ul");
                list.AddAttribute(113, "class", "dxbs-dm");
                // Here all four items sit inside a single li, unlike the first dropdown, and each
                // has a caption but no icon.
                list.OpenElement(114, "li");
                AddDropDownItem(list, YalinUretimDropDownSatisFaturalari_Clicked, null, "satisfaturalari");
                AddDropDownItem(list, YalinUretimDropDownSatisSiparisleri_Clicked, null, "satissiparisleri");
                AddDropDownItem(list, YalinUretimDropDownProjeKayitlari_Clicked, null, "projekayitlari");
                AddDropDownItem(list, YalinUretimDropDownERPSiparisKontrol_Clicked, null, "erpsipariskontrolctp");
                list.CloseElement();
                list.CloseElement();
                list.CloseElement();
            }));
            builder.CloseComponent();

            // This second capture into Toast shares the field with the earlier ToastProvider.
            builder.OpenComponent<ToastProvider>(115);
            builder.AddComponentReferenceCapture(116, value => Toast = (ToastProvider)value);
            builder.CloseComponent();

            // The report picker is captured into the RaporSelectComponent member so print handlers
            // can open it.
            builder.OpenComponent<RaporSelectComponent>(117);
            builder.AddComponentReferenceCapture(118, value => RaporSelectComponent = (RaporSelectComponent)value);
            builder.CloseComponent();
        }
    }
}
