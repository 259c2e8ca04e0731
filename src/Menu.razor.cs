/*
 * Renders one level of a nested navigation menu by building the render tree by hand, and recurses
 * by rendering another Menu for each item that has children. Depth picks the markup: top-level
 * items become nav items or collapsible roots, and deeper items become leaves or branches. Every
 * level gets the same OpenPage, ReloadMenu and ActivePageName from its parent. Each instance keeps
 * its own set of expanded ids, toggled by header clicks. The star on a leaf asks for confirmation
 * before removing a favorite, sends the update to the API and calls ReloadMenu when it succeeds.
 */
namespace Client.Pages;

using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.General;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http;

public partial class Menu : ComponentBase
{
    #region INJECT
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
    #endregion
    #region Param     

    /// <summary>
    /// Items rendered at this level only; nested levels receive an item's SubMenus through
    /// AddSubMenu.
    /// </summary>
    [Parameter] public List<MenuYetki> Menus { set; get; } = [];
    [Parameter] public Func<MenuYetki, Task> OpenPage { get; set; }
    [Parameter] public Func<Task> ReloadMenu { get; set; }
    /// <summary>
    /// Zero marks the top level, which gets nav-item and tree-root markup; any deeper level gets
    /// tree-leaf and tree-branch markup.
    /// </summary>
    [Parameter] public int Depth { get; set; } = 0;
    /// <summary>
    /// Compared with each item's reflection_name to mark the matching item and all of its ancestors
    /// as active.
    /// </summary>
    [Parameter] public string ActivePageName { get; set; }

    #endregion
    #region Component 

    /// <summary>
    /// Set by the reference capture at the end of BuildRenderTree, so it is null until the first
    /// render completes; Click_Favori uses it for the confirmation question.
    /// </summary>
    protected Client.Components.General.MessageBox MessageBox { get; set; }

    #endregion
    #region Variable

    /// <summary>
    /// Because the markup is built by hand, this scope attribute is added to every element so the
    /// component's isolated CSS rules still match.
    /// </summary>
    private const string CssScope = "b-i0qo95li0y";

    /// <summary>
    /// Holds only this level's expanded item ids; each nested Menu instance keeps its own set.
    /// </summary>
    private HashSet<int> ExpandedMenuIds = [];

    #endregion      
    #region Render
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (var item in Menus)
        {
            // An empty SubMenus list counts the same as null, so such an item renders as a
            // clickable page and not as a folder.
            bool hasChildren = item.SubMenus != null && item.SubMenus.Any();
            bool expanded = ExpandedMenuIds.Contains(item.id);
            bool active = IsActiveMenu(item);

            // No children at depth 0 gives a nav item, no children deeper gives a leaf with a
            // favorite star, and children give a root at depth 0 or a branch deeper.
            if (!hasChildren)
            {
                if (Depth == 0)
                    RenderNavItem(builder, item);
                else
                    RenderLeaf(builder, item, active);
            }
            else if (Depth == 0)
                RenderRoot(builder, item, active, expanded);
            else
                RenderBranch(builder, item, active, expanded);
        }

