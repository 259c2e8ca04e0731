/*
 * Shows a grid of TModel items and lets the user pick one of them by double-clicking a row, as a
 * page hosted in the tab layout. Rows are loaded once, after the first render. They come from a
 * list or a Func passed in PageParameters under "CustomListAction", or else from SelectBoxManager.
 * The grid's columns come from SelectBoxHelper.GetColumns on TModel. The same column list fills
 * Columns, which the cell template reads: when a column's attribute names a select-box type, the
 * cell shows a text-only QuavinexSelectBox instead of its display text. A double-click in popup
 * mode closes the popups and sends the chosen row through the tab layout.
 */
using DevExpress.Blazor;
using DevExpress.Xpo.DB.Helpers;
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Input;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Comps;

/// <summary>
/// TModel is the row type; its SelectBoxColumn attributes decide which grid columns exist and how
/// each cell is drawn.
/// </summary>
public class MamulSelectBoxPage<TModel> : ComponentBase, ITabLayoutPage, IDisposable where TModel : class, QUAVINEXModels.Interfaces.IBYMApiModel
{
    [Inject]
    private SelectBoxManager selectBoxManager { get; set; }

    #region Localizer & Servisler
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private System.Net.Http.HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    #endregion
    /// <summary>
    /// This default is replaced by the localized "mamulsecimlistesi" text in OnInitializedAsync.
    /// </summary>
    public string Title { get; set; } = "Mamül Seçim Listesi";
    public ITabLayoutPage? Parent { get; set; }
    /// <summary>
    /// Passed to GridViewTemplate as its pageId.
    /// </summary>
    public string Id { get; set; } = "recete_mamulselectbox";
    public Guid GUID { get; set; }

    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Standard;

    /// <summary>
    /// Always true; there is no setter, so hosts cannot change it.
    /// </summary>
    public bool SinglePage { get { return true; } }

    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object>? PageParameters { get; set; }
    /// <summary>
    /// The list (or a Func giving it) the picker shows instead of loading its own; callers hand it
    /// in through PageParameters under this name.
    /// </summary>
    [Parameter] public object CustomListAction { get; set; }
    /// <summary>
    /// The getter uses the null-forgiving operator, so it returns null until OnInitializedAsync has
    /// assigned the close-button footer.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment!; set => _footerFragment = value; }
    public bool FromPopup { get; set; }
    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
    /// <summary>
    /// Keyed by field name and rebuilt whenever the grid renders its columns; the cell template
    /// uses it to find each column's attribute, and falls back to plain text for names it lacks.
    /// </summary>
    private Dictionary<string, SelectBoxColumnAttribute> Columns { get; set; } = new Dictionary<string, SelectBoxColumnAttribute>();
    /// <summary>
    /// Replaced as a whole in LoadGridData rather than filled in place; it stays empty if no source
    /// matches.
    /// </summary>
    protected List<TModel> DataSource = new List<TModel>();
    private Client.Components.General.GridView? grid { get; set; }
    private Client.Components.General.GridViewTemplate gridView { get; set; }
    /// <summary>
    /// Starts true so the loading panel covers the grid from the first render until LoadGridData
    /// finishes.
    /// </summary>
    protected bool gridLoading { get; set; } = true;

    public void Dispose()
    {

    }

