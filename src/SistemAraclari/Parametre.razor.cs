/*
 * A Blazor page that shows system parameters in an editable DevExpress grid and saves the whole
 * list back in one request. On first render it fetches the rows from the API into dataSource. Cell
 * edits reach the row models in two ways: the editor's ValueChanged callbacks and the grid's
 * EditModelSaving handler. The footer's save button sends all of dataSource, calls Clear on the
 * injected ParametreService and reloads the grid. The value editor for each row is picked by
 * parameter code: a combo box with a fixed list, a labelled list for one code, or a free text
 * input. The render tree is built by hand with RenderTreeBuilder.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Linq.Expressions;
using System.Net;

namespace Client.Pages.SistemAraclari;

/// <summary>
/// Implements ITabLayoutPage so the tab layout can host it, supplying the title, id and a custom
/// footer; Dispose has an empty body.
/// </summary>
public class Parametre : ComponentBase , ITabLayoutPage, IDisposable
{
    #region Property
    [Inject] protected IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] protected PermissionManager permissionManager { get; set; }
    [Inject] protected ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] protected AuthenticationStateProvider authProvider { get; set; }
    [Inject] protected HttpClient HttpClient { get; set; }
    [Inject] protected TabLayoutManager TabPageManager { get; set; }
    [Inject] protected EnumService EnumService { get; set; }
    [Inject] protected DateTimeService DateTimeService { get; set; }
    [Inject] protected IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] protected ParametreService parametreler { get; set; }
    [Inject] protected NavigationManager Navigation { get; set; }
    [Inject] protected ShortcutManager ShortcutManager { get; set; }
    [Inject] protected ApiService Api { get; set; }
    [Inject] protected LoadingManager LoadingManager { get; set; }
    [Inject] protected IKTTheme KTTheme { get; set; }
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until the first render
    /// completes.
    /// </summary>
    protected GridView grid { get; set; }
    /// <summary>
    /// Starts empty so the grid can render before data arrives. LoadGridData replaces it with a new
    /// list, and this same list object is bound to the grid and sent by Kaydet.
    /// </summary>
    protected List<ParametreModel> dataSource { get; set; } = new();
    /// <summary>
    /// Captured from the ToastProvider rendered after the card; calls use ?. because it is null
    /// before the first render.
    /// </summary>
    protected ToastProvider Toast { get; set; }
    #endregion

    #region TabLayoutPage
    /// <summary>
    /// Built in OnInitialized and exposed through FooterFragment for the tab layout to render.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    public bool SinglePage => true;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
    {
        get => _footerFragment;
        set => _footerFragment = value;
    }
    public bool FromPopup { get; set; }
    /// <summary>
    /// The default text is replaced by the localized title in OnInitialized.
    /// </summary>
    public string Title { get; set; } = "Parametre Listesi";
    public string Id { get; set; } = "sistemaraclari_parametre";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Custom;
    #endregion

    /// <summary>
    /// Codes whose value is chosen from the text items "Hayır" and "Evet", so deger stores one of
    /// those strings and not a digit.
    /// </summary>
    private static readonly List<string> evetHayirParametreleri = new()
    {
        "004", "005", "009", "013", "014", "018", "038", "040", "041", "042", "050", "051", "057", "058", "139"
    };

    /// <summary>
    /// Codes whose value is chosen from "0" and "1".
    /// </summary>
    private static readonly List<string> ikiSecenekliParametreler = new()
    {
        "006", "008", "021", "022", "023", "024", "026", "027", "035", "036", "053", "054", "060", "061", "065",
        "066", "068", "070", "071", "076", "077", "078", "079", "082", "084", "085", "086", "087", "088", "089",
        "090", "091", "092", "093", "095", "096", "098", "099", "101", "103", "104", "105", "106", "107", "108",
        "109", "110", "111", "112", "113", "114", "115", "116", "117", "119", "120", "122", "123", "124", "125",
        "126", "127", "128", "129", "130", "131", "135", "136", "137", "140", "141", "142", "144", "145", "146",
        "147", "150", "151", "152", "156", "158", "159", "160", "161", "162", "163", "164"
    };

    /// <summary>
    /// Codes whose value is chosen from "0", "1" and "2".
    /// </summary>
    private static readonly List<string> ucSecenekliParametreler = new()
    {
        "020", "064", "083", "118", "148", "149", "100"
    };

    protected override void OnInitialized()
    {
        Title = Localizer["parametrelistesi"];
        // The footer holds a save button gated by a permission string and a refresh button with no
        // permission parameter; the refresh button calls LoadGridData directly.
        _footerFragment = context => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddComponentParameter(3, "TooltipText", (string)Localizer["kaydet"]);
            builder.AddComponentParameter(4, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(5, "IconCssClass", "fas fa-save fs-4");
            builder.AddComponentParameter(6, "Permission", "SistemAraclari.SistemParametreleri.Duzenle");
            builder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Kaydet));
            builder.CloseComponent();

            builder.OpenComponent<QuavinexTooltipButton>(8);
            builder.AddComponentParameter(9, "TooltipText", (string)Localizer["yenile"]);
            builder.AddComponentParameter(10, "CssClass", "w-35 h-35 btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(11, "IconCssClass", "fas fa-repeat fs-4");
            builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
            builder.CloseComponent();

            builder.CloseElement();
        };
        base.OnInitialized();
    }

    /// <summary>
    /// Loading is deferred until after the first render. LoadGridData runs synchronously here and
    /// asks for a re-render itself.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            LoadGridData();
        }

        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Api.Send returns its result directly, with no await. dataSource is replaced only when the
    /// status is OK, DURUM equals the success message and ICERIK is not null; in every other case
    /// the current rows stay and nothing is shown.
    /// </summary>
    private void LoadGridData()
    {
        var res = Api.Send<List<ParametreModel>>(EndPoints.ParamtreGetList, null);
        if (res.Status == HttpStatusCode.OK)
        {
            if (res.Response?.DURUM == EnumsHelper.GetMessage(MESAJ_TURU.BASARILI) && res.Response.ICERIK != null)
            {
                dataSource = res.Response.ICERIK;
                // Routed through InvokeAsync because this method is also called from inside
                // Kaydet's Task.Run, off the render context.
                InvokeAsync(StateHasChanged);
            }
        }
    }

    /// <summary>
    /// Replaces the original row with the edited model at the same position in dataSource. New rows
    /// (IsNew) are never added, and if the original item is not found, IndexOf gives -1 and the
    /// list is left unchanged.
    /// </summary>
    void Grid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        var editModel = (ParametreModel)e.EditModel;
        if (!e.IsNew)
        {
            int index = dataSource.IndexOf(e.DataItem as ParametreModel);
            if (index >= 0)
            {
                dataSource[index] = editModel;
            }
        }
    }

    /// <summary>
    /// Bound as a plain click handler, so the caller does not await it. It shows the loading
    /// overlay, then sends the save on a thread-pool task, and hides the overlay through
    /// InvokeAsync on both the success and the failure path.
    /// </summary>
    private async void Kaydet()
    {
        await LoadingManager.Show();
        await Task.Run(async () =>
        {
            // Sends every row in dataSource, changed or not.
            var res = Api.Send<bool>(EndPoints.ParametreUpdateList, dataSource);
            if (res.Status == HttpStatusCode.OK)
            {
                // Success needs both the success DURUM and ICERIK equal to true; anything else,
                // including a null Response, falls through to the error path.
                if (res.Response?.DURUM == EnumsHelper.GetMessage(MESAJ_TURU.BASARILI) && res.Response.ICERIK == true)
                {
                    await InvokeAsync(async () =>
                    {
                        await LoadingManager.Hide();
                    });
                    // After the overlay is hidden, the service is cleared, a success toast is
                    // shown and the grid is reloaded so it reflects the stored values.
                    parametreler.Clear();
                    Toast?.ShowSuccess(Localizer["parametrekaydedildi"]);
                    LoadGridData();
                    return;
                }
            }

            await InvokeAsync(async () =>
            {
                await LoadingManager.Hide();
            });
            // Prefers the server's MESAJ and falls back to the localized text; after a non-OK
            // status Response may be null, so the fallback applies.
            Toast?.ShowError(res.Response?.MESAJ ?? Localizer["parametrekaydedilirkenhataolustu"]);
        });
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Five nested divs hold the grid inside a card. The ToastProvider is rendered after the card,
    /// as a sibling, so toasts are outside the grid's layout.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-2");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(4, "style", "border-start-start-radius: 0px;");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "w-100 overflow-hidden");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "row mx-0");
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "col-12");

        builder.OpenComponent<GridView>(11);
        builder.AddComponentParameter(12, "ValidationEnabled", false);
        builder.AddComponentParameter(13, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
        // Passes the current list reference; because LoadGridData assigns a new list and triggers
        // a re-render, the grid then receives the new one.
        builder.AddComponentParameter(14, "Data", dataSource);
        // In cell edit mode the value editors work on the edit model, and EditModelSaving copies
        // it back into dataSource.
        builder.AddComponentParameter(15, "EditMode", GridEditMode.EditCell);
        builder.AddComponentParameter(16, "style", "height:calc(100vh - 100px)");
        builder.AddComponentParameter(17, "Pager", false);
        builder.AddComponentParameter(18, "VirtualScrollingEnabled", true);
        builder.AddComponentParameter(19, "ShowFilterRow", true);
        builder.AddComponentParameter(20, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(21, "FocusedRowEnabled", true);
        builder.AddComponentParameter(22, "ShowRowContextMenu", true);
        builder.AddComponentParameter(23, "TextWrapEnabled", false);
        builder.AddComponentParameter(24, "Columns", (RenderFragment)RenderColumns);
        builder.AddComponentReferenceCapture(25, component => grid = (GridView)component);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<ToastProvider>(26);
        builder.AddComponentReferenceCapture(27, component => Toast = (ToastProvider)component);
        builder.CloseComponent();
    }

    /// <summary>
    /// Of the three columns, only "deger" has an editor: the code and name columns hide theirs with
    /// DataRowEditorVisible false.
    /// </summary>
    private void RenderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", (string)Localizer["kodu"]);
        builder.AddComponentParameter(2, "FieldName", "parametre_id");
        builder.AddComponentParameter(3, "Width", "auto");
        builder.AddComponentParameter(4, "DataRowEditorVisible", false);
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(5);
        builder.AddComponentParameter(6, "Caption", (string)Localizer["adi"]);
        builder.AddComponentParameter(7, "FieldName", "parametre_adi");
        builder.AddComponentParameter(8, "Width", "auto");
        builder.AddComponentParameter(9, "DataRowEditorVisible", false);
        builder.AddComponentParameter(10, "TextAlignment", GridTextAlignment.Left);
        builder.CloseComponent();

        builder.OpenComponent<DxGridDataColumn>(11);
        builder.AddComponentParameter(12, "Caption", (string)Localizer["degeri"]);
        builder.AddComponentParameter(13, "FieldName", "deger");
        builder.AddComponentParameter(14, "Width", "auto");
        builder.AddComponentParameter(15, "CellEditTemplate", (RenderFragment<GridDataColumnCellEditTemplateContext>)RenderDegerEditor);
        builder.CloseComponent();
    }

    /// <summary>
    /// The checks run in a fixed order: code "138", the three code lists, "062", "132", then a text
    /// input. Each branch passes its own region sequence (0 to 5) so the differ treats different
    /// editor kinds as distinct. For example, code "005" is in the first list, so a combo with
    /// "Hayır"/"Evet" is drawn. A null parametre_id is mapped to "" for Contains and fails every
    /// equality check, so it gets the text input.
    /// </summary>
    private RenderFragment RenderDegerEditor(GridDataColumnCellEditTemplateContext context) => builder =>
    {
        var model = context.EditModel as ParametreModel;
        if (model.parametre_id == "138")
        {
            RenderComboBox(builder, 0, model, new List<string> { "0", "1" });
            return;
        }
        if (evetHayirParametreleri.Contains(model.parametre_id ?? ""))
        {
            RenderComboBox(builder, 1, model, new List<string> { "Hayır", "Evet" });
            return;
        }
        if (ikiSecenekliParametreler.Contains(model.parametre_id ?? ""))
        {
            RenderComboBox(builder, 2, model, new List<string> { "0", "1" });
            return;
        }
        if (ucSecenekliParametreler.Contains(model.parametre_id ?? ""))
        {
            RenderComboBox(builder, 3, model, new List<string> { "0", "1", "2" });
            return;
        }
        if (model.parametre_id == "062")
        {
            RenderComboBox(builder, 4, model, new List<string> { "0", "1", "2", "3", "4" });
            return;
        }
        if (model.parametre_id == "132")
        {
            // The keys run 0, 1, 2, 5, 6 and the labels are localized. RenderComboBox binds Key as
            // the value and Value as the display text, so deger receives the key string, e.g. "5",
            // not the label.
            var maliyetYontemleri = new Dictionary<string, string>
            {
                { "0", Localizer["fifo"] },
                { "1", Localizer["lifo"] },
                { "2", Localizer["ortalamamaliyet"] },
                { "5", Localizer["sonmaliyet"] },
                { "6", Localizer["tummaliyetler"] }
            };
            RenderComboBox(builder, 5, model, maliyetYontemleri, "Key", "Value");
            return;
        }

        // The fallback editor for any code not matched above, writing the typed text straight into
        // deger.
        builder.OpenComponent<QUAVINEXInput<string>>(6);
        builder.AddComponentParameter(7, "IsGridEditor", true);
        builder.AddComponentParameter(8, "InputGroupType", InputGroupType.Text);
        builder.AddComponentParameter(9, "Value", model.deger);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.deger = value));
        builder.AddComponentParameter(11, "ValueExpression", (Expression<Func<string>>)(() => model.deger));
        builder.CloseComponent();
    };

    /// <summary>
    /// OpenRegion gives the inner sequence numbers their own scope, so every caller can reuse 0 to
    /// 8 under its own outer sequence. ValueFieldName and TextFieldName are set only when passed;
    /// for a plain string list each item is both its value and its text. The value type is string,
    /// so the chosen value is written into deger.
    /// </summary>
    private void RenderComboBox<TData>(RenderTreeBuilder builder, int sequence, ParametreModel model, IEnumerable<TData> data, string valueFieldName = null, string textFieldName = null)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxComboBox<TData, string>>(0);
        builder.AddComponentParameter(1, "CssClass", "fs-6");
        builder.AddComponentParameter(2, "InputCssClass", "fs-6");
        builder.AddComponentParameter(3, "Data", data);
        if (valueFieldName != null)
        {
            builder.AddComponentParameter(4, "ValueFieldName", valueFieldName);
        }
        if (textFieldName != null)
        {
            builder.AddComponentParameter(5, "TextFieldName", textFieldName);
        }
        builder.AddComponentParameter(6, "Value", model.deger);
        builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.deger = value));
        builder.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => model.deger));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