        // One MessageBox per Menu instance, rendered after the items; sequences 4 and 5 sit beside
        // the helpers' regions 0 to 3, whose inner sequences are scoped to each region.
        builder.OpenComponent<Client.Components.General.MessageBox>(4);
        builder.AddComponentReferenceCapture(5, value => MessageBox = (Client.Components.General.MessageBox)value);
        builder.CloseComponent();
    }
    private void RenderNavItem(RenderTreeBuilder builder, MenuYetki item)
    {
        var attributes = new Dictionary<string, object>();
        // Only the dashboard page gets the data-tour attribute; for any other item the dictionary
        // stays empty and AddMultipleAttributes adds nothing.
        if (item.reflection_name == "Client.Pages.Dashboard")
            attributes["data-tour"] = "dashboard";

        builder.OpenRegion(0);
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", "#");
        builder.AddAttribute(2, "class", "nav-item");
        // Stops the href "#" from navigating, so the click only runs OpenPageClick.
        builder.AddEventPreventDefaultAttribute(3, "onclick", true);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenPageClick(item)));
        builder.AddMultipleAttributes(5, attributes);
        builder.AddAttribute(6, CssScope);
        AddIcon(builder, 10, item.ikon ?? "fa-solid fa-file");
        AddLabel(builder, 20, item.ad);
        AddInfoTooltip(builder, 30, item.ad + " paneline git");
        builder.CloseElement();
        builder.CloseRegion();
    }
    private void RenderLeaf(RenderTreeBuilder builder, MenuYetki item, bool active)
    {
        builder.OpenRegion(1);
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", "#");
        // With active false the class becomes "tree-leaf " with a trailing space, which the
        // browser ignores.
        builder.AddAttribute(2, "class", "tree-leaf " + (active ? "active" : ""));
        builder.AddEventPreventDefaultAttribute(3, "onclick", true);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenPageClick(item)));
        builder.AddAttribute(5, CssScope);
        AddIcon(builder, 10, item.ikon ?? "fa-solid fa-circle-dot");
        AddLabel(builder, 20, item.ad);

        builder.OpenElement(30, "button");
        builder.AddAttribute(31, "class", "leaf-star " + (item.favori ? "active" : ""));
        builder.AddEventPreventDefaultAttribute(32, "onclick", true);
        // Stops propagation so a star click does not also reach the surrounding leaf link and open
        // the page.
        builder.AddEventStopPropagationAttribute(33, "onclick", true);
        builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Click_Favori(item.id)));
        // The title follows the current state: it offers removal when the item is a favorite and
        // adding otherwise.
        builder.AddAttribute(35, "title", (string)(item.favori ? Localizer["favoridencikart"] : Localizer["favorilereekle"]));
        builder.AddAttribute(36, CssScope);
        builder.AddMarkupContent(37, $"<i class=\"fa-solid fa-star\" {CssScope}></i>");
        builder.CloseElement();

        AddInfoTooltip(builder, 40, item.ad + " detayları");
        builder.CloseElement();
        builder.CloseRegion();
    }
    private void RenderRoot(RenderTreeBuilder builder, MenuYetki item, bool active, bool expanded)
    {
        builder.OpenRegion(2);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tree-root " + (active ? "active" : ""));
        builder.AddAttribute(2, CssScope);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "tree-root-header " + (expanded ? "open" : ""));
        // Clicking anywhere in the header toggles expansion. The info button inside stops
        // propagation, so clicking it does not toggle.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleMenu(item.id)));
        builder.AddAttribute(6, CssScope);

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "tree-root-left");
        builder.AddAttribute(12, CssScope);
        AddIcon(builder, 20, item.ikon ?? "fa-solid fa-folder");
        AddLabel(builder, 30, item.ad);
        builder.CloseElement();

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "tree-root-right");
        builder.AddAttribute(42, CssScope);
        AddInfoTooltip(builder, 50, item.ad + " modülü");
        builder.AddMarkupContent(60, $"<i class=\"fa-solid fa-chevron-down tree-arrow\" {CssScope}></i>");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(70, "div");
        // The body is always rendered and only its open class changes, so the nested Menu and its
        // expanded ids survive a collapse.
        builder.AddAttribute(71, "class", "tree-root-body " + (expanded ? "open" : ""));
        builder.AddAttribute(72, CssScope);
        AddSubMenu(builder, 80, item);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseRegion();
    }
    private void RenderBranch(RenderTreeBuilder builder, MenuYetki item, bool active, bool expanded)
    {
        builder.OpenRegion(3);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tree-branch " + (active ? "active" : ""));
        builder.AddAttribute(2, CssScope);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "tree-branch-header " + (expanded ? "open" : ""));
        // Same toggle as the root header; branch and root differ only in markup and class names.
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleMenu(item.id)));
        builder.AddAttribute(6, CssScope);
        builder.AddMarkupContent(7, $"<i class=\"fa-solid fa-chevron-right branch-arrow\" {CssScope}></i>");
        AddLabel(builder, 10, item.ad);
        AddInfoTooltip(builder, 20, item.ad + " menüsü");
        builder.CloseElement();

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "tree-branch-body " + (expanded ? "open" : ""));
        builder.AddAttribute(32, CssScope);
        AddSubMenu(builder, 40, item);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseRegion();
    }
    /// <summary>
    /// Uses sequences sequence through sequence+5; callers pass 80 and 40, which leaves room before
    /// their next sequence.
    /// </summary>
    private void AddSubMenu(RenderTreeBuilder builder, int sequence, MenuYetki item)
    {
        builder.OpenComponent<Menu>(sequence);
        builder.AddComponentParameter(sequence + 1, "Menus", item.SubMenus);
        // Depth increases by one per nesting, so every descendant below the top renders with leaf
        // and branch markup.
        builder.AddComponentParameter(sequence + 2, "Depth", Depth + 1);
        builder.AddComponentParameter(sequence + 3, "OpenPage", OpenPage);
        builder.AddComponentParameter(sequence + 4, "ReloadMenu", ReloadMenu);
        builder.AddComponentParameter(sequence + 5, "ActivePageName", ActivePageName);
        builder.CloseComponent();
    }
    /// <summary>
    /// Uses three sequences from the given start; callers space their calls ten apart, so these
    /// ranges never overlap.
    /// </summary>
    private static void AddIcon(RenderTreeBuilder builder, int sequence, string cssClass)
    {
        builder.OpenElement(sequence, "i");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddAttribute(sequence + 2, CssScope);
        builder.CloseElement();
    }
    private static void AddLabel(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenElement(sequence, "span");
        builder.AddAttribute(sequence + 1, CssScope);
        builder.AddContent(sequence + 2, text);
        builder.CloseElement();
    }
    /// <summary>
    /// Wraps a small info button in a TooltipElement that shows the text on the right with the dark
    /// theme; the button stops click propagation so it never opens a page or toggles a section.
    /// </summary>
    private static void AddInfoTooltip(RenderTreeBuilder builder, int sequence, string text)
    {
        builder.OpenComponent<TooltipElement>(sequence);
        builder.AddComponentParameter(sequence + 1, "Text", text);
        builder.AddComponentParameter(sequence + 2, "Side", TooltipSides.Right);
        builder.AddComponentParameter(sequence + 3, "Theme", TooltipTheme.Dark);
        builder.AddAttribute(sequence + 4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(0, "button");
            content.AddAttribute(1, "class", "info-btn");
            content.AddEventStopPropagationAttribute(2, "onclick", true);
            content.AddAttribute(3, CssScope);
            content.AddMarkupContent(4, $"<i class=\"fa-solid fa-circle-info\" {CssScope}></i>");
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
    #endregion
    #region Function
    /// <summary>
    /// Recursive: an item is active if its own reflection_name matches or any descendant's does.
    /// For example, with root &gt; branch &gt; leaf "X" and ActivePageName "X", all three are
    /// active.
    /// </summary>
    private bool IsActiveMenu(MenuYetki item)
    {
        if (string.IsNullOrEmpty(ActivePageName))
            return false;

        // Kendi reflection_name eşitse aktif
        if (item.reflection_name == ActivePageName)
            return true;

        // Child'larda da kontrol et
        if (item.SubMenus != null && item.SubMenus.Any())
            return item.SubMenus.Any(sub => IsActiveMenu(sub));

        // A leaf whose name differs is never active.
        return false;
    }
    /// <summary>
    /// Runs through an EventCallback created with this component, so the component re-renders after
    /// the set changes and the open classes follow.
    /// </summary>
    private void ToggleMenu(int id)
    {
        if (ExpandedMenuIds.Contains(id))
            ExpandedMenuIds.Remove(id);
        else
            ExpandedMenuIds.Add(id);
    }
    /// <summary>
    /// Items without a reflection_name do nothing when clicked, even when an OpenPage callback is
    /// set.
    /// </summary>
    private async Task OpenPageClick(MenuYetki item)
    {
        if (OpenPage != null && !string.IsNullOrEmpty(item.reflection_name))
            await OpenPage(item);
    }
    /// <summary>
    /// Looks only in this level's Menus, which holds the clicked leaf because leaves pass their own
    /// id.
    /// </summary>
    public async Task Click_Favori(int menuid)
    {
        MenuYetki? bul = Menus.FirstOrDefault(l => l.id == menuid);

        // Confirmation is asked only when removing a favorite; adding one, or an id not found
        // here, goes straight to the request.
        if (bul?.favori == true)
        {
            DialogResult answer = await MessageBox?.ShowQuestion(Localizer["favoriyikaldirmakistediginizdeneminmisiniz"], "Soru");
            // Any answer other than No goes on to send the update.
            if (answer == DialogResult.No)
                return;
        }

        // The menu id is sent as a string named menuid; the call is not awaited, and its result is
        // read straight away as a request result.
        var res = Api.Send<bool>(EndPoints.MenuFavoriUpdate,
        [
            ("menuid",menuid.ToString())
        ]);
        RequestResultModel<bool> RequestResult = res;

        if (RequestResult.Status == System.Net.HttpStatusCode.OK)
        {
            // The menu reloads only when the HTTP status is OK and DURUM equals the success
            // message; otherwise nothing changes and no message is shown.
            if (RequestResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && ReloadMenu != null)
                await ReloadMenu();
        }
    }
    #endregion
}
