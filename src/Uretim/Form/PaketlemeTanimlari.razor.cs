/*
 * Renders a card-wrapped grid of packaging definitions, lets permitted users add, edit and delete
 * rows, and plugs the page into the tab layout. The render tree is built by hand: a loading panel
 * wraps the grid, and a message box and toast sit beside it, all captured by reference. After the
 * first render the list is fetched from the API into DataSource, which the grid reads directly.
 * Each save or delete goes to the API first, and DataSource is changed only when the server
 * reports success, so the list mirrors the server's state.
 */
using QUAVINEXModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Models;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Client.Pages.Uretim.Form;
/// <summary>
/// Hosted as a tab page through ITabLayoutPage. DataSource is the single list shared by the grid
/// and the save and delete handlers.
/// </summary>
public class PaketlemeTanimlari : ComponentBase, ITabLayoutPage
{
    [Inject]
    private Microsoft.Extensions.Localization.IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
    [Inject]
    private PermissionManager permissionManager { get; set; }
    [Inject]
    private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject]
    private MessageBoxManager messageBoxManager { get; set; }
    [Inject]
    private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
    [Inject]
    private HttpClient HttpClient { get; set; }
    [Inject]
    private TabLayoutManager TabPageManager { get; set; }
    [Inject]
    private EnumService EnumService { get; set; }
    [Inject]
    private DateTimeService DateTimeService { get; set; }
    [Inject]
    private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }
    [Inject]
    private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject]
    private Client.Services.ParametreService parametreler { get; set; }
    [Inject]
    private NavigationManager Navigation { get; set; }
    [Inject]
    private ShortcutManager ShortcutManager { get; set; }
    [Inject]
    private ApiService Api { get; set; }
    [Inject]
    private LoadingManager LoadingManager { get; set; }
    [Inject]
    private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

    /// <summary>
    /// Starts true so the panel blocks the grid until the first load in OnAfterRenderAsync
    /// finishes.
    /// </summary>
    private bool LoadingPanel { get; set; } = true;
    private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

    /// <summary>
    /// MessageBox and Toast are filled by reference capture during rendering, so they are null
    /// until the first render completes.
    /// </summary>
    private Components.General.MessageBox MessageBox { get; set; }
    private ToastProvider Toast { get; set; }

    /// <summary>
    /// Passed to the grid by reference, so Add, Remove and index assignment here show up in the
    /// grid on its next render.
    /// </summary>
    private List<UretimPaketlemeTanimlariModel> DataSource { get; set; } = new();


    /// <summary>
    /// Replaced by the localized title in OnInitializedAsync before the first render.
    /// </summary>
    public string Title { get; set; } = "Üretim Paketleme Tanımları";
    public string Id { get; set; } = "uretim_paketleme_tanimlari";


    /// <summary>
    /// Set by reference capture in BuildGrid. Handlers cast it to DxGrid, and that cast throws if
    /// the captured component is not one.
    /// </summary>
    private Components.General.GridView grid { get; set; }

    /// <summary>
    /// Sequence numbers are fixed constants per call site, which Blazor's diffing needs to match
    /// elements across renders. Nesting: card div, tab-pane div, bordered div, then the loading
    /// panel whose content is the grid.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card mb-2");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "tab-pane fade show active");
        builder.AddAttribute(4, "id", "uretim_statu");
        builder.AddAttribute(5, "role", "tabpanel");
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "border-light flex-row h-100 mx-0 p-3");
        builder.AddAttribute(8, "style", "border-start-start-radius: 0px;");
        builder.OpenComponent<LoadingPanelComponent>(9);
        builder.AddComponentParameter(10, "IsContentBlocked", true);
        builder.AddComponentParameter(11, "ApplyBackgroundShading", true);
        builder.AddComponentParameter(12, "IndicatorAreaVisible", false);
        builder.AddComponentParameter(13, "Text", (string)Localizer["yukleniyor"]);
        builder.AddComponentParameter(14, "ZIndex", (int?)10);
        builder.AddComponentParameter(15, "Visible", LoadingPanel);
        // Two-way binds Visible so the panel's own changes flow back into LoadingPanel.
        builder.AddComponentParameter(16, "VisibleChanged", EventCallback.Factory.Create<bool>(this, value => LoadingPanel = value));
        builder.AddComponentParameter(17, "ChildContent", (RenderFragment)BuildGrid);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Rendered outside the card so both exist even while the loading panel covers the grid.
        builder.OpenComponent<Components.General.MessageBox>(18);
        builder.AddComponentReferenceCapture(19, value => MessageBox = (Components.General.MessageBox)value);
        builder.CloseComponent();

        builder.OpenComponent<ToastProvider>(20);
        builder.AddComponentReferenceCapture(21, value => Toast = (ToastProvider)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// A separate render fragment, so its sequence numbers restart at 0 without clashing with
    /// BuildRenderTree.
    /// </summary>
    private void BuildGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Components.General.GridView>(0);
        builder.AddComponentParameter(1, "Data", (object)DataSource);
        builder.AddComponentParameter(2, "AllowSelectRowByClick", true);
        builder.AddComponentParameter(3, "ShowFilterRow", true);
        builder.AddComponentParameter(4, "style", "height: calc(100vh - 100px);");
        builder.AddComponentParameter(5, "TextWrapEnabled", false);
        builder.AddComponentParameter(6, "ValidationEnabled", false);
        builder.AddComponentParameter(7, "CustomizeEditModel", EventCallback.Factory.Create<GridCustomizeEditModelEventArgs>(this, Grid_CustomizeEditModel));
        builder.AddComponentParameter(8, "EditModelSaving", EventCallback.Factory.Create<GridEditModelSavingEventArgs>(this, Grid_EditModelSaving));
        // Edits happen inline in the row, which is where the command column's CellEditTemplate
        // appears.
        builder.AddComponentParameter(9, "EditMode", GridEditMode.EditRow);
        builder.AddComponentParameter(10, "Columns", (RenderFragment)BuildColumns);
        builder.AddComponentReferenceCapture(11, value => grid = (Components.General.GridView)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Emits one command column with sequences 0–4, then four data columns with sequences 5–8, so
    /// the numbers keep rising across siblings.
    /// </summary>
    private void BuildColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxGridCommandColumn>(0);
        builder.AddComponentParameter(1, "Width", "80px");
        // The add icon appears in the header only when the user holds the add permission. Edit and
        // delete icons in each cell are gated the same way.
        builder.AddComponentParameter(2, "HeaderTemplate", (RenderFragment<GridCommandColumnHeaderTemplateContext>)(context => header =>
        {
            if (permissionManager.HasPermission("Uretim.PaketlemeTuru.Ekle"))
                AddIconLink(header, 0, "fa-plus", () => ((DevExpress.Blazor.DxGrid)grid)?.StartEditNewRowAsync());
        }));
        builder.AddComponentParameter(3, "CellDisplayTemplate", (RenderFragment<GridCommandColumnCellDisplayTemplateContext>)(context => cell =>
        {
            if (permissionManager.HasPermission("Uretim.PaketlemeTuru.Duzenle"))
                AddIconLink(cell, 0, "fa-pen", () => ((DevExpress.Blazor.DxGrid)grid)?.StartEditRowAsync(context.VisibleIndex));
            if (permissionManager.HasPermission("Uretim.PaketlemeTuru.Sil"))
                AddIconLink(cell, 1, "fa-trash-alt", () => DeleteItem(context.VisibleIndex));
        }));
        builder.AddComponentParameter(4, "CellEditTemplate", (RenderFragment<GridCommandColumnCellEditTemplateContext>)(context => cell =>
        {
            // After saving, waits briefly and checks whether the grid is still editing. That
            // happens when Grid_EditModelSaving set e.Cancel, and the editor then stays open for
            // correction. Otherwise it opens a fresh new row, so saving an existing row also leads
            // into adding another.
            AddIconLink(cell, 0, "fa-save", async () =>
            {
                await ((DevExpress.Blazor.DxGrid)grid)?.SaveChangesAsync();
                await Task.Delay(10);
                if (((DevExpress.Blazor.DxGrid)grid)?.IsEditing() == true)
                    return;
                await ((DevExpress.Blazor.DxGrid)grid)?.StartEditNewRowAsync();
            });
            // Discards the pending edit without calling the API, so DataSource stays unchanged.
            AddIconLink(cell, 1, "fa-times", () => ((DevExpress.Blazor.DxGrid)grid)?.CancelEditAsync());
        }));
        builder.CloseComponent();

        // The id column is hidden and has no editor. The server assigns ids, as
        // Grid_EditModelSaving shows.
        AddDataColumn(builder, 5, "id", false);
        AddDataColumn(builder, 6, "adi");
        AddDataColumn(builder, 7, "barkod");
        AddDataColumn(builder, 8, "birim");
    }

    /// <summary>
    /// OpenRegion gives each link its own sequence scope, so the inner numbers 0–4 can repeat
    /// across links. The sequence argument only orders the links among their siblings.
    /// </summary>
    private void AddIconLink(RenderTreeBuilder builder, int sequence, string icon, Func<Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "style", "text-decoration: none;");
        builder.AddAttribute(2, "class", "cursor-pointer");
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddMarkupContent(4, $"<i class=\"text-primary fas {icon} user-select-none fs-1\"></i>");
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// fieldName is both the localization key for the caption and the model property the column
    /// binds to. With visible false the column and its row editor are hidden. Skipping sequences 3
    /// and 4 is allowed because the numbers still increase.
    /// </summary>
    private void AddDataColumn(RenderTreeBuilder builder, int sequence, string fieldName, bool visible = true)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DxGridDataColumn>(0);
        builder.AddComponentParameter(1, "Caption", (string)Localizer[fieldName]);
        builder.AddComponentParameter(2, "FieldName", fieldName);
        if (!visible)
        {
            builder.AddComponentParameter(3, "DataRowEditorVisible", false);
            builder.AddComponentParameter(4, "Visible", false);
        }
        builder.AddComponentParameter(5, "Width", "auto");
        builder.AddComponentParameter(6, "MinWidth", 100);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// On first render only, shows the panel and fetches the list. Success needs both HTTP 200 and
    /// a DURUM equal to the BASARILI message. A null ICERIK becomes an empty list. Any other
    /// outcome keeps the empty list and shows a toast. Toast exists by then because the reference
    /// was captured during the first render.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            LoadingPanel = true;
            StateHasChanged();

            RequestResultModel<List<UretimPaketlemeTanimlariModel>> liste = Api.Send<List<UretimPaketlemeTanimlariModel>>(EndPoints.UretimPaketlemeTanimlariGetList);
            if (liste.Status == System.Net.HttpStatusCode.OK && liste.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                DataSource = liste.Response.ICERIK ?? new List<UretimPaketlemeTanimlariModel>();
            }
            else
            {
                Toast?.ShowError(Localizer["verilergetirilemedilutfendahasonratekrardeneyiniz"]);
            }

            LoadingPanel = false;
            StateHasChanged();
        }
        return base.OnAfterRenderAsync(firstRender);
    }

    /// <summary>
    /// Runs when the grid saves its edit model. New rows go to the insert endpoint and existing
    /// rows to update. On failure e.Cancel keeps the editor open, and the server's MESAJ is
    /// preferred over the localized fallback text.
    /// </summary>
    private async Task Grid_EditModelSaving(GridEditModelSavingEventArgs e)
    {
        UretimPaketlemeTanimlariModel model = (UretimPaketlemeTanimlariModel)e.EditModel;

        if (e.IsNew)
        {
            RequestResultModel<int> result = Api.Send<int>(EndPoints.UretimPaketlemeTanimlariInsert, model);
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // The insert response carries the new id, and it is stored on the model before the
                // model joins DataSource so later update and delete calls can use it.
                model.id = result.Response.ICERIK;
                DataSource.Add(model);
            }
            else
            {
                e.Cancel = true;
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["kayitisleminizyapilamadtelfendahasonratekrardeneyiniz"]);
            }
        }
        else
        {
            RequestResultModel<bool> result = Api.Send<bool>(EndPoints.UretimPaketlemeTanimlariUpdate, model);
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                // Relies on e.DataItem being the same instance held in DataSource. If IndexOf
                // returns -1, the list indexer throws.
                DataSource[DataSource.IndexOf(e.DataItem as UretimPaketlemeTanimlariModel)] = model;
            }
            else
            {
                e.Cancel = true;
                Toast?.ShowError(result.Response?.MESAJ ?? Localizer["guncellemeisleminizyapilamadtelfendahasonratekrardeneyiniz"]);
            }
        }
    }


    /// <summary>
    /// Only an explicit No aborts; any other dialog result goes on to delete. The visible index is
    /// mapped to the data item through the grid, so filtered rows resolve correctly. The row is
    /// removed locally only when the response also carries ICERIK true.
    /// </summary>
    protected virtual async Task DeleteItem(int index)
    {
        DialogResult answer = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

        if (answer == DialogResult.No)
            return;

        UretimPaketlemeTanimlariModel model = ((DevExpress.Blazor.DxGrid)grid)?.GetDataItem(index) as UretimPaketlemeTanimlariModel;

        if (model != null)
        {
            // The id is sent as a name/value pair rather than as a model body.
            RequestResultModel<bool> dResult = Api.Send<bool>(EndPoints.UretimPaketlemeTanimlariDelete, ("id", model.id.ToString()!));
            if (dResult.Status == System.Net.HttpStatusCode.OK && dResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && (dResult.Response?.ICERIK ?? false))
            {
                DataSource.Remove(model);
            }
            else
            {
                Toast?.ShowError(dResult.Response?.MESAJ ?? Localizer["statusilirirkenhataolustu"]);
            }
        }
    }

    protected virtual void Grid_CustomizeEditModel(GridCustomizeEditModelEventArgs e)
    {
        if (e.IsNew)
        {
            UretimPaketlemeTanimlariModel model = (UretimPaketlemeTanimlariModel)e.EditModel;
        }
    }


    #region ITabLayoutPage

    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    /// <summary>
    /// Always true, and it has no setter.
    /// </summary>
    public bool SinglePage { get => true; }
    public TabPageFooterType FooterType { get; set; }
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public Dictionary<string, object> PageParameters { get; set; }
    /// <summary>
    /// Backed by _footerFragment, which nothing else in this class reads or sets.
    /// </summary>
    public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
    public bool FromPopup { get; set; }

    /// <summary>
    /// Not : Kullanılmıyor ancak implements ettiğimiz için Dispose fonksiyonunu bozmamak adına eklenmiştir.
    /// </summary>
    public void Dispose()
    {
        //Kullanılmıyor
    }

    #endregion

    /// <summary>
    /// Runs before the first render, so the tab shows the localized title from the start.
    /// </summary>
    protected async override Task OnInitializedAsync()
    {
        Title = Localizer["uretimpaketlemetanimlari"];
        await base.OnInitializedAsync();
    }


}
