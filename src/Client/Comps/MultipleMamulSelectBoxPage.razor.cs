/*
 * A generic Blazor page shows rows of TModel in a grid with checkbox multi-selection and hands the
 * chosen rows back to the tab layout. The render tree is built by hand. Its data columns come from
 * SelectBoxHelper.GetColumns(typeof(TModel)), and any column whose attribute yields a select-box
 * type is drawn as a text-only QuavinexSelectBox. After the first render, rows load from the
 * "CustomListAction" page parameter or from selectBoxManager, and "MultipleValues" pre-ticks rows
 * by identity. Checkbox clicks, grid selection events and double-clicks all toggle the shared
 * SelectedItems list through SelectRowInGrid. ClickedOk sends a copy of that list to the layout
 * when the page was opened as a popup.
 */
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;
using Client.Comps;
using Client.Components;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.Native.PageDesigner;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Linq;

namespace Client.Comps
{
	/// <summary>
	/// Hosted by the tab layout through ITabLayoutPage; TModel must be a reference type
	/// implementing IBYMApiModel, and its rows are matched against pre-selected ids with
	/// GetIdentityColumnValue.
	/// </summary>
	public class MultipleMamulSelectBoxPage<TModel> : ComponentBase, ITabLayoutPage, IDisposable where TModel : class, IBYMApiModel
	{
		/// <summary>
		/// Backing store for FooterFragment; it stays null until OnInitializedAsync assigns the
		/// Onayla/Kapat footer.
		/// </summary>
		private Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

