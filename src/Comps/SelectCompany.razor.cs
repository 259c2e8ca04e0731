/*
 * Shows a modal dialog for picking a database and one of its companies from a two-level tree, and
 * returns the pair as a nullable tuple. Show copies and sorts the given login list, builds the
 * tree nodes, opens the popup and awaits WaitAsync. Close hides the popup and hands its value to
 * EndWait. When the popup appears, PopupShown reads the stored db-id and firm-id from the session
 * manager and expands and selects that node, or else the first company. The Init flag stops the
 * tree's SelectionChanged from closing the dialog during that preselection. A search box filters
 * databases by name, and clicking a company node or pressing Enter closes the dialog with the
 * current choice.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.InputGroups;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Client.Pages.Comps;

/// <summary>
/// The dialog's result type is a nullable (dbId, compId) pair, where null means the user cancelled
/// or made no choice.
/// </summary>
public class SelectCompany : DialogComponent<(int dbId, int compId)?>
{
#pragma warning disable
    [Inject] private Client.Components.Interface.ITabLayoutSessionManager sessionManager { get; set; }
    [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] private PermissionManager permissionManager { get; set; }
    [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
    [Inject] private MessageBoxManager messageBoxManager { get; set; }
    [Inject] private AuthenticationStateProvider authProvider { get; set; }
    [Inject] private HttpClient HttpClient { get; set; }
    [Inject] private TabLayoutManager TabPageManager { get; set; }
    [Inject] private EnumService EnumService { get; set; }
    [Inject] private DateTimeService DateTimeService { get; set; }
    [Inject] private IJSRuntime JsRuntime { get; set; }
    [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
    [Inject] private Client.Services.ParametreService parametreler { get; set; }
    [Inject] private NavigationManager Navigation { get; set; }
    [Inject] private ShortcutManager ShortcutManager { get; set; }
    [Inject] private ApiService Api { get; set; }
    [Inject] private LoadingManager LoadingManager { get; set; }
    [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
    /// <summary>
    /// Holds a sorted copy of the list passed to Show. FilterValueChanged and BeforeExpand read it,
    /// and Show clears it once the dialog closes.
    /// </summary>
    private List<LoginResultModel> Companies { get; set; }
    private List<LoginResultModel> FilteredCompanies { get; set; }
    /// <summary>
    /// Holds the nodes bound to the tree's Data. They are rebuilt on every filter change, and
    /// PopupShown reorders them.
    /// </summary>
    private List<CompanyList> Content { get; set; }
    public string FilterValue { get; set; } = "";
    private Popup popup;
    private string databaseIcon = $"bg-database treeview-icon";
    private string companyIcon = $"bg-company treeview-icon";
    /// <summary>
    /// Stays (0,0) until something is chosen. KeyDown treats a zero in either part as no choice,
    /// and Show turns (0,0) into null.
    /// </summary>
    private (int dbId, int compId) selected = default;
    /// <summary>
    /// Is false while PopupShown preselects a node, so SelectedNode ignores the SelectionChanged
    /// that SelectNode raises instead of closing the dialog at once.
    /// </summary>
    private bool Init { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // These inline style rules size the tree icons and give top-level database rows a shaded,
        // padded box. They also indent company rows and enlarge the text at widths up to 992px.
        builder.AddMarkupContent(0, @"<style>
    .treeview-icon {
        width: 1.1rem;
        height: 1.1rem;
        min-width: 1.1rem;
        min-height: 1.1rem;
        background-size: contain;
        background-position: center;
    }

    .company-tree .dxbl-treeview-item-text {
        font-size: 1.3rem;
        line-height: 2;
        font-weight: 500;
    }

    .company-tree
    .dxbl-treeview-node-level-0
    .dxbl-treeview-item {
        margin-top: 8px;
        padding: 8px 10px;
        background-color: rgba(0,0,0,0.03);
        border-radius: 6px;
    }

    .company-tree
    .dxbl-treeview-node-level-1
    .dxbl-treeview-item {
        padding-left: 24px;
    }

    .company-tree .dxbl-treeview-node-content {
        display: flex;
        align-items: center;
        gap: 6px;
    }
    /* Icon Styles */
    .bg-database {
        background-image: url(""/images/icons/cloud.svg"");
    }

    .bg-company {
        background-image: url(""/images/icons/domain.svg"");
    }
    /* Tablet + Mobil */
    @media (max-width: 992px) {
        .company-tree .dxbl-treeview-item-text {
            font-size: 1.5rem;
            line-height: 2.2;
            font-weight: 600;
        }
    }
