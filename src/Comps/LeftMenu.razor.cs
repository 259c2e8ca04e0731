using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Providers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Serilog;
using Starterkit._keenthemes.libs;
using System.Net.Http;
using System.Reflection;
using System.Security.Claims;
using System.Threading;
using Client.Utilities;
using BYMModels.Enums;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using BYMModels.Utilities;
using Client.Models.Results;
using Client.Services;
using BYMModels.Models.BaseBussinesModels;
using BYMModels.Utilities.Results;

namespace Client.Pages.Comps
{
    /// <summary>
    /// Implements IDisposable so that Dispose can release the JS object reference and detach the
    /// tab change handler.
    /// </summary>
    public class LeftMenu : ComponentBase, IDisposable
    {
        #region Injects
        // --------------------------------------------------
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        /// <summary>
        /// Filled in OnInitializedAsync with the menu list and the names of the user's permissions.
        /// </summary>
        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        /// <summary>
        /// Used only by HandleTabChanged to find the active page, while pages are opened through
        /// the TabLayout parameter.
        /// </summary>
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        /// <summary>
        /// Used only by the search debounce callback to read the input's value; all other interop
        /// goes through JS.
        /// </summary>
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        /// <summary>
        /// PressedKey is attached to its Pressed event once, on the first render.
        /// </summary>
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        /// <summary>
        /// Resolves the logo asset paths for both top areas.
        /// </summary>
        [Inject] private IKTTheme KTTheme { get; set; }
        // --------------------------------------------------
        #endregion


        #region Component References
        // Component Referansları

        private SearchBox SearchBox { get; set; }
        /// <summary>
        /// Assigned by the reference captures at the end of BuildRenderTree, so these stay null
        /// until the first render has built the child components.
        /// </summary>
        private SelectCompany selectCompany { get; set; }
        private LoginLogs loginLogs { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Menus whose id is in this list are rendered under the "genel" label and all others under
        /// "moduller", so each top-level menu lands in exactly one of the two sections.
        /// </summary>
        private List<int> GenelMenuIdleri = new List<int> { 171 };

        /// <summary>
        /// Filled after the first render from the body's data-kt-app-layout attribute; only the
        /// value "dark-sidebar" switches the open-state logo to the dark asset.
        /// </summary>
        private string sidebar = "";// "" = light-sidebar

        private Dictionary<string, (string, Type)> CachePages { get; set; }

        /// <summary>
        /// Null until the parent layout sets it; both OpenPageTabLayout overloads return without
        /// doing anything while it is null.
        /// </summary>
        [Parameter]
        public TabPageLayout TabLayout { get; set; } = null;

        /// <summary>
        /// Copied from the session data, where a missing superuser value counts as 1; SuperUser is
        /// true only for exactly 1.
        /// </summary>
        private short superuser = 0;

        /// <summary>
        /// IsCollapsed mirrors the body's data-kt-app-sidebar-minimize attribute, and IsMobileOpen
        /// drives the mobile-open class, the overlay and the hiding of the hamburger button.
        /// </summary>
        bool IsCollapsed = false;
        bool IsMobileOpen = false;

        /// <summary>
        /// The "NULL" texts are shown until the session data arrives and are also the fallbacks
        /// when the response carries no name or e-mail.
        /// </summary>
        private string userName = "NULL";
        private string email = "NULL";
        private string companyName = "NULL";

        public string UserName
        {
            get => userName;
        }

        public string Email
        {
            get => email;
        }

        public string CompanyName
        {
            get => companyName;
        }

        public bool SuperUser
        {
            get => superuser == 1;
        }

        /// <summary>
        /// Stays null until loaded. Only role 0 opens the dashboard automatically, once the layout
        /// hands the tabs down.
        /// </summary>
        private int? role = null;

        /// <summary>
        /// Top-level menu tree from the session data, handed to the Menu components, the SearchBox
        /// and the permission manager; stays empty if the session request fails.
        /// </summary>
        private List<MenuYetki> menuYetki = [];

        /// <summary>
        /// Imported once on the first render; CollapseSidebar checks it for null because its button
        /// can be clicked before the import finishes.
        /// </summary>
        private IJSObjectReference _jsModule;

        /// <summary>
        /// Not bound to the input: the debounce callback copies the DOM value here, and each render
        /// writes it back as the input's value attribute.
        /// </summary>
        private string menuSearchText = "";

        /// <summary>
        /// When true, the popup gets its open class and a transparent full-screen layer is rendered
        /// to catch outside clicks.
        /// </summary>
        bool IsUserPopupOpen = false;

        /// <summary>
        /// Handed to InitDraggableHamburger so that script can call ToggleMobileMenuFromJS;
        /// released in Dispose.
        /// </summary>
        protected DotNetObjectReference<LeftMenu> _objRef;

        /// <summary>
        /// Holds either the full menu list with a favorites entry at index 0 (RebuildSearchedMenu)
        /// or the flat list of matches for the current search text (SearchMenu).
        /// </summary>
        private List<MenuYetki> searchedMenuYetki = [];

        /// <summary>
        /// One-shot timer that is replaced on every key-up, so only the last key within the delay
        /// triggers a search.
        /// </summary>
        private Timer _debounceTimer;

        #endregion

        #region Rendering

        /// <summary>
        /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders;
        /// the optional blocks (overlay, clear button, results, theme submenu, backdrop) keep their
        /// own numbers, so showing or hiding them does not disturb the frames around them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            // The hamburger is hidden while the mobile menu is open; the close button in the top
            // area takes over then.
            builder.AddAttribute(1, "class", "mobile-hamburger " + (IsMobileOpen ? "d-none" : ""));
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleMobileMenu));
            builder.AddAttribute(3, "id", "mobileHamburgerBtn");
            builder.AddMarkupContent(4, "<i class=\"fa-solid fa-bars\"></i>");
            builder.CloseElement();