        /// <summary>
        /// Blazor's diff pairs frames by these sequence numbers, so each literal must stay unique
        /// within its builder and must not change between renders.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
            __builder.OpenComponent<GridViewTemplate>(2);
            __builder.AddComponentParameter(3, "grid", grid);
            __builder.AddComponentParameter(4, "pageId", Id);
            __builder.AddComponentParameter(5, "gridId", "MamulSelectBoxPage");
            __builder.AddAttribute(6, "GridBody", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenElement(7, "div");
                __builder2.AddAttribute(8, "class", "col-12");
                __builder2.OpenComponent<GridView>(9);
                __builder2.AddComponentParameter(10, "Data", (object)DataSource);
                __builder2.AddComponentParameter(11, "style", "height: 70vh;");
                __builder2.AddComponentParameter(12, "AllowSelectRowByClick", false);
                __builder2.AddComponentParameter(13, "CustomCellColumns", true);
                // Double-clicking a row toggles it and may confirm at once; see
                // gridDoubleClickedRow.
                __builder2.AddComponentParameter(14, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
                __builder2.AddComponentParameter(15, "SelectionMode", GridSelectionMode.Multiple);
                __builder2.AddComponentParameter(16, "FocusedRowEnabled", true);
                __builder2.AddComponentParameter(17, "ShowFilterRow", true);
                __builder2.AddComponentParameter(18, "ShowRowContextMenu", true);
                __builder2.AddComponentParameter(19, "TextWrapEnabled", false);
                // List<TModel> is passed as IReadOnlyList<object> through interface covariance, so
                // the grid reads the same list instance that SelectRowInGrid changes.
                __builder2.AddComponentParameter(20, "SelectedDataItems", (IReadOnlyList<object>)SelectedItems);
                __builder2.AddComponentParameter(21, "SelectedDataItemsChanged", EventCallback.Factory.Create<IReadOnlyList<object>>(this, new Action<IReadOnlyList<object>>(val => {
                    // Only IGridSelectionChanges payloads are handled. Selected and deselected
                    // items are each toggled by SelectRowInGrid, so this keeps SelectedItems in
                    // step with the grid only while the two already agree. Any other payload is
                    // ignored.
                    if (val is IGridSelectionChanges changes)
                    {
                        var changedItems = changes.SelectedDataItems.ToList();
                        changedItems.AddRange(changes.DeselectedDataItems);
                        foreach (var item in changedItems)
                        {
                            SelectRowInGrid(item);
                        }
                    }
                })));
                __builder2.AddAttribute(22, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<DxGridCommandColumn>(23);
                    __builder3.AddComponentParameter(24, "Width", "80px");
                    // The header template writes nothing, so the command column has no select-all
                    // control.
                    __builder3.AddAttribute(25, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<GridCommandColumnHeaderTemplateContext>)((context) => (__builder4) => {
                    }));
                    __builder3.AddAttribute(26, "CellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<GridCommandColumnCellDisplayTemplateContext>)((context) => (__builder4) => {
                        // isChecked is read from SelectedItems at render time. The CheckedChanged
                        // handler ignores the new bool and simply toggles the row, so the box
                        // flips only after the next render reflects the list.
                        bool isChecked = SelectedItems.Contains(context.DataItem);
                        __builder4.OpenComponent<DxCheckBox<bool>>(27);
                        __builder4.AddComponentParameter(28, "CheckType", CheckType.Checkbox);
                        __builder4.AddComponentParameter(29, "Checked", isChecked);
                        __builder4.AddComponentParameter(30, "CheckedExpression", (Expression<Func<bool>>)(() => isChecked));
                        __builder4.AddComponentParameter(31, "CheckedChanged", EventCallback.Factory.Create<bool>(this, new Action<bool>(p => SelectRowInGrid(context.DataItem))));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();

                    // Columns is rebuilt every time this fragment renders, and the cell template
                    // reads it to find a column's attribute by field name. ToDictionary throws if
                    // two columns share the same NameSpace.
                    var selectBoxValues = SelectBoxHelper.GetColumns(typeof(TModel));
                    Columns = selectBoxValues.ToDictionary(p1 => p1.NameSpace, p1 => p1.Attribute);

                    foreach (var item in selectBoxValues)
                    {
                        __builder3.OpenComponent<DxGridDataColumn>(32);
                        __builder3.AddComponentParameter(33, "Caption", item.Attribute.caption);
                        __builder3.AddComponentParameter(34, "FieldName", item.NameSpace);
                        __builder3.AddComponentParameter(35, "Width", item.Attribute.width);
                        __builder3.AddComponentParameter(36, "MinWidth", item.Attribute.minWidth);
                        __builder3.AddComponentParameter(37, "Visible", item.Attribute.visable);
                        __builder3.CloseComponent();
                    }
                }));
                // A cell takes the select-box path only when its column has an attribute, that
                // attribute returns a select-box type, and the row type has a property with that
                // exact field name. Every other cell shows the grid's display text.
                __builder2.AddAttribute(38, "DataColumnCellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<GridDataColumnCellDisplayTemplateContext>)((context) => (__builder3) => {
                    string fieldName = context.DataColumn.FieldName;
                    // col stays null when the field is not in Columns, which sends the cell to the
                    // plain-text rendering below.
                    Columns.TryGetValue(fieldName, out SelectBoxColumnAttribute col);
                    var columnValue = context.Value;
                    // GetProperty matches only a direct public property name, so a dotted field
                    // path gives null and falls back to plain text.
                    var columnProp = context.DataItem.GetType().GetProperty(fieldName);
                    if (col != null)
                    {
                        var selectBoxType = col.GetSelectBoxType();
                        if (selectBoxType != null && columnProp != null)
                        {
                            int seq = 0;
                            Microsoft.AspNetCore.Components.RenderFragment sele = (__builder4) =>
                            {
                                // The select-box type is only known from the attribute at runtime,
                                // so the closed generic component type is built with
                                // MakeGenericType.
                                Type genericType = typeof(QuavinexSelectBox<>);
                                genericType = genericType.MakeGenericType(selectBoxType);

                                __builder4.OpenComponent(seq++, genericType);
                                __builder4.AddComponentParameter(seq++, "CssClass", "d-flex p-0");
                                __builder4.AddComponentParameter(seq++, "TextOnly", true);
                                // The cell value must be a boxed int or null; any other boxed type
                                // makes this cast throw InvalidCastException.
                                __builder4.AddComponentParameter(seq++, "Value", (int?)columnValue);
                                __builder4.AddComponentParameter(seq++, "ValueChanged", EventCallback.Factory.CreateInferred(this, new Action<int?>(__value =>
                                {
                                    // A value chosen in the select box is written back onto the
                                    // row object through reflection on the same property.
                                    columnProp.SetValue(context.DataItem, __value);
                                }), (int?)columnValue));
                                __builder4.CloseComponent();
                            };

                            __builder3.OpenElement(45, "span");
                            __builder3.AddAttribute(46, "class", "d-block fs-6 h-100 ps-1 w-100");
                            __builder3.AddAttribute(47, "tabindex", "-1");
                            __builder3.OpenElement(48, "span");
                            __builder3.AddAttribute(49, "class", "align-items-center d-flex h-100 w-100");
                            __builder3.AddContent(50, sele);
                            __builder3.CloseElement();
                            __builder3.CloseElement();
                            // Returning here keeps the plain-text markup below from being added as
                            // well.
                            return;
                        }
                    }

                    // Columns the grid aligns right get justify-content-end. Before grid is
                    // captured, the null-conditional gives null, so no alignment class is added.
                    var alignCssClass = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

                    __builder3.OpenElement(39, "span");
                    __builder3.AddAttribute(40, "class", "d-block fs-6 h-100 ps-1 w-100");
                    __builder3.AddAttribute(41, "tabindex", "-1");
                    __builder3.OpenElement(42, "span");
                    __builder3.AddAttribute(43, "class", "align-items-center d-flex h-100 w-100 " + alignCssClass);
                    __builder3.AddContent(44, context.DisplayText);
                    __builder3.CloseElement();
                    __builder3.CloseElement();
                }));
                __builder2.AddComponentReferenceCapture(51, (__value) => {
                    // grid stays null until this capture runs; SelectRowInGrid and
                    // gridDoubleClickedRow do nothing before then.
                    grid = (GridView)__value;
                });
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.AddComponentReferenceCapture(52, (__value) => {
                gridView = (GridViewTemplate)__value;
            });
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }

        /// <summary>
        /// This default is replaced by the localized "mamulsecimlistesi" text in
        /// OnInitializedAsync.
        /// </summary>
        public string Title { get; set; } = "Mamül Seçim Listesi";

        public string Id { get; set; } = "recete_mamulselectbox";

        /// <summary>
        /// Always true for this page.
        /// </summary>
        public bool SinglePage => true;

        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Clear;


        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public Microsoft.AspNetCore.Components.RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get => _footerFragment;
            set => _footerFragment = value;
        }

        [Inject]
        private SelectBoxManager selectBoxManager { get; set; }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

        [Inject]
        private PermissionManager permissionManager { get; set; }

        [Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject]
        private MessageBoxManager messageBoxManager { get; set; }

        [Inject]
        private AuthenticationStateProvider authProvider { get; set; }

        [Inject]
        private HttpClient HttpClient { get; set; }
        [Inject]
        private TabLayoutManager TabPageManager { get; set; }

        [Inject]
        private EnumService EnumService { get; set; }

        [Inject]
        private DateTimeService DateTimeService { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject]
        private ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        private IKTTheme KTTheme { get; set; }

        private GridView grid { get; set; }

        private GridViewTemplate gridView { get; set; }

        public bool FromPopup { get; set; }

        public void Dispose()
        {
        }

        /// <summary>
        /// Maps each column's field name to its attribute; it is filled while the Columns fragment
        /// renders.
        /// </summary>
        private Dictionary<string, SelectBoxColumnAttribute> Columns { get; set; } = [];

        /// <summary>
        /// DataSource holds every row shown; it is replaced wholesale by LoadGridData.
        /// </summary>
        protected List<TModel> DataSource = new();
        /// <summary>
        /// Membership is checked with List.Contains, so it relies on TModel's equality.
        /// Pre-selected items are taken from DataSource itself, so they are the same instances the
        /// grid shows.
        /// </summary>
        protected List<TModel> SelectedItems = new();

		protected override async Task OnInitializedAsync()
		{
            Title = Localizer["mamulsecimlistesi"];

            // The footer's first button confirms through ClickedOk; the second closes this page
            // through the tab layout.
            _footerFragment = context => __builder =>
            {
                __builder.OpenElement(53, "div");
                __builder.AddAttribute(54, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                __builder.OpenComponent<QuavinexTooltipButton>(55);
                __builder.AddComponentParameter(56, "TooltipText", "Onayla");
                __builder.AddComponentParameter(57, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(58, "IconCssClass", "fas fa-save");
                __builder.AddComponentParameter(59, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ClickedOk)));
                __builder.CloseComponent();
                __builder.OpenComponent<QuavinexTooltipButton>(61);
                __builder.AddComponentParameter(62, "TooltipText", "Kapat");
                __builder.AddComponentParameter(63, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(64, "IconCssClass", "fas fa-times");
                // With no current tab layout the close button does nothing.
                __builder.AddComponentParameter(65, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () => { var layout = TabPageManager.GetTabLayout(); if (layout != null) { await layout.ClosePage(this, true); } })));
                __builder.CloseComponent();
                __builder.CloseElement();
            };

        }

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
                // Re-renders once before loading, so the grid component and its reference exist
                // when the data arrives.
                await InvokeAsync(StateHasChanged);
				await LoadGridData();
				

				// A null PageParameters or a missing key gives a null value, so nothing is pre-ticked.
				if (PageParameters?.FirstOrDefault(p => p.Key == "MultipleValues").Value != null)
				{
                    // Only an exact List<int> is accepted; an array or any other collection of ids
                    // is ignored.
                    if (PageParameters.FirstOrDefault(l => l.Key == "MultipleValues").Value.GetType() == typeof(List<int>))
					{
						// Rows whose identity is null are compared as -1. For example,
						// MultipleValues [3, 7] selects the rows with identity 3 and 7, and a
						// null-identity row is picked only if -1 is in the list.
						var data = DataSource.Where(l => ((List<int>)PageParameters.FirstOrDefault(c => c.Key == "MultipleValues").Value).Contains(l.GetIdentityColumnValue() ?? -1)).ToList();
						// This replaces the list rather than adding to it, so any earlier ticks
						// are dropped.
						SelectedItems = data;
						StateHasChanged();
					}
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// CustomListAction wins when it is present. A List&lt;TModel&gt; is used directly, and a
        /// Func&lt;List&lt;TModel&gt;&gt; is called once here. A value of any other type leaves
        /// DataSource unchanged. Without the parameter, rows come from selectBoxManager, with an
        /// empty list when it returns null.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            // Any exception, including one thrown by the custom function, is swallowed and leaves
            // DataSource as it was.
            try
            {
			    if (PageParameters?.FirstOrDefault(p => p.Key == "CustomListAction").Value != null)
			    {
				    // An exact type comparison, so a subclass of List<TModel> is not recognised.
				    if (PageParameters.FirstOrDefault(l => l.Key == "CustomListAction").Value.GetType() == typeof(List<TModel>))
				    {
					    DataSource = (List<TModel>)PageParameters.FirstOrDefault(l => l.Key == "CustomListAction").Value;
				    }
				    else if (PageParameters.FirstOrDefault(l => l.Key == "CustomListAction").Value.GetType() == typeof(Func<List<TModel>>))
				    {
					    var CustomListActionFunction = (Func<List<TModel>>)PageParameters.FirstOrDefault(l => l.Key == "CustomListAction").Value;
					    DataSource = CustomListActionFunction();
				    }
			    }
			    else 
			    {
                    DataSource = selectBoxManager.GetList<TModel>() ?? new List<TModel>();
			    }

                StateHasChanged();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Toggles membership: a row already in SelectedItems is removed, any other row is added.
        /// Objects that are not TModel are ignored, and nothing happens before the grid reference
        /// is captured.
        /// </summary>
        protected virtual void SelectRowInGrid(object obj)
        {
            if (grid != null)
            {
                if(obj is TModel)
				{
                    bool SelectedContains = SelectedItems.Contains(obj);
                    if (SelectedContains)
                    {
                        SelectedItems.Remove(obj as TModel);
                    }
                    else
                    {
                        SelectedItems.Add(obj as TModel);
                    }
                }
                
            }
        }

        /// <summary>
        /// Acts only when FromPopup is set. It closes the popups first and then sends a copy of
        /// SelectedItems to the layout, so changes to the list after this call do not reach the
        /// receiver.
        /// </summary>
        protected virtual async Task ClickedOk()
        {
            await Task.Delay(0);
            if (FromPopup)
            {
                var layout = TabPageManager.GetTabLayout();
                if (layout != null)
                {
                    await layout.ClosePopups();
                    await layout.SendPopupData(SelectedItems.ToList() ?? new List<TModel>());
                }
            }
        }


        /// <summary>
        /// Toggles the double-clicked row, then confirms only if the row ended up selected.
        /// Double-clicking an unticked row therefore ticks it and submits the whole selection,
        /// while double-clicking a ticked row just unticks it.
        /// </summary>
        protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
        {
			if (grid != null)
			{
                // Resolves the row from its visible index, so the lookup follows the grid's
                // current sorting and filtering.
                var dataItem = grid.GetDataItem(e.VisibleIndex);

				if (dataItem is TModel)
				{
                    SelectRowInGrid(dataItem);

					bool isSelected = SelectedItems.Contains(dataItem);

					if (isSelected)
					{
                        await ClickedOk();
                    }
				}

			}        
            
            
        }
    }
}
