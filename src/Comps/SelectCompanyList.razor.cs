/*
 * Shows a modal popup where the user checks companies in a two-level tree of databases and their
 * companies, and returns the checked pairs to the caller awaiting Show. Show loads and sorts the
 * database list from the API, builds the CompanyList tree bound to a DevExpress tree view, opens
 * the popup, and waits on the dialog base until Close ends the wait. While the popup is open,
 * checking nodes rewrites the selected list and typing in the search box rebuilds the tree from
 * the loaded databases. Expanding a database that has no companies fetches them on demand. The
 * login button returns the selection; the header close button and Cancel return null.
 */
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using QUAVINEXModels.Models.Tanimlamalar;
using Client.Pages.Comps;

namespace Client.Pages.Comps
{
    /// <summary>
    /// The dialog's result type is a list of nullable (database id, company id) tuples, and it is
    /// null when the user cancels or closes the popup.
    /// </summary>
    public class SelectCompanyList : DialogComponent<List<(int dbId, int compId)?>>
    {
        [Inject] private ITabLayoutSessionManager sessionManager { get; set; }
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
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree. Show and Close reach the popup
        /// through it, so both need the component to have rendered first.
        /// </summary>
        private Popup popup;

        /// <summary>
        /// Holds the databases loaded by the last Show, each with its firma company list. The
        /// filter and BeforeExpand read from it, and it is cleared once Show returns.
        /// </summary>
        private List<LoginResultModel> Companies { get; set; }
        private List<LoginResultModel> FilteredCompanies { get; set; }
        /// <summary>
        /// Data of the tree view: top-level database nodes whose Content holds their company nodes.
        /// Show and the filter replace it, so the tree re-binds to new node objects.
        /// </summary>
        private List<CompanyList> Content { get; set; }
        public string FilterValue { get; set; } = "";
        private DxTreeView treeView;
        private string databaseIcon = "bg-database treeview-icon";
        private string companyIcon = "bg-company treeview-icon";
        private bool Init { get; set; }
        /// <summary>
        /// Replaced wholesale on every check change and reset at the start of each Show, so a
        /// result never carries picks from an earlier opening.
        /// </summary>
        List<(int dbId, int compId)?> selected = new List<(int dbId, int compId)?>();