            // The overlay exists only while the mobile menu is open, and a click on it closes the
            // menu.
            if (IsMobileOpen)
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "sidebar-mobile-overlay");
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseMobileMenu));
                builder.CloseElement();
            }

            builder.OpenElement(8, "aside");
            // For example, a collapsed desktop sidebar gets "app-sidebar flex-column sidebar
            // collapsed " and an open mobile one that is not collapsed gets "app-sidebar
            // flex-column sidebar  mobile-open".
            builder.AddAttribute(9, "class", "app-sidebar flex-column sidebar " + (IsCollapsed ? "collapsed" : "") + " " + (IsMobileOpen ? "mobile-open" : ""));
            builder.AddAttribute(10, "id", "sidebar");

            // Açık üst alan
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "sidebar-top");
            builder.AddAttribute(13, "id", "sidebarTopOpen");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "logo-wrap");
            builder.OpenElement(16, "a");
            builder.AddAttribute(17, "href", "/");
            builder.OpenElement(18, "img");
            builder.AddAttribute(19, "alt", "Logo");
            // The dark logo is chosen only when sidebar equals "dark-sidebar", which is known only
            // after the first render reads the body attribute.
            builder.AddAttribute(20, "src", KTTheme.GetAssetPath(sidebar == "dark-sidebar" ? "media/logos/default-dark.svg" : "media/logos/default.svg"));
            builder.AddAttribute(21, "class", "logo-img");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(22, "button");
            builder.AddAttribute(23, "class", "toggle-btn desktop-only");
            builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CollapseSidebar));
            builder.AddAttribute(25, "title", "Menüyü Daralt");
            builder.AddMarkupContent(26, "<i class=\"fa-solid fa-chevron-left\"></i>");
            builder.CloseElement();
            builder.OpenElement(27, "button");
            builder.AddAttribute(28, "class", "mob-close-btn");
            builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseMobileMenu));
            builder.AddMarkupContent(30, "<i class=\"fa-solid fa-xmark\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            // Daraltılmış üst alan
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "sidebar-top-collapsed");
            builder.AddAttribute(33, "id", "sidebarTopCollapsed");
            builder.OpenElement(34, "a");
            builder.AddAttribute(35, "href", "/");
            builder.OpenElement(36, "img");
            builder.AddAttribute(37, "alt", "Logo");
            // The collapsed top area always uses the default logo, whatever the sidebar value.
            builder.AddAttribute(38, "src", KTTheme.GetAssetPath("media/logos/default.svg"));
            builder.AddAttribute(39, "class", "logo-img-mini");
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(40, "button");
            builder.AddAttribute(41, "class", "expand-btn desktop-only");
            builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExpandSidebar));
            builder.AddAttribute(43, "title", "Menüyü Genişlet");
            builder.AddMarkupContent(44, "<i class=\"fa-solid fa-chevron-right\"></i>");
            builder.CloseElement();
            builder.CloseElement();

            // Arama
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "search-wrap");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "search-box");
            builder.AddMarkupContent(49, "<i class=\"fa-solid fa-magnifying-glass search-icon\"></i>");
            builder.OpenElement(50, "input");
            builder.AddAttribute(51, "value", menuSearchText);
            // Key-up only starts the debounce; the text is read from the DOM afterwards instead of
            // being bound.
            builder.AddAttribute(52, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyUpHandler));
            builder.AddAttribute(53, "id", "menu-search");
            builder.AddAttribute(54, "type", "text");
            builder.AddAttribute(55, "placeholder", Localizer["ara"].Value);
            builder.AddAttribute(56, "autocomplete", "off");
            builder.CloseElement();
            // The clear button appears only while there is search text.
            if (!string.IsNullOrEmpty(menuSearchText))
            {
                builder.OpenElement(57, "button");
                builder.AddAttribute(58, "class", "search-clear");
                builder.AddAttribute(59, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSearch));
                builder.AddMarkupContent(60, "<i class=\"fa-solid fa-xmark\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            // The result list appears only when there is text and searchedMenuYetki holds at least
            // one entry.
            if (!string.IsNullOrEmpty(menuSearchText) && searchedMenuYetki.Any())
            {
                builder.OpenElement(61, "div");
                builder.AddAttribute(62, "class", "search-results visible");
                // Each entry in searchedMenuYetki is searched again with the current text, and
                // every match becomes one result link.
                foreach (var item in searchedMenuYetki.SelectMany(r => r.SearchYetkiler(menuSearchText)))
                {
                    builder.OpenElement(63, "a");
                    builder.AddAttribute(64, "class", "search-result-item");
                    builder.AddAttribute(65, "href", "#");
                    // Prevents the browser from following href="#", so the click only runs
                    // OpenPageTabLayout.
                    builder.AddEventPreventDefaultAttribute(66, "onclick", true);
                    // The lambda captures the loop's item, so each link opens its own menu entry.
                    builder.AddAttribute(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenPageTabLayout(item)));
                    builder.AddMarkupContent(68, "<i class=\"fa-solid fa-file\"></i>");
                    builder.OpenElement(69, "div");
                    builder.AddAttribute(70, "class", "search-result-text");
                    builder.OpenElement(71, "span");
                    builder.AddAttribute(72, "class", "search-result-name");
                    builder.AddContent(73, item.ad);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            // Menüler
            builder.OpenElement(74, "nav");
            builder.AddAttribute(75, "class", "nav-menu");
            builder.AddAttribute(76, "id", "navMenu");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "nav-section-label");
            builder.AddContent(79, Localizer["genel"].Value);
            builder.CloseElement();
            // General section: only menus whose id is listed in GenelMenuIdleri.
            builder.AddContent(80, RenderMenu(menuYetki.Where(m => GenelMenuIdleri.Contains(m.id)).ToList()));
            // The favorites group is a synthetic entry with id -1, rebuilt on every render from
            // MenuYetki.GetFavorites over the current list; its empty reflection_name means that
            // clicking the entry itself passes both flag checks in OpenPageTabLayout and opens
            // nothing.
            builder.AddContent(81, RenderMenu(new List<MenuYetki>
            {
                new MenuYetki
                {
                    ad = Localizer["favoriler"],
                    favori = false,
                    id = -1,
                    ikon = "fa-solid fa-star",
                    lisans = true,
                    yetki = true,
                    reflection_name = "",
                    sira = 0,
                    SubMenus = MenuYetki.GetFavorites(menuYetki),
                    ust_menu_id = null
                }
            }));
            builder.OpenElement(82, "div");
            builder.AddAttribute(83, "class", "nav-section-label mt-3");
            builder.AddContent(84, Localizer["moduller"].Value);
            builder.CloseElement();
            // Modules section: every menu not in GenelMenuIdleri, the complement of the general
            // section.
            builder.AddContent(85, RenderMenu(menuYetki.Where(m => !GenelMenuIdleri.Contains(m.id)).ToList()));
            builder.CloseElement();

            // Alt bilgi ve kullanıcı menüsü
            builder.OpenElement(86, "div");
            builder.AddAttribute(87, "class", "sidebar-footer");

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "user-popup " + (IsUserPopupOpen ? "open" : ""));
            builder.AddAttribute(90, "id", "userPopup");
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "user-popup-header");
            // These canvas ids must match the ids passed to WriteProfilePicture after the first
            // render.
            builder.AddMarkupContent(93, "<div class=\"avatar\"><canvas width=\"35\" height=\"35\" id=\"profile-picture-canvas-popup\"></canvas></div>");
            builder.OpenElement(94, "div");
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "user-popup-name");
            builder.AddContent(97, UserName);
            builder.CloseElement();
            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", "user-popup-role");
            builder.AddContent(100, companyName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(101, "<div class=\"user-popup-divider\"></div>");
            builder.AddContent(102, RenderPopupItem("user-popup-item", "fa-solid fa-right-left", Localizer["firmadegistir"],
                EventCallback.Factory.Create<MouseEventArgs>(this, ChangeFirmaClicked)));

            builder.OpenElement(103, "div");
            builder.AddAttribute(104, "class", "user-popup-wrapper position-relative");
            // The theme submenu is driven by hover: entering the wrapper opens it and leaving
            // closes it.
            builder.AddAttribute(105, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, OpenMenu));
            builder.AddAttribute(106, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, CloseMenu));
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "user-popup-item has-sub " + (IsThemeMenuOpen ? "active" : ""));
            builder.AddMarkupContent(109, "<i class=\"fa-solid fa-palette\"></i>");
            builder.OpenElement(110, "span");
            builder.AddContent(111, Localizer["tema"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(112, "<i class=\"fa-solid fa-chevron-right sub-arrow\"></i>");
            builder.CloseElement();
            // The submenu and its three entries exist only while IsThemeMenuOpen is true.
            if (IsThemeMenuOpen)
            {
                builder.OpenElement(113, "div");
                builder.AddAttribute(114, "class", "user-sub-menu open");
                builder.AddContent(115, RenderThemeItem("light", "user-sub-item ", "fa-solid fa-sun text-warning", Localizer["aydinlik"], "Açık renkli tasarım"));
                builder.AddContent(116, RenderThemeItem("dark", "user-sub-item ", "fa-solid fa-moon text-primary", Localizer["koyu"], "Koyu renkli tasarım"));
                builder.AddMarkupContent(117, "<div class=\"user-sub-divider\"></div>");
                // The "system" entry is resolved to a concrete mode by SelectTheme at the moment
                // it is chosen.
                builder.AddContent(118, RenderThemeItem("system", "user-sub-item all-mod ", "fa-solid fa-display", "Sistem", "Cihaz ayarına uyar"));
                builder.CloseElement();
            }
            builder.CloseElement();

            // Toggles the language: "tr-TR" switches to "en-US", and any other current culture,
            // such as "de-DE", switches to "tr-TR".
            builder.AddContent(119, RenderPopupItem("user-popup-item", "fa-solid fa-globe", Localizer["dildegistir"],
                EventCallback.Factory.Create<MouseEventArgs>(this, () => LangChanged(System.Globalization.CultureInfo.CurrentCulture.Name == "tr-TR" ? "en-US" : "tr-TR"))));
            builder.AddContent(120, RenderPopupItem("user-popup-item", "fa-solid fa-shield-halved", Localizer["girisbilgisi"],
                EventCallback.Factory.Create<MouseEventArgs>(this, ShowLoginLogs)));
            builder.AddMarkupContent(121, "<div class=\"user-popup-divider\"></div>");
            builder.AddContent(122, RenderPopupItem("user-popup-item danger", "fa-solid fa-right-from-bracket", Localizer["oturumukapat"],
                EventCallback.Factory.Create<MouseEventArgs>(this, SingOutClicked)));
            builder.CloseElement();

            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "footer-user");
            builder.AddAttribute(125, "id", "footerUser");
            // Clicking anywhere on the footer user block toggles the popup.
            builder.AddAttribute(126, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleUserPopup));
            builder.OpenElement(127, "div");
            builder.AddAttribute(128, "class", "footer-user-clickable");
            builder.AddAttribute(129, "id", "footerUserClickable");
            builder.AddMarkupContent(130, "<div class=\"avatar\"><canvas width=\"35\" height=\"35\" id=\"profile-picture-canvas\"></canvas></div>");
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "user-info");
            builder.OpenElement(133, "span");
            builder.AddAttribute(134, "class", "user-name");
            builder.AddContent(135, UserName);
            builder.CloseElement();
            builder.OpenElement(136, "span");
            builder.AddAttribute(137, "class", "user-role");
            builder.AddContent(138, companyName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(139, "div");
            builder.AddAttribute(140, "class", "user-icons");
            builder.OpenElement(141, "button");
            builder.AddAttribute(142, "class", "icon-btn");
            builder.AddAttribute(143, "title", "Ayarlar");
            builder.AddAttribute(144, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleUserPopup));
            builder.AddMarkupContent(145, "<i class=\"fa-solid fa-gear\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(146, "div");
            builder.AddAttribute(147, "class", "footer-version");
            // The year comes from the local clock at each render.
            builder.AddContent(148, DateTime.Now.Year);
            builder.AddMarkupContent(149, " © ExampleSoft — V ");
            // The version text is read from the "Version" configuration key at each render.
            builder.AddContent(150, ConfigManager.Get("Version"));
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // A fixed, transparent layer covering the viewport at z-index 9; a click outside the
            // popup lands on it and closes the popup.
            if (IsUserPopupOpen)
            {
                builder.OpenElement(151, "div");
                builder.AddAttribute(152, "style", "position:fixed;inset:0;z-index:9;");
                builder.AddAttribute(153, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePopups));
                builder.CloseElement();
            }

            // The SearchBox gets the same menu list and the same page-opening callback as the
            // sidebar menus.
            builder.OpenComponent<SearchBox>(154);
            builder.AddComponentParameter(155, "MenuItems", menuYetki);
            builder.AddComponentParameter(156, "OpenPage", new Func<MenuYetki, Task>(OpenPageTabLayout));
            builder.AddComponentReferenceCapture(157, value => SearchBox = (SearchBox)value);
            builder.CloseComponent();

            // SelectCompany is shown by ChangeFirmaClicked when the first entry returned for the
            // company change carries no token.
            builder.OpenComponent<SelectCompany>(158);
            builder.AddComponentReferenceCapture(159, value => selectCompany = (SelectCompany)value);
            builder.CloseComponent();

            builder.OpenComponent<LoginLogs>(160);
            builder.AddComponentReferenceCapture(161, value => loginLogs = (LoginLogs)value);
            builder.CloseComponent();

            // The ToastProvider reference carries the license and permission messages from
            // OpenPageTabLayout.
            builder.OpenComponent<ToastProvider>(162);
            builder.AddComponentReferenceCapture(163, value => Toast = (ToastProvider)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps a Menu component at depth 0 and passes the open and reload callbacks plus the
        /// current page name, so the menu tree can open pages, reload itself and mark the active
        /// entry.
        /// </summary>
        private RenderFragment RenderMenu(List<MenuYetki> menus) => builder =>
        {
            builder.OpenComponent<Menu>(0);
            builder.AddComponentParameter(1, "Menus", menus);
            builder.AddComponentParameter(2, "OpenPage", new Func<MenuYetki, Task>(OpenPageTabLayout));
            builder.AddComponentParameter(3, "ReloadMenu", new Func<Task>(ReloadMenu));
            builder.AddComponentParameter(4, "Depth", 0);
            builder.AddComponentParameter(5, "ActivePageName", CurrentActivePageName);
            builder.CloseComponent();
        };

        /// <summary>
        /// Renders one popup button with an icon and a label; the given click callback is passed
        /// through unchanged.
        /// </summary>
        private RenderFragment RenderPopupItem(string cssClass, string iconClass, string text, EventCallback<MouseEventArgs> onClick) => builder =>
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddAttribute(2, "onclick", onClick);
            builder.AddMarkupContent(3, $"<i class=\"{iconClass}\"></i>");
            builder.OpenElement(4, "span");
            builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Adds "active" when this item's theme is ActiveTheme; callers pass a class with a
        /// trailing space, so "user-sub-item " becomes "user-sub-item active".
        /// </summary>
        private RenderFragment RenderThemeItem(string theme, string cssClass, string iconClass, string title, string description) => builder =>
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "class", cssClass + (ActiveTheme == theme ? "active" : ""));
            // The lambda captures this item's theme name, so each button selects its own theme.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectTheme(theme)));
            builder.AddMarkupContent(3, $"<i class=\"{iconClass}\"></i>");
            builder.OpenElement(4, "div");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "user-sub-title");
            builder.AddContent(7, title);
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "user-sub-desc");
            builder.AddContent(10, description);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(11, "<i class=\"fa-solid fa-check sub-check\"></i>");
            builder.CloseElement();
        };

        #endregion

        #region Life Cycle Methods

        private ToastProvider Toast { get; set; }

        /// <summary>
        /// Set when the session request returns no ICERIK; the first render then shows the error
        /// message and signs out instead of doing the JS setup.
        /// </summary>
        private bool error = false;

        protected override async Task OnInitializedAsync()
        {

            #region Menu Permission
            // Session data for the current user; the call is not awaited and its Response is read
            // directly.
            var userSessionDataReq = Api.Send<DashboardResultModel>(EndPoints.DashboardGet);
            // Everything below runs only when the response carries an ICERIK; otherwise the
            // component keeps its defaults and flags the error.
            if (userSessionDataReq.Response?.ICERIK != null)
            {
                superuser = userSessionDataReq.Response?.ICERIK.superuser ?? 1;
                userName = userSessionDataReq.Response?.ICERIK?.kullanici_adi ?? "NULL";
                email = userSessionDataReq.Response?.ICERIK?.e_posta ?? "NULL";
                // Unlike the name and e-mail, a missing company name falls back to an empty
                // string, not "NULL".
                companyName = userSessionDataReq.Response?.ICERIK?.firma_adi ?? "";
                menuYetki = userSessionDataReq.Response?.ICERIK?.menu_yetki?.ToList() ?? [];
                // If the response has no rol_id, role stays null and the Dashboard is never opened
                // automatically.
                role = userSessionDataReq.Response?.ICERIK?.rol_id;


                ((CustomAuthStateProvider)authProvider).FirmaName = companyName;
                ((CustomAuthStateProvider)authProvider).UserName = userName;
                ((CustomAuthStateProvider)authProvider).SuperUser = superuser == 1;

                // Permission names come from each user_yetki entry's adi; null names become empty
                // strings, and a missing list becomes an empty one.
                permissionManager.Initialize(menuYetki, userSessionDataReq.Response?.ICERIK?.user_yetki?.Select(l => l.adi ?? "")?.ToList() ?? []);
                // Prepares searchedMenuYetki with the favorites entry in front, so the search list
                // is ready before any typing.
                RebuildSearchedMenu();


                await base.OnInitializedAsync();
            }
            else
            {
                // Returning here skips the provider and permission setup; OnAfterRenderAsync acts
                // on the flag.
                error = true;
                return;
            }
            #endregion




        }
        private bool IsThemeMenuOpen { get; set; }
        private void OpenMenu() => IsThemeMenuOpen = true;
        private void CloseMenu() => IsThemeMenuOpen = false;
        /// <summary>
        /// Starts as "system" and is replaced after the first render by the mode reported by
        /// KTThemeMode.getMode, or "system" if that is null.
        /// </summary>
        string ActiveTheme { get; set; } = "system";
        /// <summary>
        /// Stores the chosen label (light, dark or system) for the check mark but sends a concrete
        /// mode to the theme script: for "system" it asks getSystemMode and uses its answer, or
        /// "dark" if that is null. Any interop exception is caught and ignored, and ActiveTheme
        /// keeps the new value.
        /// </summary>
        private async Task SelectTheme(string theme)
        {
            ActiveTheme = theme;
            IsThemeMenuOpen = false;
            try
            {
                if (theme == "system")
                {
                    var sys = await JS.InvokeAsync<string>("KTThemeMode.getSystemMode");
                    theme = sys ?? "dark";
                }
                await JS.InvokeVoidAsync("KTThemeMode.setMode", theme);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Ensures the automatic Dashboard opening happens at most once.
        /// </summary>
        private bool panoAcildi;
        /// <summary>
        /// The layout hands TabLayout down in its re-render after its own first render: role 0's
        /// dashboard opens when the tabs first arrive.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Parameters are set again on every parent re-render, so the flag keeps the Dashboard
            // from opening again; role must already be 0 from the session data.
            if (!panoAcildi && role == 0 && TabLayout != null)
            {
                panoAcildi = true;
                await TabLayout.OpenPage<global::Client.Pages.Dashboard>();
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // On the error path the message is shown and sign-out runs, and the JS setup below
                // is skipped.
                if (error)
                {
                    await messageBoxManager?.ShowError("Veritabanınız güncelleniyor, lütfen daha sonra tekrar deneyiniz.");
                    SingOutClicked();
                    return;
                }
                // The ??= keeps an already imported module instead of importing it again.
                _jsModule ??= await JS.InvokeAsync<IJSObjectReference>("import", "./Pages/Comps/LeftMenu.razor.js");

                // An absent layout attribute becomes "", which selects the default logo.
                sidebar = await JS.InvokeAsync<string>("document.body.getAttribute", "data-kt-app-layout") ?? "";

                // The reference must exist before InitDraggableHamburger receives it, because that
                // script calls back into ToggleMobileMenuFromJS.
                _objRef = DotNetObjectReference.Create(this);
                await _jsModule.InvokeVoidAsync("InitDraggableHamburger", _objRef);

                // "on" means collapsed; a missing attribute is treated as "off", so the sidebar
                // starts expanded.
                string sidebarState = await JS.InvokeAsync<string>("document.body.getAttribute", "data-kt-app-sidebar-minimize") ?? "off";
                IsCollapsed = sidebarState == "on";
                // Re-renders so the logo and collapse state read above show up at once.
                await InvokeAsync(StateHasChanged);

                // Draws the profile picture on both canvases, the footer one and the popup one,
                // which exist only after the first render.
                await _jsModule.InvokeVoidAsync("WriteProfilePicture", UserName, "profile-picture-canvas", "'#0a0b0c'");
                await _jsModule.InvokeVoidAsync("WriteProfilePicture", UserName, "profile-picture-canvas-popup", "'#0a0b0c'");

                await _jsModule.InvokeVoidAsync("InitFlyout");

                await InvokeAsync(StateHasChanged);
                var mode = await JS.InvokeAsync<string>("KTThemeMode.getMode");
                ActiveTheme = mode ?? "system";

                // Removing the page-loading attribute from the body happens only after the sidebar
                // is set up.
                await JS.InvokeVoidAsync("document.body.removeAttribute", "data-kt-app-page-loading");

                ShortcutManager.Pressed += PressedKey;

                // The tab change handler is attached only if TabLayout is already set at the first
                // render.
                if (TabLayout != null)
                {
                    TabLayout.OnActiveTabChanged += HandleTabChanged;
                }
            }

            await base.OnAfterRenderAsync(firstRender);
        }
        /// <summary>
        /// Full type name of the active page, passed down to the Menu components to mark the
        /// current entry.
        /// </summary>
        private string CurrentActivePageName { get; set; }
        /// <summary>
        /// Looks up the active page through TabPageManager and stores its full type name; nothing
        /// changes when no page is active. InvokeAsync is used because the event may be raised
        /// outside the renderer's context.
        /// </summary>
        private void HandleTabChanged()
        {
            var activeTab = TabPageManager.GetTabLayout()?.GetActivePage();
            if (activeTab != null)
            {
                CurrentActivePageName = activeTab.GetType().FullName;
                InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Called from the draggable hamburger script through _objRef; calls from JS do not
        /// re-render on their own, so StateHasChanged is called here.
        /// </summary>
        [JSInvokable]
        public void ToggleMobileMenuFromJS()
        {
            IsMobileOpen = !IsMobileOpen;
            StateHasChanged();
        }
        /// <summary>
        /// Releases the JS object reference and detaches the tab change handler if TabLayout is
        /// set.
        /// </summary>
        public void Dispose()
        {
            _objRef?.Dispose();
            if (TabLayout != null)
            {
                TabLayout.OnActiveTabChanged -= HandleTabChanged;
            }
        }
        #endregion

        #region Event methods
        /// <summary>
        /// Each key-up disposes the previous timer and starts a one-shot 300 ms timer
        /// (Timeout.Infinite as period), so typing "abc" quickly gives one search for "abc" about
        /// 300 ms after the last key. The callback runs outside the renderer, so it reads the input
        /// through JS and applies the result through InvokeAsync.
        /// </summary>
        void OnKeyUpHandler(KeyboardEventArgs e)
        {
            _debounceTimer?.Dispose();
            _debounceTimer = new Timer(async _ =>
            {
                var currentValue = await JsRuntime.InvokeAsync<string>("eval", "document.getElementById('menu-search').value");
                menuSearchText = currentValue;
                await InvokeAsync(() =>
                {
                    SearchMenu(currentValue);
                    StateHasChanged();
                });
            }, null, 300, Timeout.Infinite);
        }

        /// <summary>
        /// Empties the text, so the next render writes an empty value into the input and hides the
        /// clear button and result list.
        /// </summary>
        private void ClearSearch()
        {
            menuSearchText = "";
            SearchMenu("");
        }

        /// <summary>
        /// Non-empty text gives a flat list of matches gathered from every top-level menu; empty
        /// text restores the full list with favorites.
        /// </summary>
        private void SearchMenu(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                this.searchedMenuYetki = this.menuYetki.SelectMany(l => l.SearchYetkiler(text)).ToList();
            }
            else
            {
                RebuildSearchedMenu();
            }
            StateHasChanged();
        }
        /// <summary>
        /// ToList copies the list, so inserting the favorites entry at index 0 leaves menuYetki
        /// unchanged.
        /// </summary>
        private void RebuildSearchedMenu()
        {
            searchedMenuYetki = menuYetki.ToList();
            searchedMenuYetki.Insert(0, new MenuYetki
            {
                ad = Localizer["favoriler"],
                favori = false,
                id = -1,
                ikon = "fa-solid fa-star",
                lisans = true,
                yetki = true,
                reflection_name = "",
                sira = 0,
                SubMenus = MenuYetki.GetFavorites(menuYetki),
                ust_menu_id = null
            });
        }
        /// <summary>
        /// Passed to the Menu components; it queues OnInitializedAsync and a re-render on Task.Run
        /// and returns without waiting for them.
        /// </summary>
        protected async Task ReloadMenu()
        {
            Task.Run(() =>
            {
                OnInitializedAsync();
                InvokeAsync(StateHasChanged);
            });
        }

        /// <summary>
        /// Collapsing also closes the user popup, sets the body attribute to "on", narrows the
        /// --sidebar-w CSS variable to 68px and runs InitFlyout again.
        /// </summary>
        private async Task CollapseSidebar()
        {
            IsCollapsed = true;
            IsUserPopupOpen = false;
            await JS.InvokeVoidAsync("document.body.setAttribute", "data-kt-app-sidebar-minimize", "on");
            await JS.InvokeVoidAsync("eval", "document.documentElement.style.setProperty('--sidebar-w','68px')");
            if (_jsModule != null) await _jsModule.InvokeVoidAsync("InitFlyout");
        }

        /// <summary>
        /// Expanding sets the body attribute to "off" and points --sidebar-w back at the theme's
        /// sidebar width variable.
        /// </summary>
        private async Task ExpandSidebar()
        {
            IsCollapsed = false;
            await JS.InvokeVoidAsync("document.body.setAttribute", "data-kt-app-sidebar-minimize", "off");
            await JS.InvokeVoidAsync("eval", "document.documentElement.style.setProperty('--sidebar-w','var(--bs-app-sidebar-width)')");
        }

        private void ToggleMobileMenu()
        {
            IsMobileOpen = !IsMobileOpen;
        }

        /// <summary>
        /// Re-renders only when the menu was actually open; every popup action calls this first so
        /// the mobile sidebar closes before it acts.
        /// </summary>
        private void CloseMobileMenu()
        {
            if (IsMobileOpen)
            {
                IsMobileOpen = false;
                StateHasChanged();
            }
        }

        private void ToggleUserPopup()
        {
            IsUserPopupOpen = !IsUserPopupOpen;
        }

        private void ClosePopups()
        {
            IsUserPopupOpen = false;
        }
        /// <summary>
        /// The license flag is checked before the permission flag, so an entry failing both shows
        /// only the license message. When both pass and reflection_name is set, the type is
        /// resolved by name; an unknown name gives null, and the Type overload returns without
        /// acting.
        /// </summary>
        protected async Task OpenPageTabLayout(MenuYetki item)
        {
            CloseMobileMenu();
            if (TabLayout == null) return;

            if (item.lisans == false)
            {
                Toast?.ShowInfo(Localizer["sectiginizmenuyelisansinizyetersizdir"]);
                return;
            }
            else if (item.yetki == false)
            {
                Toast?.ShowInfo(Localizer["sectiginizmenuyeyetkinizyetersizdir"]);
                return;
            }
            else if (!string.IsNullOrEmpty(item.reflection_name))
            {
                Type? type = Type.GetType(item.reflection_name);
                await OpenPageTabLayout(type);
            }
        }

        /// <summary>
        /// Finds the tab layout's public OpenPage methods, takes the one with a single (string,
        /// object)[] parameter, binds it to pageType with MakeGenericMethod and awaits the returned
        /// Task. If no such method exists, nothing happens and the active page name is not changed.
        /// </summary>
        protected async Task OpenPageTabLayout(Type pageType)
        {
            CloseMobileMenu();
            if (pageType == null || TabLayout == null) return;

            // Tüm OpenPage metodlarını bul
            var methods = TabLayout.GetType().GetMethods()
                .Where(m => m.Name == "OpenPage");

            // Tek parametreli olanını bul
            var m = methods.FirstOrDefault(l => l.GetParameters().Length == 1 && l.GetParameters()[0].ParameterType == typeof((string, object)[])
            );

            if (m != null)
            {
                // Generic method olduğundan MakeGenericMethod ile sayfa tipiyle birleştirilir
                var genericMethod = m.MakeGenericMethod(pageType);
                // The single argument is an array with one named pair handed to the layout's
                // OpenPage.
                var awaiter = new (string, object)[] { ("LEFTMENUCLICK", 123) };

                await (Task)genericMethod.Invoke(TabLayout, [awaiter]);

                // Active page name'i güncelle
                CurrentActivePageName = pageType.FullName;
                // Re-renders so the Menu components mark the newly opened page as active.
                StateHasChanged();
            }
        }

        /// <summary>
        /// The full reload to "/" happens only when the response status is OK, DURUM equals the
        /// success message and ICERIK is true; in any other case the user stays on the current
        /// page.
        /// </summary>
        protected virtual void SingOutClicked()
        {
            CloseMobileMenu();
            var req = Api.Send<bool>(EndPoints.AuthSingOut);
            if (req.Status == System.Net.HttpStatusCode.OK)
            {
                if (req.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
                {
                    if (req.Response?.ICERIK == true)
                    {
                        Navigation.NavigateTo("/", true);
                    }
                }
            }
        }

        protected virtual async Task ShowLoginLogs()
        {
            CloseMobileMenu();
            if (loginLogs != null)
            {
                // Runs only once the LoginLogs reference has been captured by a render.
                await loginLogs.Init();
            }
        }
        /// <summary>
        /// Shows the loading overlay around the company change request. If the first returned entry
        /// carries a token, that token and its userFrm replace the authentication state and the app
        /// reloads to "/". Otherwise the SelectCompany dialog gets the list; a null choice aborts,
        /// and a chosen database and company are exchanged for a new token, with a reload only when
        /// that token is non-empty.
        /// </summary>
        private async Task ChangeFirmaClicked()
        {
            CloseMobileMenu();
            await LoadingManager.Show();
            var result = Api.Send<List<LoginResultModel>>(EndPoints.AuthChangeFirma);
            await LoadingManager.Hide();
            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI))
            {
                var userData = result.Response?.ICERIK ?? [];
                if (!string.IsNullOrEmpty(userData.FirstOrDefault()?.token))
                {
                    // E-postaya ait tek firma varsa
                    await ((CustomAuthStateProvider)authProvider).UpdateAuthenticationState(new()
                    {
                        token = userData.First().token,
                        userFrmModel = userData.First().userFrm
                    });
                    Navigation.NavigateTo("/", true);
                }
                else
                {
                    // E-postaya ait birden fazla firma varsa
                    var selectedDataBase = await selectCompany?.Show(userData);

                    // A null result ends the flow without any further request.
                    if (selectedDataBase == null) return;

                    var tokenReq = Api.Send<TokenResultModel>(EndPoints.AuthChangeFirmaToken, new TokenModel
                    {
                        dbId = selectedDataBase.Value.dbId,
                        firmaId = selectedDataBase.Value.compId,
                        projectId = 13
                    });

                    // All four checks must pass; a failed or empty token response leaves the
                    // current session unchanged.
                    if (tokenReq.Status == System.Net.HttpStatusCode.OK
                        && tokenReq.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI)
                        && tokenReq.Response?.ICERIK != null
                        && !string.IsNullOrEmpty(tokenReq.Response.ICERIK.TOKEN))
                    {
                        await ((CustomAuthStateProvider)authProvider).UpdateAuthenticationState(new()
                        {
                            token = tokenReq.Response.ICERIK.TOKEN,
                            userFrmModel = tokenReq.Response.ICERIK.userFrm
                        });
                        Navigation.NavigateTo("/", true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the culture differs from the current one. It sets both current cultures,
        /// then reloads through the Culture/Set endpoint with the culture and the escaped path and
        /// query. For example, at /orders?id=5 under "tr-TR", it goes to
        /// "Culture/Set?culture=en-US&amp;redirectUri=%2Forders%3Fid%3D5".
        /// </summary>
        void LangChanged(string cultureCode)
        {
            CloseMobileMenu();
            var culture = new System.Globalization.CultureInfo(cultureCode);
            if (culture is null)
                return;

            if (System.Globalization.CultureInfo.CurrentCulture.Name != culture.Name)
            {
                // Keeps only the path and query, so the redirect target stays relative to the
                // site.
                var redirectUri = new Uri(Navigation.Uri).GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);
                System.Globalization.CultureInfo.CurrentCulture = culture;
                System.Globalization.CultureInfo.CurrentUICulture = culture;
                Navigation.NavigateTo("Culture/Set?culture=" + Uri.EscapeDataString(culture.Name) + "&redirectUri=" + Uri.EscapeDataString(redirectUri), true);
            }
        }
        private void PressedKey(object sender, Components.Models.ShortcutEventArgs e)
        {
        }
        #endregion
    }
}
