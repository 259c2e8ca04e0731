/*
 * Defines a Blazor tab page that gathers filters for a cash register totals report, posts them to
 * the API and opens the result as a report tab. OnInitializedAsync loads the branch and register
 * lists and sets default dates. It also builds the sort and type option dictionaries and the
 * footer with Print and Close buttons. BuildRenderTree places four filter controls inside a
 * RaporComponent and keeps a reference to that component. Every control writes into one shared
 * request model. ClickedPrintButton sends that model and, on success with output type 1, opens a
 * RaporAc tab with the data and closes this page.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.FinansYonetimi;
using QUAVINEXModels.Models.GirisCikis;
using QUAVINEXModels.Models.Rapor;
using QUAVINEXModels.Models.Raporlar;
using QUAVINEXModels.Utilities;
using Client.Comps;
using Client.Components;
using Client.Components.FilterComponent;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Pages.Rapor;
using Client.Pages.SatisDagitim.Fatura.Raporlar;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data;
using System.IdentityModel.Tokens.Jwt;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Security.Claims;
using Starterkit._keenthemes.libs;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Client.Pages.FinansYonetimi.Kasa.Raporlar;

/// <summary>
/// Implements ITabLayoutPage so a tab layout can host it, expose its footer and pass popup
/// selections to it; Dispose has no body.
/// </summary>
public class KasaToplamlariRapor : ComponentBase, ITabLayoutPage, IDisposable
{
    #region Injectables
    [Inject]
    private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources {  get; set; }
   [Inject]
    MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }

    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject]
    ParametreService parametreler { get; set; }
    [Inject]
    private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }

    [Inject] private IKTTheme KTTheme { get; set; }

    #endregion
    #region Properties
    /// <summary>
    /// The single request object behind all filters; the combo boxes, dropdowns and selection
    /// properties write into it, and ClickedPrintButton posts it as it stands.
    /// </summary>
    KasaEkstreRaporuRequestModel model { get; set; } = new KasaEkstreRaporuRequestModel();
    /// <summary>
    /// Filled in OnInitializedAsync; its keys are the values stored in model.Siralaam, and
    /// GetSiralamaText maps them back to text.
    /// </summary>
    Dictionary<int, string> Filtre_Siralama { get; set; } = new Dictionary<int, string>();
    /// <summary>
    /// Filled in OnInitializedAsync; its keys are the values stored in model.Tur.
    /// </summary>
    Dictionary<int, string> Filtre_Tur { get; set; } = new Dictionary<int, string>();
    protected List<KasaModel> Filter_KasaList { get; set; } = new List<KasaModel>();
    protected List<SubeModel> Filter_SubeList { get; set; } = new List<SubeModel>();
    /// <summary>
    /// Passed to RaporComponent as ReportId in BuildRenderTree.
    /// </summary>
    public int reportId { get; set; } = 72;
    private List<SubeModel> SubeList { get; set; } = new();
    private List<KasaModel> KasaList { get; set; } = new();
    private GridView grid { get; set; }
    public string Title { get; set; } = "Kasa Toplamları Raporu";
    public string Id { get; set; } = "kasa_toplamlari_raporu";
    public TabPageFooterType FooterType { get; set; } = TabPageFooterType.PopupSelectButtons;
    public Dictionary<string, object> PageParameters { get; set; } = new Dictionary<string, object>();
    /// <summary>
    /// Callbacks run by OnPopupItemSelected and emptied afterwards or by
    /// ClearPopupSelectedFunctions.
    /// </summary>
    public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new List<Func<object, Task>>();

    /// <summary>
    /// Shows the selection as branch objects, built by matching SubeList ids against model.Subeler.
    /// The setter stores only the ids, and only when it gets an IEnumerable&lt;SubeModel&gt;. Any
    /// other value leaves the selection as it was but still triggers a re-render.
    /// </summary>
    public object selectedsubelist
    {
        get
        {
            return SubeList.Where(l => model.Subeler.Contains(l.id)).Cast<object>().ToList();
        }
        set
        {
            if (value is IEnumerable<SubeModel> secilenSubeler)
            {
                model.Subeler = secilenSubeler.Select(l => l.id).ToList();
            }
            StateHasChanged();
        }
    }

    /// <summary>
    /// Works like selectedsubelist, but for registers: KasaList is matched against model.Kasalar.
    /// </summary>
    public object selectedkasalist
    {
        get
        {
            return KasaList.Where(l => model.Kasalar.Contains(l.id)).Cast<object>().ToList();
        }
        set
        {
            if (value is IEnumerable<KasaModel> secilenKasalar)
            {
                model.Kasalar = secilenKasalar.Select(l => l.id).ToList();
            }
            StateHasChanged();
        }
    }

    #region Popups

    Popup HeaderColumnSettingPopup { get; set; }

    #endregion

    #region Report Rendering
    private Dictionary<int, string> exportTypes = new Dictionary<int, string>()
    {
        { 1, "PDF" },
        { 2, "Excel" },
    };

    #endregion
    RaporComponent raporComponent { get; set; }
    /// <summary>
    /// Set in OnInitializedAsync and exposed through FooterFragment so the tab layout can render
    /// the Print and Close buttons.
    /// </summary>
    private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;
    #endregion
    #region Events
    /// <summary>
    /// Reloads both lists and fills any null or empty selection with every id. With no explicit
    /// choice, the request then covers all branches and registers.
    /// </summary>
    public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
    {
        SubeList = ApiManager.GetSubeList(Api);
        KasaList = ApiManager.GetKasaList(Api);

        // Eğer Subeler null veya boş ise tüm şubeleri dahil et
        if (model.Subeler == null || !model.Subeler.Any())
        {
            // Example: with branches 1, 2 and 3 loaded and nothing selected, Subeler becomes [1,
            // 2, 3], and the dropdown shows all three as selected.
            model.Subeler = SubeList.Select(s => s.id).ToList();
        }

        // Eğer Kasalar null veya boş ise tüm kasaları dahil et
        if (model.Kasalar == null || !model.Kasalar.Any())
        {
            model.Kasalar = KasaList.Select(k => k.id).ToList();
        }

        StateHasChanged();
    }


    /// <summary>
    /// Runs after the first render, when AddComponentReferenceCapture has filled raporComponent.
    /// That lets it set output type 1, the value ClickedPrintButton checks before opening the
    /// report tab.
    /// </summary>
    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            if (raporComponent != null)
            {
                raporComponent.ciktitipi = 1;
            }
            // Re-renders so RaporComponent shows the output type set just above.
            StateHasChanged();
        }
        base.OnAfterRender(firstRender);
    }



    /// <summary>
    /// Needs raporComponent to be set, which happens once the page has rendered. The report choice
    /// is read from it before the API call.
    /// </summary>
    protected virtual async Task ClickedPrintButton()
    {
        await LoadingManager.Show();
        var rapor = this.raporComponent.rapor;
        // Send is called without await, so the loading indicator stays up until the response is
        // back.
        var result = Api.Send<KasaToplamRaporuModel>(EndPoints.KasaToplamlariRaporuGet, this.model);
        await LoadingManager.Hide();
        if (result.Status == System.Net.HttpStatusCode.OK)
        {

            // Success needs an HTTP OK, a DURUM equal to the success message of NUMARATOR.Basarili
            // and a non-null ICERIK. Anything else falls through to the Hide call below.
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && result.Response.ICERIK != null)
            {

                // Only output type 1 opens a tab; for any other type the method returns without
                // showing anything.
                if (raporComponent.ciktitipi == 1)
                {
                    var tabLayout = TabPageManager.GetTabLayout();
                    if (tabLayout != null)
                    {
                        // RaporAc receives the single result object wrapped in a one-item list as
                        // its data source.
                        var childPageParameters = new List<KasaToplamRaporuModel>() { result.Response.ICERIK };
                        // Also passes the report chosen in RaporComponent, the model type used to
                        // read the data, and whether to open the report in a new browser tab.
                        await tabLayout.OpenPage<Client.Pages.Rapor.RaporAc>(("DataSource", childPageParameters), ("SelectResult", rapor), ("Type", typeof(KasaToplamRaporuModel)), ("OpenInNewTab", raporComponent.tarayicidaac));

                        // Closes this filter page only after the report page has opened.
                        await tabLayout.ClosePage(this, true);
                    }
                }
                return;
            }
        }
        await LoadingManager.Hide();

    }

    /// <summary>
    /// Sequence numbers restart at 0 inside each nested lambda because each builder numbers its own
    /// frames. Numbers in one builder must stay fixed and unique so Blazor can diff renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Lays out the filters as two rows of two col-6 cells: sort order and type in the first
        // row, branches and registers in the second.
        RenderFragment filtreler = builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column gap-3 w-100");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row g-3");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-6");
            builder.OpenComponent<CustomFilterComponent<int?>>(6);
            builder.AddComponentParameter(7, "Caption", Localizer["siralama"].Value);
            builder.AddComponentParameter(8, "UseHeaderText", true);
            // Recomputed on every render, so the header follows the current model.Siralaam.
            builder.AddComponentParameter(9, "HeaderText", GetSiralamaText());
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(siralamaBuilder =>
            {
                siralamaBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(0);
                siralamaBuilder.AddComponentParameter(1, "AllowSearch", false);
                siralamaBuilder.AddComponentParameter(2, "DivCssClass", "w-100");
                siralamaBuilder.AddComponentParameter(3, "LabelCssClass", "d-none");
                siralamaBuilder.AddComponentParameter(4, "TextFieldName", "Value");
                siralamaBuilder.AddComponentParameter(5, "ValueFieldName", "Key");
                siralamaBuilder.AddComponentParameter(6, "Data", Filtre_Siralama);
                siralamaBuilder.AddComponentParameter(7, "CssClass", "w-100 p-2 form-control d-flex");
                siralamaBuilder.AddComponentParameter(8, "Value", model.Siralaam);
                // The callback writes straight into the model; ValueExpression names the bound
                // property for the input.
                siralamaBuilder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => model.Siralaam = value));
                siralamaBuilder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => model.Siralaam));
                siralamaBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-6");
            builder.OpenComponent<CustomFilterComponent<int?>>(13);
            builder.AddComponentParameter(14, "Caption", Localizer["turu"].Value);
            builder.AddComponentParameter(15, "UseHeaderText", true);
            // Empty when model.Tur is 0, because GetTurText treats 0 as no selection.
            builder.AddComponentParameter(16, "HeaderText", GetTurText());
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(turBuilder =>
            {
                turBuilder.OpenComponent<ComboBoxInput<KeyValuePair<int, string>, int>>(0);
                turBuilder.AddComponentParameter(1, "AllowSearch", false);
                turBuilder.AddComponentParameter(2, "DivCssClass", "w-100");
                turBuilder.AddComponentParameter(3, "LabelCssClass", "d-none");
                turBuilder.AddComponentParameter(4, "TextFieldName", "Value");
                turBuilder.AddComponentParameter(5, "ValueFieldName", "Key");
                turBuilder.AddComponentParameter(6, "Data", Filtre_Tur);
                turBuilder.AddComponentParameter(7, "CssClass", "w-100 p-2 form-control d-flex");
                turBuilder.AddComponentParameter(8, "Value", model.Tur);
                turBuilder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => model.Tur = value));
                turBuilder.AddComponentParameter(10, "ValueExpression", (Expression<Func<int>>)(() => model.Tur));
                turBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row g-3");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-6");
            builder.OpenComponent<CustomFilterComponent<int>>(22);
            builder.AddComponentParameter(23, "Caption", Localizer["sube"].Value);
            builder.AddComponentParameter(24, "UseHeaderText", true);
            // Lists the names of the selected branches, joined by commas.
            builder.AddComponentParameter(25, "HeaderText", GetSelectedSubeNames());
            builder.AddAttribute(26, "ChildContent", (RenderFragment)(subeBuilder =>
            {
                subeBuilder.OpenComponent<QuavinexDropdownBox<SubeModel>>(0);
                subeBuilder.AddComponentParameter(1, "ValueFieldName", "id");
                subeBuilder.AddComponentParameter(2, "TextFieldName", "adi");
                subeBuilder.AddComponentParameter(3, "ListBoxData", SubeList);
                subeBuilder.AddComponentParameter(4, "SelectedValues", GetSelectedSubeList());
                // Virtual rendering starts above 50 items: 51 branches are virtualized, 50 are all
                // rendered.
                subeBuilder.AddComponentParameter(5, "ListboxRenderMode", SubeList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                subeBuilder.AddComponentParameter(6, "SelectionMode", ListBoxSelectionMode.Multiple);
                // Only a value that is an IEnumerable<SubeModel> changes the stored ids; see
                // OnSubeSelectionChanged.
                subeBuilder.AddComponentParameter(7, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, OnSubeSelectionChanged));
                subeBuilder.AddComponentParameter(8, "CloseOnSelected", false);
                subeBuilder.AddComponentParameter(9, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                subeBuilder.AddComponentParameter(10, "ShowDropdownButton", true);
                subeBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col-6");
            builder.OpenComponent<CustomFilterComponent<int>>(29);
            builder.AddComponentParameter(30, "Caption", Localizer["kasa"].Value);
            builder.AddComponentParameter(31, "UseHeaderText", true);
            builder.AddComponentParameter(32, "HeaderText", GetSelectedKasaNames());
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(kasaBuilder =>
            {
                kasaBuilder.OpenComponent<QuavinexDropdownBox<KasaModel>>(0);
                kasaBuilder.AddComponentParameter(1, "ValueFieldName", "id");
                kasaBuilder.AddComponentParameter(2, "TextFieldName", "adi");
                kasaBuilder.AddComponentParameter(3, "ListBoxData", KasaList);
                kasaBuilder.AddComponentParameter(4, "SelectedValues", GetSelectedKasaList());
                // Same 50-item threshold as the branch list.
                kasaBuilder.AddComponentParameter(5, "ListboxRenderMode", KasaList.Count > 50 ? ListRenderMode.Virtual : ListRenderMode.Entire);
                kasaBuilder.AddComponentParameter(6, "SelectionMode", ListBoxSelectionMode.Multiple);
                kasaBuilder.AddComponentParameter(7, "SelectedValuesChanged", EventCallback.Factory.Create<object>(this, OnKasaSelectionChanged));
                kasaBuilder.AddComponentParameter(8, "CloseOnSelected", false);
                kasaBuilder.AddComponentParameter(9, "DropdownBoxCssClass", "me-2 form-control p-2 d-flex w-100");
                kasaBuilder.AddComponentParameter(10, "ShowDropdownButton", true);
                kasaBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();

            builder.CloseElement();
        };

        // Passes the shared model, the page Id and reportId to RaporComponent, with the filters as
        // its child content.
        __builder.OpenComponent<RaporComponent>(0);
        __builder.AddComponentParameter(1, "Model", model);
        __builder.AddComponentParameter(2, "PageName", Id);
        __builder.AddComponentParameter(3, "ReportId", reportId);
        // Only PDF is offered here.
        __builder.AddComponentParameter(4, "ExportTypes", new Dictionary<int, string>() { { 1, "PDF" } });
        __builder.AddAttribute(5, "ChildContent", filtreler);
        // raporComponent stays null until this capture runs during rendering.
        __builder.AddComponentReferenceCapture(6, value => raporComponent = (RaporComponent)value);
        __builder.CloseComponent();
    }


    #endregion
    #region Models    
    public ITabLayoutPage Parent { get; set; }
    public Guid GUID { get; set; }
    /// <summary>
    /// Always true for this page.
    /// </summary>
    public bool SinglePage => true;
    public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
    public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
    {
        get
        {
            return _footerFragment;
        }
        set { _footerFragment = value; }
    }
    public bool FromPopup { get; set; }

    public async Task ClearPopupSelectedFunctions()
    {
        PageSelectBox_PopupSelectFunctions.Clear();
    }
    /// <summary>
    /// Runs each registered callback in order with the selected data, then clears the list so each
    /// callback fires once.
    /// </summary>
    public async Task OnPopupItemSelected<TData>(TData data)
    {
        foreach (var f in PageSelectBox_PopupSelectFunctions)
        {
            await f.Invoke(data);
        }
        PageSelectBox_PopupSelectFunctions.Clear();
    }
    #endregion
    #region OnLoad
    /// <summary>
    /// The lists are loaded only if they are still empty, so lists already filled by OnCreatingPage
    /// are not fetched again.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (!SubeList.Any())
        {
            SubeList = ApiManager.GetSubeList(Api);

        }
        if (!KasaList.Any())
        {
            KasaList = ApiManager.GetKasaList(Api);

        }
        // Makes sure both id lists exist, so the selection getters and Contains calls never see
        // null.
        model.Subeler ??= new();
        model.Kasalar ??= new();



        Title = Localizer["kasatoplamlariraporu"];
        Filter_KasaList = ApiManager.GetKasaList(Api);
        Filter_SubeList = ApiManager.GetSubeList(Api);

        // Defaults apply only while the dates are unset: with today as the 31st, the range becomes
        // the 1st to the 31st.
        if (model.Baslangic_Tarihi == default) model.Baslangic_Tarihi = DateTime.Today.AddDays(-30);
        if (model.Bitis_Tarihi == default) model.Bitis_Tarihi = DateTime.Today;


        // Keys 1 and 2; a Siralaam of 0 matches neither and leaves the header text empty.
        Filtre_Siralama = new Dictionary<int, string>
        {
            { 1, Localizer["tarihegore"] },
            { 2, Localizer["islemturunegore"] }
        };

        // Key 0 means all types. Because GetTurText skips 0, this option shows no header text even
        // when it is selected.
        Filtre_Tur = new Dictionary<int, string>
        {
            { 0, Localizer["tumu"] },
            { 1, Localizer["borclu"] },
            { 2, Localizer["alacakli"] },
            { 3, Localizer["bakiyesiz"] }
        };

        // The footer holds Print, which runs ClickedPrintButton, and Close, which closes this page
        // through the tab layout.
        _footerFragment = context => footerBuilder =>
        {
            footerBuilder.OpenElement(0, "div");
            footerBuilder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

            footerBuilder.OpenComponent<QuavinexTooltipButton>(2);
            footerBuilder.AddComponentParameter(3, "Text", Localizer["yazdir"].Value);
            footerBuilder.AddComponentParameter(4, "TooltipText", Localizer["yazdir"].Value);
            footerBuilder.AddComponentParameter(5, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
            footerBuilder.AddComponentParameter(6, "IconCssClass", "fas fa-print");
            footerBuilder.AddComponentParameter(7, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClickedPrintButton()));
            footerBuilder.CloseComponent();

            footerBuilder.OpenComponent<QuavinexTooltipButton>(8);
            footerBuilder.AddComponentParameter(9, "Text", Localizer["kapat"].Value);
            footerBuilder.AddComponentParameter(10, "TooltipText", Localizer["kapat"].Value);
            footerBuilder.AddComponentParameter(11, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
            footerBuilder.AddComponentParameter(12, "IconCssClass", "fas fa-times");
            // Does nothing when there is no tab layout.
            footerBuilder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () => { var layout = TabPageManager.GetTabLayout(); if (layout != null) { await layout.ClosePage(this, true); } }));
            footerBuilder.CloseComponent();

            footerBuilder.CloseElement();
        };
    }

    #endregion

    /// <summary>
    /// Returns the localized label for the chosen sort key. It returns an empty string for 0 or for
    /// a key that is not in Filtre_Siralama.
    /// </summary>
    private string GetSiralamaText()
    {
        if (model.Siralaam != 0 && Filtre_Siralama.TryGetValue(model.Siralaam, out var text))
        {
            return text;
        }
        return string.Empty;
    }

    private string GetTurText()
    {
        // Zero counts as no choice even though Filtre_Tur contains key 0.
        if (model.Tur != 0 && Filtre_Tur.TryGetValue(model.Tur, out var text))
        {
            return text;
        }
        return string.Empty;
    }

    // Şube seçimi için yardımcı metodlar
    private IEnumerable<SubeModel> GetSelectedSubeList()
    {
        // A null or empty id list gives an empty sequence. Otherwise the result is a lazy filter
        // over SubeList, evaluated again each time it is enumerated.
        if (model.Subeler == null || !model.Subeler.Any())
            return Enumerable.Empty<SubeModel>();
        return SubeList.Where(s => model.Subeler.Contains(s.id));
    }

    /// <summary>
    /// Example: with branches named A and B selected, returns "A, B"; with none selected, returns
    /// an empty string.
    /// </summary>
    private string GetSelectedSubeNames()
    {
        var selectedSubeler = GetSelectedSubeList();
        return string.Join(", ", selectedSubeler.Select(s => s.adi));
    }

    /// <summary>
    /// Ignores values that are not an IEnumerable&lt;SubeModel&gt;, so the selection stays as it
    /// was.
    /// </summary>
    private void OnSubeSelectionChanged(object selectedValues)
    {
        if (selectedValues is IEnumerable<SubeModel> selectedSubeler)
        {
            model.Subeler = selectedSubeler.Select(s => s.id).ToList();
            StateHasChanged();
        }
    }

    // Kasa seçimi için yardımcı metodlar
    private IEnumerable<KasaModel> GetSelectedKasaList()
    {
        // Works like GetSelectedSubeList but over KasaList and model.Kasalar.
        if (model.Kasalar == null || !model.Kasalar.Any())
            return Enumerable.Empty<KasaModel>();
        return KasaList.Where(k => model.Kasalar.Contains(k.id));
    }

    private string GetSelectedKasaNames()
    {
        var selectedKasalar = GetSelectedKasaList();
        // Example: registers named X and Y give "X, Y".
        return string.Join(", ", selectedKasalar.Select(k => k.adi));
    }

    /// <summary>
    /// Ignores values that are not an IEnumerable&lt;KasaModel&gt;.
    /// </summary>
    private void OnKasaSelectionChanged(object selectedValues)
    {
        if (selectedValues is IEnumerable<KasaModel> selectedKasalar)
        {
            model.Kasalar = selectedKasalar.Select(k => k.id).ToList();
            StateHasChanged();
        }
    }

    /// <summary>
    /// Present for IDisposable; there is nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