    protected override async Task OnInitializedAsync()
    {
        Title = Localizer["mamulsecimlistesi"];
        // Sequence numbers 49–55 sit apart from the body's 0–48; the footer is rendered by the tab
        // layout, not by BuildRenderTree.
        _footerFragment = context => builder =>
        {
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "d-flex align-items-center mt-2 py-2 mb-6");
            builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(51);
            builder.AddComponentParameter(52, "TooltipText", (string)Localizer["kapat"]);
            builder.AddComponentParameter(53, "CssClass", "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(54, "IconCssClass", "fas fa-times");
            builder.AddComponentParameter(55, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
            {
                // When no tab layout is found, the close button does nothing.
                var layout = TabPageManager.GetTabLayout();
                if (layout is not null)
                {
                    await layout.ClosePage(this, true);
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
        };
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Loading waits for the first render so the loading panel is already shown; later renders
        // never reload the data.
        if (firstRender)
        {
            await InvokeAsync(StateHasChanged);

            // Any later change of data source needs LoadGridData to be called again.
            await LoadGridData();
        }
        await base.OnAfterRenderAsync(firstRender);
    }

    protected virtual async Task LoadGridData()
    {
        try
        {
            gridLoading = true;

            // The list or its Func is read from the CustomListAction entry of PageParameters.
            var customList = PageParameters?.FirstOrDefault(p => p.Key == "CustomListAction").Value;
            if (customList is not null)
            {
                // The type check is exact: a List<TModel> or Func<List<TModel>> matches, but a
                // subclass or any other collection matches neither branch and leaves DataSource
                // unchanged.
                if (customList.GetType() == typeof(List<TModel>))
                {
                    DataSource = (List<TModel>)customList;
                }
                else if (customList.GetType() == typeof(Func<List<TModel>>))
                {
                    Func<List<TModel>> getListFunc = (Func<List<TModel>>)customList;
                    // The Func runs once per load, on the render thread; whatever list it returns
                    // becomes the grid's data.
                    DataSource = getListFunc();
                }
            }
            else
            {
                // A null result from GetList is turned into an empty list, so the grid always gets
                // a non-null source.
                DataSource = selectBoxManager.GetList<TModel>() ?? [];
            }

            // Cleared before the re-render so the loading panel hides as the rows appear.
            gridLoading = false;

            StateHasChanged();
        }
        catch
        {
            // The failure path also clears the flag and re-renders, so the panel does not stay up
            // when loading throws; DataSource keeps whatever it held before.
            gridLoading = false;
            StateHasChanged();
        }
    }

    // Tabloda satıra iki kere tıklayıp seçmeyi sağlayan fonksiyon
    protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
    {
        await Task.Delay(0);
        // GetDataItem maps the row's visible index to its item; this is null if the grid reference
        // has not been captured yet.
        var dataItem = grid?.GetDataItem(e.VisibleIndex);
        // Outside popup mode, or when the item is not a TModel, a double-click does nothing.
        if (dataItem is TModel data && FromPopup) // TabbedLayout popuplarda kullanılıyormu diye kontrol eder
        {
            Client.Components.General.TabPageLayout layout = TabPageManager.GetTabLayout();
            if (layout is not null)
            {
                // The popups are closed first, then the chosen item is handed to the layout as
                // popup data.
                await layout.ClosePopups();
                await layout.SendPopupData<TModel>(data);
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // A loading panel wraps the whole grid template, and its visibility follows gridLoading.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
        __builder.OpenComponent<Client.Components.General.LoadingPanelComponent>(2);
        __builder.AddComponentParameter(3, "IsContentBlocked", true);
        __builder.AddComponentParameter(4, "ApplyBackgroundShading", true);
        __builder.AddComponentParameter(5, "IndicatorAreaVisible", false);
        __builder.AddComponentParameter(6, "Text", (string)Localizer["yukleniyor"]);
        __builder.AddComponentParameter(7, "ZIndex", (int?)10);
        __builder.AddComponentParameter(8, "Visible", gridLoading);
        // This two-way binding writes any visibility change made by the panel back into
        // gridLoading.
        __builder.AddComponentParameter(9, "VisibleChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gridLoading = __value, gridLoading)));
        __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
            __builder2.OpenComponent<Client.Components.General.GridViewTemplate>(11);
            // On the first render grid is still null, because the reference capture below only
            // fills it in after that render.
            __builder2.AddComponentParameter(12, "grid", grid);
            __builder2.AddComponentParameter(13, "pageId", Id);
            __builder2.AddComponentParameter(14, "gridId", "MamulSelectBoxPage");
            __builder2.AddAttribute(15, "GridBody", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => {
                __builder3.OpenElement(16, "div");
                __builder3.AddAttribute(17, "class", "col-12");
                __builder3.OpenComponent<Client.Components.General.GridView>(18);
                __builder3.AddComponentParameter(19, "Data", (object)DataSource);
                __builder3.AddComponentParameter(20, "style", "height: 70vh;");
                __builder3.AddComponentParameter(21, "AllowSelectRowByClick", true);
                __builder3.AddComponentParameter(22, "RowDoubleClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.GridRowClickEventArgs>(this, gridDoubleClickedRow));
                __builder3.AddComponentParameter(23, "FocusedRowEnabled", true);
                __builder3.AddComponentParameter(24, "ShowFilterRow", true);
                __builder3.AddComponentParameter(25, "ShowRowContextMenu", true);
                __builder3.AddComponentParameter(26, "TextWrapEnabled", false);
                __builder3.AddAttribute(27, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)(__builder4 => {
                    // The columns are read again from TModel's attributes on every column render;
                    // ToDictionary throws if two entries share a field name.
                    List<(string, SelectBoxColumnAttribute)> columns = SelectBoxHelper.GetColumns(typeof(TModel));
                    Columns = columns.ToDictionary(p => p.Item1, p => p.Item2);

                    foreach ((string, SelectBoxColumnAttribute) fieldItem in columns)
                    {
                        __builder4.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(28);
                        __builder4.AddComponentParameter(29, "Caption", fieldItem.Item2.caption);
                        __builder4.AddComponentParameter(30, "FieldName", fieldItem.Item1);
                        __builder4.AddComponentParameter(31, "Width", fieldItem.Item2.width);
                        __builder4.AddComponentParameter(32, "MinWidth", fieldItem.Item2.minWidth);
                        // Hidden columns still get a DxGridDataColumn, so they stay in the grid
                        // with their attribute settings.
                        __builder4.AddComponentParameter(33, "Visible", fieldItem.Item2.visable);
                        __builder4.CloseComponent();
                    }
                }));
                // Runs once per cell and picks one of three layouts: a select box, or plain text
                // in two fallback branches.
                __builder3.AddAttribute(34, "DataColumnCellDisplayTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.GridDataColumnCellDisplayTemplateContext>)((context) => __builder4 => {
                    var columnName = context.DataColumn.FieldName;

                    Columns.TryGetValue(columnName, out var columnData);

                    var columnValue = context.Value;

                    // Looked up by name on the row's runtime type; it is null when no public
                    // property has that field name, and then the cell falls back to text.
                    var columnProp = context.DataItem.GetType().GetProperty(columnName);

                    if (columnData is not null)
                    {
                        // A non-null type means the cell shows a select box of that type instead
                        // of raw text.
                        var selectBoxType = columnData.GetSelectBoxType();
                        if (selectBoxType is not null && columnProp is not null)
                        {
                            Type sourceType = typeof(Client.Components.General.QuavinexSelectBox<>);
                            // For example, a select-box type T yields QuavinexSelectBox<T>, which
                            // is opened as a component by its Type below.
                            Type genericType = sourceType.MakeGenericType([selectBoxType]);

                            // The counter is local to each cell's fragment, so sequence numbers
                            // restart at 0 in every cell.
                            int seq = 0;
                            RenderFragment selectBoxFragment = __builder =>
                            {
                                __builder.OpenComponent(seq++, genericType);
                                __builder.AddComponentParameter(seq++, "CssClass", "d-flex p-0");
                                __builder.AddComponentParameter(seq++, "TextOnly", true);
                                // The cell value must be a boxed int or null for this unboxing
                                // cast; any other boxed type throws.
                                __builder.AddComponentParameter(seq++, "Value", (int?)columnValue);
                                // When the select box changes its value, it writes the new value
                                // back onto the row item through the reflected property.
                                __builder.AddComponentParameter(seq++, "ValueChanged", EventCallback.Factory.Create<int?>(this, __value => columnProp.SetValue(context.DataItem, __value)));
                                __builder.CloseComponent();
                            };

                            __builder4.OpenElement(41, "span");
                            __builder4.AddAttribute(42, "class", "d-block fs-6 h-100 ps-1 w-100");
                            __builder4.AddAttribute(43, "tabindex", "-1");
                            __builder4.OpenElement(44, "span");
                            __builder4.AddAttribute(45, "class", $"align-items-center d-flex h-100 w-100");
                            __builder4.AddContent(46, selectBoxFragment);
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                        }
                        else
                        {
                            // Right-aligned columns get justify-content-end so the flex span keeps
                            // the same alignment; with no grid reference yet, no extra class is
                            // added.
                            string alignCss = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

                            __builder4.OpenElement(35, "span");
                            __builder4.AddAttribute(36, "class", "d-block fs-6 h-100 ps-1 w-100");
                            __builder4.AddAttribute(37, "tabindex", "-1");
                            __builder4.OpenElement(38, "span");
                            __builder4.AddAttribute(39, "class", $"align-items-center d-flex h-100 w-100 {alignCss}");
                            __builder4.AddContent(40, context.DisplayText);
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                        }

                    }
                    else
                    {
                        // Columns with no entry in Columns use the same text layout, with sequence
                        // numbers 35–40 reused from the other text branch.
                        string alignCss = grid?.GetRenderHelper().GetTextAlignmentCssClass(context.DataColumn) == "dxbl-align-right" ? "justify-content-end" : "";

                        __builder4.OpenElement(35, "span");
                        __builder4.AddAttribute(36, "class", "d-block fs-6 h-100 ps-1 w-100");
                        __builder4.AddAttribute(37, "tabindex", "-1");
                        __builder4.OpenElement(38, "span");
                        __builder4.AddAttribute(39, "class", $"align-items-center d-flex h-100 w-100 {alignCss}");
                        __builder4.AddContent(40, context.DisplayText);
                        __builder4.CloseElement();
                        __builder4.CloseElement();
                    }

                }));
                // The captured GridView is what the double-click handler and the alignment lookups
                // use.
                __builder3.AddComponentReferenceCapture(47, (__value) => {
                    #pragma warning disable CS8634 // 'class' kısıt türü bir null atanabilirlik ek açıklaması içermiyor
                    grid = (Client.Components.General.GridView)__value;
                    #pragma warning restore CS8634 // 'class' kısıt türü bir null atanabilirlik ek açıklaması içermiyor
                    }
                );
                __builder3.CloseComponent();
                __builder3.CloseElement();
            }));
            __builder2.AddComponentReferenceCapture(48, (__value) => {
                #pragma warning disable CS8634
                // Captures the template component; nothing else in this class reads gridView.
                gridView = (Client.Components.General.GridViewTemplate)__value;
                #pragma warning restore CS8634
                }
            );
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