        /// <summary>
        /// The popup's header, body and footer are supplied as fragments that ignore their context
        /// argument. The hard-coded sequence numbers are spread across all three builders without
        /// overlap, and each must stay fixed for its line so Blazor's diffing matches elements
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "ShowCloseButton", false);
            builder.AddComponentParameter(2, "CloseOnEscape", false);
            builder.AddComponentParameter(3, "CloseOnOutsideClick", false);
            builder.AddComponentParameter(4, "HeaderText", (string)Localizer["secimyapiniz"]);
            builder.AddComponentParameter(5, "Width", "auto");
            builder.AddComponentParameter(6, "MinWidth", "25vw");
            builder.AddComponentParameter(7, "MaxHeight", "50vh");
            builder.AddAttribute(8, "Header", (RenderFragment<IPopupElementInfo>)(context => RenderHeader));
            builder.AddAttribute(19, "Body", (RenderFragment<IPopupElementInfo>)(context => RenderBody));
            builder.AddAttribute(52, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => RenderFooter));
            builder.AddComponentReferenceCapture(64, value => popup = (Popup)value);
            builder.CloseComponent();
        }

        private void RenderHeader(RenderTreeBuilder header)
        {
            header.OpenElement(9, "div");
            header.AddAttribute(10, "class", "dxbl-modal-header-default");
            header.OpenElement(11, "span");
            header.AddAttribute(12, "class", "dxbl-modal-title dxbl-text");
            header.AddContent(13, (string)Localizer["secimyapiniz"]);
            header.CloseElement();
            header.OpenElement(15, "button");
            header.AddAttribute(16, "class", "dxbl-btn dxbl-btn-text-secondary dxbl-btn-tool dxbl-popup-header-button");
            // Closing through the header button passes null, the same result as Cancel, so callers
            // cannot tell the two apart.
            header.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(null)));
            header.AddMarkupContent(18, "<svg class=\"dxbl-image\" aria-hidden=\"true\" focusable=\"false\"><use href=\"_content/DevExpress.Blazor/dx-blazor-f98cd0f48e.svg#dx-close\"></use></svg>");
            header.CloseElement();
            header.CloseElement();
        }

        private void RenderBody(RenderTreeBuilder body)
        {
            body.OpenComponent<QUAVINEXInput<string>>(20);
            body.AddComponentParameter(21, "InputType", InputGroupType.Search);
            body.AddComponentParameter(22, "Value", FilterValue);
            body.AddComponentParameter(23, "ValueChanged", EventCallback.Factory.Create<string>(this, FilterValueChanged));
            body.AddComponentParameter(24, "CssClass", "col-12 align-items-center d-flex p-2");
            body.AddComponentParameter(25, "InputCssClass", "w-100");
            body.AddComponentParameter(26, "LabelCssClass", "d-none");
            body.CloseComponent();

            body.OpenElement(28, "div");
            body.AddAttribute(29, "class", "overflow-auto");
            body.OpenComponent<DxTreeView>(30);
            // The tree reads Content each time the body renders, so a filter change shows up once
            // the component re-renders after the ValueChanged callback.
            body.AddComponentParameter(31, "Data", (System.Collections.IEnumerable)Content);
            // Fires before a node opens. Together with LoadChildNodesOnDemand and HasChildren this
            // lets a database whose company list is empty fetch its companies at that moment.
            body.AddComponentParameter(32, "BeforeExpand", new Action<TreeViewNodeCancelEventArgs>(async e => await BeforeExpand(e)));
            body.AddComponentParameter(33, "ShowFilterPanel", false);
            body.AddComponentParameter(34, "CheckMode", TreeViewCheckMode.Multiple);
            body.AddComponentParameter(35, "CheckAllVisible", false);
            body.AddComponentParameter(36, "AnimationType", LayoutAnimationType.Slide);
            body.AddComponentParameter(37, "AllowSelectNodes", true);
            body.AddComponentParameter(38, "CheckNodeByClick", true);
            body.AddComponentParameter(39, "CheckedChanged", EventCallback.Factory.Create<TreeViewCheckedChangedEventArgs>(this, SelectedNodes));
            body.AddComponentParameter(40, "CssClass", "h-300 company-tree");
            body.AddComponentParameter(41, "LoadChildNodesOnDemand", true);
            // These mappings name CompanyList properties by string, so renaming a property such as
            // Content, Name or AllowCheck silently breaks the tree binding instead of failing to
            // compile.
            body.AddAttribute(42, "DataMappings", (RenderFragment)(mappings =>
            {
                mappings.OpenComponent<DxTreeViewDataMapping>(43);
                mappings.AddComponentParameter(44, "Children", "Content");
                mappings.AddComponentParameter(45, "CssClass", "user-select-none fs-1");
                mappings.AddComponentParameter(46, "Text", "Name");
                mappings.AddComponentParameter(47, "AllowCheck", "AllowCheck");
                mappings.AddComponentParameter(48, "AllowSelection", "AllowSelect");
                mappings.AddComponentParameter(49, "IconCssClass", "IconCssClass");
                mappings.AddComponentParameter(50, "HasChildren", "HasChildren");
                mappings.CloseComponent();
            }));
            body.AddComponentReferenceCapture(51, value => treeView = (DxTreeView)value);
            body.CloseComponent();
            body.CloseElement();
        }

        private void RenderFooter(RenderTreeBuilder footer)
        {
            footer.OpenComponent<DxButton>(53);
            footer.AddComponentParameter(54, "Text", (string)Localizer["girisyap"]);
            footer.AddComponentParameter(55, "RenderStyle", ButtonRenderStyle.Primary);
            footer.AddComponentParameter(56, "CssClass", "p-2 px-3 mx-1");
            // Hands back the current selected list itself; it is whatever the last CheckedChanged
            // event left, possibly empty if nothing was checked.
            footer.AddComponentParameter(57, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(selected)));
            footer.CloseComponent();

            footer.OpenComponent<DxButton>(59);
            footer.AddComponentParameter(60, "Text", (string)Localizer["iptalet"]);
            footer.AddComponentParameter(61, "RenderStyle", ButtonRenderStyle.Danger);
            footer.AddComponentParameter(62, "CssClass", "p-2 px-3 mx-1");
            footer.AddComponentParameter(63, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(null)));
            footer.CloseComponent();
        }

        /// <summary>
        /// Closes the popup first and then releases the WaitAsync call inside Show, which then
        /// returns data to its own caller.
        /// </summary>
        public async Task Close(List<(int dbId, int compId)?> data)
        {
            await popup?.Close();
            EndWait(data);
        }
        /// <summary>
        /// Each call reloads the companies from the server, so the tree reflects the latest data
        /// rather than anything cached between openings.
        /// </summary>
        public async Task<List<(int dbId, int compId)?>> Show()
        {
            // A missing Response or ICERIK falls back to an empty list, so the popup then opens
            // with an empty tree.
            Companies = Api.Send<List<LoginResultModel>>(EndPoints.AuthChangeFirma, null).Response?.ICERIK ?? new List<LoginResultModel>();
            // ToList makes a new list, so the sort below and the Clear after the dialog act on
            // this copy and not on the list inside the API result.
            Companies = Companies.ToList();
            Companies.Sort((left, right) => left.a_adi.CompareTo(right.a_adi));
            // Sorts each database's companies in place on the loaded models. A null company name
            // sorts as an empty string on the left side, so unnamed companies come first.
            Companies.ForEach(f => { f.firma.Sort((left, right) => (left.a_adi ?? "").CompareTo(right.a_adi)); });
            Content = Companies.Select(p1 => new CompanyList()
            {
                IconCssClass = databaseIcon,
                Name = p1.a_adi,
                DatabaseID = p1.a_id,
                AllowCheck = false,
                HasChildren = true,
                Content = p1.firma.Select(fp1 => new CompanyList()
                {
                    IconCssClass = companyIcon,
                    Name = fp1.a_adi,
                    AllowSelect = true,
                    CompanyID = fp1.a_id,
                    DatabaseID = p1.a_id,
                }).ToList(),
            }).ToList();

            // Set before showing the popup so that an opening with no check events returns an
            // empty list, not the previous result.
            selected = new List<(int dbId, int compId)?>();
            await popup?.Show();
            var data = await WaitAsync();

            // Drops the tree data and loaded list after the dialog ends; the next Show rebuilds
            // both.
            Content.Clear();
            Companies.Clear();

            return data;
        }

        /// <summary>
        /// Runs for every expand but calls the server only when the node has no children yet. The
        /// node Show built for a database with companies already holds them and opens without a
        /// request.
        /// </summary>
        private async Task BeforeExpand(TreeViewNodeCancelEventArgs e)
        {
            var item = (SelectCompanyList.CompanyList)e.NodeInfo.DataItem;

            if (item.Content == null || item.Content.Count == 0)
            {
                var comp = Companies.FirstOrDefault(l => l.a_id == item.DatabaseID);
                // The selected database model is sent as the request body, and the current culture
                // is passed along with the request.
                var res = ApiHelper.Send<List<CompanyModel>>(EndPoints.AuthGetCompanies, Api.GetCulture(), comp);

                if (res.Status == HttpStatusCode.OK)
                {
                    // Children are attached only when the HTTP status is OK, DURUM equals the
                    // success message, and at least one company comes back. In any other case the
                    // node stays empty and the next expand tries again.
                    if (res.Response?.DURUM == QUAVINEXModels.Utilities.EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.BAŞARILI) && res.Response.ICERIK != null && res.Response.ICERIK.Count > 0)
                    {
                        List<CompanyList> compList = new List<CompanyList>();
                        res.Response.ICERIK.ForEach(l =>
                        {
                            compList.Add(new CompanyList()
                            {
                                AllowSelect = true,
                                CompanyID = l.a_id,
                                DatabaseID = comp.a_id,
                                HasChildren = false,
                                Content = null,
                                IconCssClass = companyIcon,
                                Name = l.a_adi
                            });
                        });

                        ((CompanyList)e.NodeInfo.DataItem).Content = compList;

                        // Re-renders only for expands the user triggered, so the newly attached
                        // children appear right away.
                        if (e.Reason == NavigationItemStateChangeReason.UserAction)
                            StateHasChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the selection from every item the tree reports as checked, not just the one
        /// that changed. Two checked companies under database 3 with ids 10 and 12 give
        /// [(3,10),(3,12)].
        /// </summary>
        private async Task SelectedNodes(TreeViewCheckedChangedEventArgs e)
        {
            var selectedEmployees = e.CheckedItems.Select(l => l.DataItem);
            var list = selectedEmployees.Cast<CompanyList>().ToList();
            List<(int dbId, int compId)?> sl = new List<(int dbId, int compId)?>();

            if (list != null)
            { 
                list.ForEach(d => { sl.Add((d.DatabaseID, d.CompanyID)); });

                selected = sl;
            }
        }
        /// <summary>
        /// A null value is stored as an empty string and takes the else branch, which shows every
        /// loaded database again.
        /// </summary>
        private void FilterValueChanged(string value)
        {
            FilterValue = value ?? "";
            if (value != null && value.Length > 0)
            {
                // Matches against database names only, ignoring case, so typing "acc" keeps a
                // database named "Accounts" with all its companies. A company name alone never
                // matches.
                var filtered = Companies.Where(l => l.a_adi.ToLower().Contains(value.ToLower())).ToList();

                FilteredCompanies = filtered;

                // The nodes are built fresh here, so children fetched earlier by BeforeExpand are
                // gone and are fetched again on the next expand.
                Content = FilteredCompanies.Select(p1 => new CompanyList()
                {
                    IconCssClass = databaseIcon,
                    Name = p1.a_adi,
                    DatabaseID = p1.a_id,
                    HasChildren = true,
                    AllowCheck = false,
                    AllowSelect = false,
                    Content = p1.firma.Select(fp1 => new CompanyList()
                    {
                        IconCssClass = companyIcon,
                        Name = fp1.a_adi,
                        AllowSelect = true,
                        CompanyID = fp1.a_id,
                        DatabaseID = p1.a_id,
                    }).ToList(),
                }).ToList();
            }
            else
            {
                // Mirrors the tree built in Show, so clearing the filter restores the full, sorted
                // list.
                Content = Companies.Select(p1 => new CompanyList()
                {
                    IconCssClass = databaseIcon,
                    Name = p1.a_adi,
                    DatabaseID = p1.a_id,
                    HasChildren = true,
                    AllowCheck = false,
                    Content = p1.firma.Select(fp1 => new CompanyList()
                    {
                        IconCssClass = companyIcon,
                        Name = fp1.a_adi,
                        AllowSelect = true,
                        CompanyID = fp1.a_id,
                        DatabaseID = p1.a_id,
                    }).ToList(),
                }).ToList();
            }
        }

        /// <summary>
        /// Node model for the tree. A database node carries only DatabaseID, while a company node
        /// carries both ids, and SelectedNodes reads those two ids.
        /// </summary>
        public class CompanyList
        {
            public int DatabaseID { get; set; }
            public int CompanyID { get; set; }
            public bool HasChildren { get; set; }
            /// <summary>
            /// Defaults to true so company nodes can be checked; database nodes set it to false
            /// explicitly.
            /// </summary>
            public bool AllowCheck { get; set; } = true;
            /// <summary>
            /// Init-only, so it is fixed when a node is created and cannot change for an existing
            /// node.
            /// </summary>
            public bool AllowSelect { get; init; } = false;
            public string Name { get; init; }
            public string IconCssClass { get; init; }
            public List<CompanyList> Content { get; set; }
        }
    }
}