</style>
");
        builder.OpenComponent<Popup>(1);
        // PopupShown runs first. OnAfterRenderAsync is then called by hand with true, so the
        // search box takes focus once the popup is visible.
        builder.AddComponentParameter(2, "Shown", EventCallback.Factory.Create<PopupShownEventArgs>(this, async () =>
        {
            await PopupShown();
            await OnAfterRenderAsync(true);
        }));
        // The close button, Escape and outside clicks are all turned off, so the dialog ends only
        // through Close and its result always reaches EndWait.
        builder.AddComponentParameter(3, "ShowCloseButton", false);
        builder.AddComponentParameter(4, "CloseOnEscape", false);
        builder.AddComponentParameter(5, "CloseOnOutsideClick", false);
        builder.AddComponentParameter(6, "HeaderText", (string)Localizer["secimyapiniz"]);
        builder.AddComponentParameter(7, "Width", "auto");
        builder.AddComponentParameter(8, "MinWidth", "25vw");
        builder.AddComponentParameter(9, "MaxHeight", "50vh");
        // The header is rebuilt by hand with its own close button, which calls Close(null) and so
        // acts as a cancel.
        builder.AddAttribute(10, "Header", (RenderFragment<IPopupElementInfo>)(context => header =>
        {
            header.OpenElement(11, "div");
            header.AddAttribute(12, "class", "dxbl-modal-header-default");
            header.OpenElement(13, "span");
            header.AddAttribute(14, "class", "dxbl-modal-title dxbl-text");
            header.AddContent(15, (string)Localizer["secimyapiniz"]);
            header.CloseElement();
            header.OpenElement(17, "button");
            header.AddAttribute(18, "class", "dxbl-btn dxbl-btn-text-secondary dxbl-btn-tool dxbl-popup-header-button");
            header.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Close(null)));
            header.AddMarkupContent(20, "<svg class=\"dxbl-image\" aria-hidden=\"true\" focusable=\"false\"><use href=\"_content/DevExpress.Blazor/dx-blazor-f98cd0f48e.svg#dx-close\"></use></svg>");
            header.CloseElement();
            header.CloseElement();
        }));
        builder.AddAttribute(21, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
        {
            // The search input updates FilterValue on every keystroke because of OnInput. Enter's
            // default action is prevented, so the key goes to KeyDown instead of submitting.
            body.OpenComponent<QUAVINEXInput<string>>(22);
            body.AddAttribute(23, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocus));
            body.AddComponentParameter(24, "InputType", InputGroupType.Search);
            body.AddComponentParameter(25, "Value", FilterValue);
            body.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, s => FilterValueChanged(s)));
            body.AddComponentParameter(27, "BindValueMode", BindValueMode.OnInput);
            body.AddComponentParameter(28, "CssClass", "col-12 align-items-center d-flex p-2");
            body.AddComponentParameter(29, "InputCssClass", "w-100");
            body.AddComponentParameter(30, "LabelCssClass", "d-none");
            body.AddComponentParameter(31, "PreventDefaultKeys", new List<string> { "Enter" });
            body.AddComponentParameter(32, "KeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, async e => await KeyDown(e)));
            body.AddComponentReferenceCapture(33, r => InputRef = (QUAVINEXInput<string>)r);
            body.CloseComponent();
            body.OpenElement(35, "div");
            body.AddAttribute(36, "class", "overflow-auto");
            body.AddAttribute(37, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyDown));
            body.AddEventPreventDefaultAttribute(38, "onkeydown", shouldPreventDefault);
            body.OpenComponent<DxTreeView>(39);
            body.AddComponentParameter(40, "Data", Content);
            body.AddComponentParameter(41, "BeforeExpand", new Action<TreeViewNodeCancelEventArgs>(async e => await BeforeExpand(e)));
            body.AddComponentParameter(42, "ShowFilterPanel", false);
            body.AddComponentParameter(43, "CheckMode", TreeViewCheckMode.Recursive);
            body.AddComponentParameter(44, "CheckAllVisible", false);
            body.AddComponentParameter(45, "AnimationType", LayoutAnimationType.Slide);
            body.AddComponentParameter(46, "AllowSelectNodes", true);
            // Selecting a node goes to SelectedNode, which closes the dialog with that node's ids
            // once Init is true.
            body.AddComponentParameter(47, "SelectionChanged", EventCallback.Factory.Create<TreeViewNodeEventArgs>(this, SelectedNode));
            body.AddComponentParameter(48, "CssClass", "h-300 company-tree");
            body.AddComponentParameter(49, "LoadChildNodesOnDemand", true);
            // These mappings tell the tree which CompanyList properties hold a node's children,
            // text, icon, child flag and selectable and checkable flags.
            body.AddAttribute(50, "DataMappings", (RenderFragment)(mappings =>
            {
                mappings.OpenComponent<DxTreeViewDataMapping>(51);
                mappings.AddComponentParameter(52, "Children", "Content");
                mappings.AddComponentParameter(53, "CssClass", "user-select-none");
                mappings.AddComponentParameter(54, "Text", "Name");
                mappings.AddComponentParameter(55, "AllowCheck", "AllowCheck");
                mappings.AddComponentParameter(56, "AllowSelection", "AllowSelect");
                mappings.AddComponentParameter(57, "IconCssClass", "IconCssClass");
                mappings.AddComponentParameter(58, "HasChildren", "HasChildren");
                mappings.CloseComponent();
            }));
            body.AddComponentReferenceCapture(59, r => treeView = (DxTreeView)r);
            body.CloseComponent();
            body.CloseElement();
        }));
        builder.AddAttribute(60, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
        {
            footer.OpenComponent<DxButton>(61);
            // The submit button closes with whatever selected holds. If nothing was chosen, that
            // is (0,0), which Show reports as null.
            footer.AddComponentParameter(62, "Attributes", new Dictionary<string, object> { { "type", "submit" } });
            footer.AddComponentParameter(63, "Text", (string)Localizer["girisyap"]);
            footer.AddComponentParameter(64, "RenderStyle", ButtonRenderStyle.Primary);
            footer.AddComponentParameter(65, "CssClass", "p-2 px-3 mx-1");
            footer.AddComponentParameter(66, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(selected)));
            footer.CloseComponent();
            footer.OpenComponent<DxButton>(68);
            footer.AddComponentParameter(69, "Text", (string)Localizer["iptalet"]);
            footer.AddComponentParameter(70, "RenderStyle", ButtonRenderStyle.Danger);
            footer.AddComponentParameter(71, "CssClass", "p-2 px-3 mx-1");
            footer.AddComponentParameter(72, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(null)));
            footer.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(73, r => popup = (Popup)r);
        builder.CloseComponent();
    }

    /// <summary>
    /// Hides the popup only if its reference has been captured, then passes the result to EndWait,
    /// which releases the WaitAsync awaited in Show.
    /// </summary>
    public async Task Close((int dbId, int compId)? data)
    {
        if(popup!=null)
            await popup.Close();
        EndWait(data);
    }
    /// <summary>
    /// ToList copies only the outer list. The inner firma lists belong to the caller's objects and
    /// are sorted in place.
    /// </summary>
    public async Task<(int dbId, int compId)?> Show(List<LoginResultModel> compList, int? preSelectDb = null, int? preSelectComp = null)
    {
        Companies = compList.ToList();
        Companies.Sort((left, right) => left.a_adi.CompareTo(right.a_adi));
        // A null company name on the left side is compared as an empty string.
        Companies.ForEach(p1 => p1.firma.Sort((left, right) => (left.a_adi ?? "").CompareTo(right.a_adi)));
        // Builds one database node per entry, with HasChildren set to true and its companies
        // preloaded from firma. Each company node repeats its parent's DatabaseID, so a selection
        // gives both ids.
        Content = Companies.Select(p1 => new CompanyList
        {
            IconCssClass = databaseIcon,
            Name = p1.a_adi,
            DatabaseID = p1.a_id,
            HasChildren = true,           
            Content = p1.firma.Select(fp1 => new CompanyList
            {
                IconCssClass = companyIcon,
                Name = fp1.a_adi,
                AllowSelect = true,
                CompanyID = fp1.a_id,
                DatabaseID = p1.a_id
            }).ToList()
        }).ToList();
        if (popup != null)
            await popup.Show();
        // Execution stays here until Close runs, whether from a button, Enter or a node selection.
        var results = await WaitAsync();
        // Both lists are cleared after closing, so the next Show starts from fresh data. The
        // caller's list is untouched because Companies is a copy.
        Content.Clear();
        Companies.Clear();
        // A cancel yields null, and so does (0,0). For example, pressing the submit button before
        // any selection returns null rather than a zero pair.
        if (results == null || (results.Value.dbId == 0 && results.Value.compId == 0))
            return null;
        return results;
    }
    /// <summary>
    /// Focuses the search box on the first render, but only after the input reference has been
    /// captured.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender && InputRef != null) await InputRef.FocusAsync();
        await base.OnAfterRenderAsync(firstRender);
    }
    private async Task HandleFocus()
    {
        // Calls the page's scrollInputOnMobile script function with the input reference.
        await JsRuntime.InvokeVoidAsync("scrollInputOnMobile", InputRef);
    }
    /// <summary>
    /// Loads children only for a node that has none yet. It finds the database in Companies by
    /// DatabaseID and fetches its companies from AuthGetCompanies.
    /// </summary>
    private async Task BeforeExpand(TreeViewNodeCancelEventArgs e)
    {
        var curNode = (CompanyList)e.NodeInfo.DataItem;
        if (curNode.Content == null || curNode.Content.Count == 0)
        {
            var comp = Companies.FirstOrDefault(l => l.a_id == curNode.DatabaseID);
            var result = ApiHelper.Send<List<CompanyModel>>(EndPoints.AuthGetCompanies, Api.GetCulture(), comp);
            // The fetched list is attached only when the HTTP status is OK, DURUM equals the Ok
            // message and the list is non-empty. Otherwise the node stays empty.
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Ok) && result.Response.ICERIK != null && result.Response.ICERIK.Count > 0)
            {
                var compList = new List<CompanyList>();
                result.Response.ICERIK.ForEach(l => compList.Add(new CompanyList { AllowSelect = true, CompanyID = l.a_id, DatabaseID = comp.a_id, HasChildren = false, Content = null, IconCssClass = companyIcon, Name = l.a_adi }));
                ((CompanyList)e.NodeInfo.DataItem).Content = compList;
                // A re-render is requested only when the tree is expanding the node for display.
                if(e.Reason == NavigationItemStateChangeReason.Expanded)
                    StateHasChanged();
            }
        }
    }
    /// <summary>
    /// Database nodes leave AllowSelect false, so in practice only company nodes reach this handler
    /// with a selection.
    /// </summary>
    private async Task SelectedNode(TreeViewNodeEventArgs e)
    {
        if (e.NodeInfo != null)
        {
            var data = e.NodeInfo.DataItem as CompanyList;

            // This returns before touching selected, so preselection during PopupShown neither
            // closes the dialog nor overwrites the choice it sets.
            if (!Init)
                return;
            if (data != null)
            {
                selected = (data.DatabaseID, data.CompanyID);
                await Close(selected);
            }
        }
    }
    /// <summary>
    /// Matches the text case-insensitively against database names only, and a matching database
    /// keeps all of its companies. For example, "ab" keeps a database named "Cabin" with every
    /// company under it. A null or empty value restores the full list.
    /// </summary>
    private void FilterValueChanged(string value)
    {
        FilterValue = value ?? "";
        if (value != null && value.Length > 0)
        {
            var results = Companies.Where(l => l.a_adi.ToLower().Contains(value.ToLower())).ToList();
            FilteredCompanies = results;

            // The nodes are new objects built from firma, so children attached earlier by
            // BeforeExpand are not carried over.
            Content = FilteredCompanies.Select(p1 => new CompanyList
            {
                IconCssClass = databaseIcon,
                Name = p1.a_adi,
                DatabaseID = p1.a_id,
                HasChildren = true,    
                Content = p1.firma.Select(fp1 => new CompanyList
                {
                    IconCssClass = companyIcon,
                    Name = fp1.a_adi,
                    AllowSelect = true,
                    CompanyID = fp1.a_id,
                    DatabaseID = p1.a_id
                }).ToList()
            }).ToList();
        }
        else
        {
            Content = Companies.Select(p1 => new CompanyList
            {
                IconCssClass = databaseIcon,
                Name = p1.a_adi,
                DatabaseID = p1.a_id,
                HasChildren = true,                
                Content = p1.firma.Select(fp1 => new CompanyList
                {
                    IconCssClass = companyIcon,
                    Name = fp1.a_adi,
                    AllowSelect = true,
                    CompanyID = fp1.a_id,
                    DatabaseID = p1.a_id
                }).ToList()
            }).ToList();
        }
    }
    /// <summary>
    /// Reads the last database and company ids stored under db-id and firm-id.
    /// </summary>
    private async Task PopupShown()
    {
        var dbid = await sessionManager.GetAsync<int?>("db-id");
        var compid = await sessionManager.GetAsync<int?>("firm-id");
        Init = false;
        // If either stored id is missing, the first database is expanded and its first company
        // selected, provided both exist. If not, nothing is preselected.
        if (dbid == null || compid == null)
        {
            if (Content.Any() && Content[0].Content != null && Content[0].Content.Any())
            {
                var firstDb = Content[0];
                var firstComp = firstDb.Content[0];
                // Rendering and waiting 50 ms gives the tree a chance to show the current nodes
                // before SetNodeExpanded and SelectNode look for them.
                StateHasChanged();
                await Task.Delay(50);
                treeView?.SetNodeExpanded(l => (l.DataItem as CompanyList).DatabaseID == firstDb.DatabaseID, true);
                treeView?.SelectNode(l => (l.DataItem as CompanyList).CompanyID == firstComp.CompanyID && (l.DataItem as CompanyList).DatabaseID == firstDb.DatabaseID);
                selected = new(firstDb.DatabaseID, firstComp.CompanyID);
            }
            Init = true;
            return;
        }
        Init = false;
        // Moves the stored database to the front and keeps the others in order. For example,
        // [A(1), B(2), C(3)] with db-id 2 becomes [B, A, C]. If that database is not in the list,
        // nothing is selected.
        if (Content.Any(l => l.DatabaseID == dbid))
        {
            var matchedDb = Content.First(l => l.DatabaseID == dbid);
            Content = Content.Where(l => l.DatabaseID != dbid).ToList();
            Content.Insert(0, matchedDb);
            StateHasChanged();
            await Task.Delay(50);
            treeView?.SetNodeExpanded(l => (l.DataItem as CompanyList).DatabaseID == dbid , true);
            treeView?.SelectNode(l => (l.DataItem as CompanyList).CompanyID == compid && (l.DataItem as CompanyList).DatabaseID == dbid);
            selected = new(dbid.Value, compid.Value);
        }
        // From here on, a user's node selection closes the dialog.
        Init = true;
    }
    private DxTreeView treeView;
    /// <summary>
    /// This is the node model for the tree. Database nodes carry a DatabaseID with CompanyID left
    /// at 0, while company nodes carry both ids.
    /// </summary>
    public class CompanyList
    {
        public int DatabaseID { get; set; }
        public int CompanyID { get; set; }
        /// <summary>
        /// Always false, so no checkboxes appear even though the tree uses recursive check mode.
        /// </summary>
        public bool AllowCheck { get => false; }
        public bool HasChildren { get; set; }
        public bool AllowSelect { get; init; }
        public string Name { get; init; }
        public string IconCssClass { get; init; }
        public List<CompanyList> Content { get; set; }
    }
    private QUAVINEXInput<string> InputRef;
    private bool shouldPreventDefault;

    /// <summary>
    /// When Enter is pressed and both ids are non-zero, the dialog closes with the current
    /// selection. Every other key, or Enter with no choice, does nothing.
    /// </summary>
    protected virtual Task KeyDown(KeyboardEventArgs e)
    {
        if (e.Key == "Enter")
        {
            if(selected.dbId != 0 && selected.compId != 0)
                return Close(selected);
        }
        return Task.CompletedTask;
    }
}
