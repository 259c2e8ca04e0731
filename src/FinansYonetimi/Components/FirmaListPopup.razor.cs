/*
 * Shows a modal tree of databases and their companies, lets the user tick companies, and returns
 * the chosen (database id, company id) pairs, or null on cancel. Show loads the list through the
 * Api service, sorts it, and builds two-level CompanyList nodes into Content, which the tree
 * renders. It then opens the popup and awaits WaitAsync. SelectedNodes rewrites the shared
 * selected list on every check change. The confirm button hands that list to Close and the cancel
 * button hands it null; Close passes its argument to EndWait, and Show returns that value after
 * clearing its working lists.
 */
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using Client.Components.General;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using System.Collections;
using DxButton = DevExpress.Blazor.DxButton;

namespace Client.Pages.FinansYonetimi.Components
{
    public class FirmaListPopup : DialogComponent<List<(int, int)?>>
    {
        private Popup popup;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // These classes back the databaseIcon and companyIcon strings that nodes receive as
            // IconCssClass.
            __builder.AddMarkupContent(0, "<style>\r\n    .bg-database {\r\n        background-image: url(\"/images/icons/cloud.svg\");\r\n    }\r\n\r\n    .bg-company {\r\n        background-image: url(\"/images/icons/domain.svg\");\r\n    }\r\n\r\n    .treeview-icon {\r\n        width: 1.5rem;\r\n        height: 1.5rem;\r\n        min-width: 1.5rem;\r\n        min-height: 1.5rem;\r\n        background-size: contain;\r\n        background-position: center center;\r\n    }\r\n</style>\r\n");
            __builder.OpenComponent<Popup>(1);
            __builder.AddComponentParameter(2, "ShowCloseButton", true);
            // Escape and outside clicks are disabled, so those gestures do not dismiss the dialog.
            __builder.AddComponentParameter(3, "CloseOnEscape", false);
            __builder.AddComponentParameter(4, "CloseOnOutsideClick", false);
            __builder.AddComponentParameter(5, "HeaderText", "Seçim Yapınız");
            __builder.AddComponentParameter(6, "Width", "auto");
            __builder.AddComponentParameter(7, "MinWidth", "25vw");
            __builder.AddComponentParameter(8, "MaxHeight", "50vh");
            __builder.AddAttribute(9, "Body", new RenderFragment<IPopupElementInfo>(context => __builder2 =>
            {
                __builder2.OpenElement(10, "div");
                __builder2.AddAttribute(11, "class", "overflow-auto");
                __builder2.OpenComponent<DxTreeView>(12);
                // Content is null until Show builds it, so the tree has no data before Show runs.
                __builder2.AddComponentParameter(13, "Data", (IEnumerable)Content);
                __builder2.AddComponentParameter(14, "ShowFilterPanel", true);
                __builder2.AddComponentParameter(15, "FilterNullText", Localizer["firmaismigiriniz"].Value);
                __builder2.AddComponentParameter(16, "KeyboardNavigationEnabled", "true");
                __builder2.AddComponentParameter(17, "FocusedRowEnabled", "true");
                __builder2.AddComponentParameter(18, "CheckMode", TreeViewCheckMode.Multiple);
                __builder2.AddComponentParameter(19, "CheckAllVisible", false);
                __builder2.AddComponentParameter(20, "AnimationType", LayoutAnimationType.Slide);
                __builder2.AddComponentParameter(21, "AllowSelectNodes", true);
                __builder2.AddComponentParameter(22, "CheckNodeByClick", true);
                // Every check or uncheck calls SelectedNodes, which keeps selected in step with
                // the tree.
                __builder2.AddComponentParameter(23, "CheckedChanged", EventCallback.Factory.Create<TreeViewCheckedChangedEventArgs>(this, SelectedNodes));
                __builder2.AddComponentParameter(24, "CssClass", "h-300");
                // Children points at each node's Content property, so this single mapping applies
                // to both database and company levels.
                __builder2.AddAttribute(25, "DataMappings", (RenderFragment)(__builder3 =>
                {
                    __builder3.OpenComponent<DxTreeViewDataMapping>(26);
                    __builder3.AddComponentParameter(27, "Children", "Content");
                    __builder3.AddComponentParameter(28, "CssClass", "user-select-none");
                    __builder3.AddComponentParameter(29, "Text", "Name");
                    __builder3.AddComponentParameter(30, "AllowCheck", "AllowCheck");
                    __builder3.AddComponentParameter(31, "AllowSelection", "AllowSelect");
                    __builder3.AddComponentParameter(32, "IconCssClass", "IconCssClass");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.AddAttribute(33, "FooterTemplate", new RenderFragment<IPopupElementInfo>(context => __builder2 =>
            {
                __builder2.OpenComponent<DxButton>(34);
                __builder2.AddComponentParameter(35, "Text", Localizer["onayla"].Value);
                __builder2.AddComponentParameter(36, "RenderStyle", ButtonRenderStyle.Primary);
                __builder2.AddComponentParameter(37, "CssClass", "p-2 px-3 mx-1");
                // The confirm button passes whatever selected holds at click time; with nothing
                // checked, that is an empty list, not null.
                __builder2.AddComponentParameter(38, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(selected)));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(39, "\r\n        ");
                __builder2.OpenComponent<DxButton>(40);
                __builder2.AddComponentParameter(41, "Text", Localizer["iptal"].Value);
                __builder2.AddComponentParameter(42, "RenderStyle", ButtonRenderStyle.Danger);
                __builder2.AddComponentParameter(43, "CssClass", "p-2 px-3 mx-1");
                // Cancel returns null, which lets a caller tell a cancel apart from a confirm with
                // no companies checked.
                __builder2.AddComponentParameter(44, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, () => Close(null)));
                __builder2.CloseComponent();
            }));
            // The popup reference is only set once this component has rendered, and Show and Close
            // both go through it.
            __builder.AddComponentReferenceCapture(45, __value => popup = (Popup)__value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Resource keys supply the filter placeholder and the texts of the confirm and cancel
        /// buttons.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Components.Utilities.PermissionManager permissionManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.MessageBoxManager messageBoxManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private HttpClient HttpClient { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.EnumService EnumService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.DateTimeService DateTimeService { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.ParametreService parametreler { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Microsoft.AspNetCore.Components.NavigationManager Navigation { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.ApiService Api { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Services.LoadingManager LoadingManager { get; set; }

        [Microsoft.AspNetCore.Components.Inject]
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Holds the server result only while Show runs; it is cleared before Show returns.
        /// </summary>
        private List<LoginResultModel> Companies { get; set; }

        private string databaseIcon = "bg-database treeview-icon";
        private string companyIcon = "bg-company treeview-icon";

        /// <summary>
        /// Top level is one node per database, each with its companies as children.
        /// </summary>
        List<FirmaListPopup.CompanyList> Content { get; set; }

        /// <summary>
        /// The popup is hidden before EndWait, so the dialog is closed by the time the awaiting
        /// Show resumes.
        /// </summary>
        public async Task Close(List<(int, int)?> data)
        {
            await popup?.Close();
            EndWait(data);
        }

        public async Task<List<(int, int)?>> Show()
        {
            // If the response is missing, its ICERIK is treated as an empty list, and the tree
            // shows no nodes.
            var result = Api.Send<List<LoginResultModel>>(EndPoints.AuthChangeFirma, null);

            Companies = (result.Response?.ICERIK??new List<LoginResultModel>()).ToList();
            Companies.Sort((left,right) => left.a_adi.CompareTo(right.a_adi));
            // A null name on the left compares as ""; a null name on the right sorts before any
            // string, because String.CompareTo(null) returns a positive value.
            Companies.ForEach(p1 => p1.firma.Sort((left, right) => (left.a_adi??"").CompareTo(right.a_adi)));

            // Database nodes get AllowCheck false and keep AllowSelect false, so only company
            // nodes are checkable. Each company node carries both ids. For example, company 7
            // under database 3 yields the pair (3, 7).
            Content = Companies.Select(p1 => new FirmaListPopup.CompanyList { IconCssClass = databaseIcon, Name = p1.a_adi, AllowCheck = false, Content = p1.firma.Select(
                  fp1 => new FirmaListPopup.CompanyList { IconCssClass = companyIcon, Name = fp1.a_adi, AllowSelect = true, CompanyID = fp1.a_id, DatabaseID = p1.a_id }

            ).ToList() }).ToList();

            // Reset so ticks from an earlier Show call do not leak into this one; the fresh node
            // objects above also start unchecked.
            selected = new List<(int, int)?>();
            await popup?.Show();
            // Suspends here until Close passes a list, or null, to EndWait.
            var data = await WaitAsync();
            // Only the tree data is cleared; the returned list holds tuples, so the clearing does
            // not affect it.
            Content.Clear();
            Companies.Clear();
            return data;
        }

        /// <summary>
        /// Replaced wholesale by SelectedNodes and read by the confirm button.
        /// </summary>
        List<(int, int)?> selected = new List<(int, int)?>();
        /// <summary>
        /// The tree data mapping reads these property names: Content for children, Name for the
        /// label, and AllowCheck, AllowSelect and IconCssClass for node behaviour.
        /// </summary>
        public class CompanyList
        {
            public int DatabaseID { get; set; }
            public int CompanyID { get; set; }
            public bool AllowSelect { get; init; }
            /// <summary>
            /// Defaults to checkable; Show sets it to false only on database nodes.
            /// </summary>
            public bool AllowCheck { get; set; } = true;
            public string Name { get; init; }
            public string IconCssClass { get; init; }
            public List<CompanyList> Content { get; set; }
        }

        /// <summary>
        /// Rebuilds the whole pair list from all currently checked items rather than applying a
        /// delta. Unchecking the last item therefore leaves an empty list.
        /// </summary>
        async Task SelectedNodes(TreeViewCheckedChangedEventArgs e)
        {

            var data = e.CheckedItems.Select(l => l.DataItem);
            // Each checked node's bound object is cast back to CompanyList to read its ids.
            List<FirmaListPopup.CompanyList> comp = data.Cast<FirmaListPopup.CompanyList>().ToList();

            List<(int, int)?> kvp = new List<(int, int)?>();

            comp?.ForEach(d => kvp.Add((d.DatabaseID, d.CompanyID)));
            selected = kvp;

        }
    }
}
