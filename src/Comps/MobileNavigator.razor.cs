/*
 * Code-behind for a Blazor mobile navigation bar: a bottom tab bar that can shrink, a slide-up
 * sheet of menus, an account popup and a theme menu, all driven by private boolean flags. On first
 * render it imports a JavaScript module and hands it a .NET reference, so that gestures in the
 * browser can call back into the JSInvokable methods to close overlays or change the bar size.
 * Opening a page records the menu id, closes the sheet, minimizes the bar and then passes the item
 * to the parent's callback. Account actions (language, company switch, sign-out, login logs) call
 * the API or the auth provider and end in a forced full reload of the app.
 */
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Providers;
using Client.Providers.Models;
using Client.Services;
using Client.Utilities;
using QUAVINEXModels.Models.BaseBussinesModels;
using QUAVINEXModels.Models.BaseBussinesModels.ResultModels;
using QUAVINEXModels.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Globalization;

namespace Client.Pages.Comps
{
    public partial class MobileNavigator : ComponentBase, IAsyncDisposable
    {
        [Inject] IJSRuntime JS { get; set; }
        [Inject] IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
        [Inject] PermissionManager permissionManager { get; set; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] Services.MessageBoxManager messageBoxManager { get; set; }
        [Inject] Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authProvider { get; set; }
        [Inject] HttpClient HttpClient { get; set; }
        [Inject] TabLayoutManager TabPageManager { get; set; }
        [Inject] EnumService EnumService { get; set; }
        [Inject] DateTimeService DateTimeService { get; set; }
        [Inject] IJSRuntime JsRuntime { get; set; }
        [Inject] AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] Services.ParametreService parametreler { get; set; }
        [Inject] NavigationManager Navigation { get; set; }
        [Inject] ShortcutManager ShortcutManager { get; set; }
        [Inject] ApiService Api { get; set; }
        [Parameter] public List<MenuYetki> Menus { get; set; } = new();
        [Inject] LoadingManager LoadingManager { get; set; }
        [Inject] IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Called by HandleOpenPage after the local state has already changed; when null, a tab
        /// click only updates this component.
        /// </summary>
        [Parameter] public Func<MenuYetki, Task> OpenPageCallback { get; set; }
        bool IsThemeMenuMobileOpen = false;
        /// <summary>
        /// Keeps the user's choice, including "system", even though SelectTheme passes a concrete
        /// mode to the theme script.
        /// </summary>
        private string ActiveTheme { get; set; } = "system";
        private string userName = "";
        private string companyName = "";
        private bool IsSheetOpen = false;
        private int? ActiveMenuId = null;
        /// <summary>
        /// When true, the first "all" click expands the bar instead of toggling the sheet (see
        /// OnTumuClick).
        /// </summary>
        private bool IsTabBarMini = false;
        private bool IsHesapPopupOpen = false;
        /// <summary>
        /// Both JS references stay null until the first render, which is why DisposeAsync checks
        /// them.
        /// </summary>
        private IJSObjectReference _jsModule;
        private DotNetObjectReference<MobileNavigator> _objRef;
        private SelectCompany selectCompany { get; set; } = null!;
        private LoginLogs loginLogs { get; set; } = null!;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                _jsModule = await JS.InvokeAsync<IJSObjectReference>("import", "./Pages/Comps/MobileNavigator.razor.js?v=3");
                // The object reference lets the module call the JSInvokable methods on this
                // instance, and it must be disposed to release the instance.
                _objRef = DotNetObjectReference.Create(this);
                await _jsModule.InvokeVoidAsync("InitSwipeToClose", _objRef);

                var themeMode = await JS.InvokeAsync<string>("KTThemeMode.getMode");
                // A null result from the script falls back to "system", so ActiveTheme is never
                // null.
                ActiveTheme = themeMode ?? "system";

                // A direct cast, so the injected provider must be a CustomAuthStateProvider or
                // this throws InvalidCastException.
                userName = ((CustomAuthStateProvider)authProvider).UserName;
                companyName = ((CustomAuthStateProvider)authProvider).FirmaName;

                // Avatars are drawn only for a known user, once for the 30-pixel small slot and
                // once for the 44-pixel large slot.
                if (!string.IsNullOrEmpty(userName))
                {
                    await _jsModule.InvokeVoidAsync("WriteProfilePicture", userName, "#mob-nav-avatar-small", "#13181f", 30);
                    await _jsModule.InvokeVoidAsync("WriteProfilePicture", userName, "#mob-nav-avatar-large", "#13181f", 44);
                }
            }
        }
        private void ToggleHesapPopup()
        {
            IsHesapPopupOpen = !IsHesapPopupOpen;
            // Opening the popup closes the sheet so the two overlays never show together; closing
            // it leaves the sheet unchanged.
            if (IsHesapPopupOpen) IsSheetOpen = false;
        }
        void ToggleThemeMenuMobile()
        {
            IsThemeMenuMobileOpen = !IsThemeMenuMobileOpen;
        }
        /// <summary>
        /// A two-step click: with IsTabBarMini=true and IsSheetOpen=false, the first click only
        /// expands the bar, and the next click opens the sheet.
        /// </summary>
        void OnTumuClick()
        {
            IsHesapPopupOpen = false;
            if (IsTabBarMini)
            {
                IsTabBarMini = false;
                return;
            }
            else
            {
                IsSheetOpen = !IsSheetOpen;
            }
        }
        /// <summary>
        /// If the choice is "system", the OS mode is resolved first, with "dark" as the fallback
        /// when the script returns null. Script errors are swallowed, so the menu state above stays
        /// updated either way.
        /// </summary>
        private async Task SelectTheme(string theme)
        {
            ActiveTheme = theme;
            IsThemeMenuMobileOpen = false;

            try
            {
                if (theme == "system")
                {
                    var sysMode = await JS.InvokeAsync<string>("KTThemeMode.getSystemMode");
                    theme = sysMode ?? "dark";
                }
                await JS.InvokeVoidAsync("KTThemeMode.setMode", theme);
            }
            catch (Exception)
            {
            }
        }
        void CloseSheet()
        {
            IsSheetOpen = false;
        }

        /// <summary>
        /// Calls from JS come from outside Blazor's event pipeline, so these methods call
        /// StateHasChanged themselves.
        /// </summary>
        [JSInvokable]
        public void CloseSheetFromJS()
        {
            IsSheetOpen = false;
            StateHasChanged();
        }

        [JSInvokable]
        public void SetTabBarMini(bool isMini)
        {
            // Re-renders only on a real change, so repeated calls with the same value cost
            // nothing.
            if (IsTabBarMini != isMini)
            {
                IsTabBarMini = isMini;
                StateHasChanged();
            }
        }

        [JSInvokable]
        public void CloseHesapPopupFromJS()
        {
            if (IsHesapPopupOpen)
            {
                IsHesapPopupOpen = false;
                StateHasChanged();
            }
        }

        [JSInvokable]
        public void SetNavigationBarHeight(int height)
        {
            StateHasChanged();
        }
        private async Task OnTabClick(MenuYetki item)
        {
            await HandleOpenPage(item);
        }

        /// <summary>
        /// State is set and rendered before the callback is awaited, so the sheet closes at once
        /// even if opening the page takes time.
        /// </summary>
        private async Task HandleOpenPage(MenuYetki item)
        {
            ActiveMenuId = item.id;
            CloseSheet();
            IsTabBarMini = true;
            StateHasChanged();
            if (OpenPageCallback != null)
                await OpenPageCallback(item);
        }

        /// <summary>
        /// Collects up to four favorite items that have a reflection_name, deduplicated by id, in
        /// menu order. For example, favorites with ids 3, 3, 7, 9, 12 and 15 give 3, 7, 9 and 12.
        /// </summary>
        private List<MenuYetki> GetFavorites()
        {
            var list = new List<MenuYetki>();
            if (Menus == null) return list;

            // The lazy enumeration lets the break at four items stop the tree walk early.
            var allLeaves = Menus.SelectMany(m => FlattenMenu(m));

            foreach (var item in allLeaves)
            {
                if (item.favori && !list.Any(f => f.id == item.id) && !string.IsNullOrEmpty(item.reflection_name))
                {
                    list.Add(item);
                    if (list.Count == 4) break;
                }
            }
            return list;
        }

        /// <summary>
        /// Pre-order recursive walk: each node is yielded before its descendants, so a favorite
        /// parent comes before favorite children.
        /// </summary>
        private IEnumerable<MenuYetki> FlattenMenu(MenuYetki menu)
        {
            yield return menu;
            if (menu.SubMenus != null)
            {
                foreach (var child in menu.SubMenus)
                {
                    foreach (var sub in FlattenMenu(child))
                    {
                        yield return sub;
                    }
                }
            }
        }

        private void OnLogoutClick()
        {
        }
        public async ValueTask DisposeAsync()
        {
            // Safe to run even when the component never rendered, because both fields may still be
            // null.
            _objRef?.Dispose();
            if (_jsModule is not null)
            {
                await _jsModule.DisposeAsync();
            }
        }
        void LangChanged(string cultureCode)
        {
            IsSheetOpen = false;
            IsTabBarMini = true;
            IsHesapPopupOpen = false;
            // An unknown culture code makes the CultureInfo constructor throw.
            var culture = new CultureInfo(cultureCode);

            if (culture != null)
            {
                if (CultureInfo.CurrentCulture.Name != culture.Name)
                {
                    // The current path and query are kept as redirectUri, so after the forced
                    // reload through Culture/Set the user returns to the same page.
                    var path = new Uri(Navigation.Uri).GetComponents(UriComponents.PathAndQuery, UriFormat.Unescaped);

                    CultureInfo.CurrentCulture = culture;
                    CultureInfo.CurrentUICulture = culture;

                    Navigation.NavigateTo("Culture/Set?culture=" + Uri.EscapeDataString(culture.Name) + "&redirectUri=" + Uri.EscapeDataString(path), forceLoad: true);
                }
            }
        }
        /// <summary>
        /// The menus are closed, and the first request runs with the loading indicator shown. A
        /// success needs HTTP 200 and a DURUM equal to the success message.
        /// </summary>
        private async Task ChangeFirmaClicked()
        {
            IsSheetOpen = false;
            IsTabBarMini = true;
            IsHesapPopupOpen = false;

            await LoadingManager.Show();
            var result = Api.Send<List<LoginResultModel>>(EndPoints.AuthChangeFirma);
            await LoadingManager.Hide();

            if (result.Status == System.Net.HttpStatusCode.OK && result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.İşlemBasarili))
            {
                var items = result.Response.ICERIK ?? new List<LoginResultModel>();
                // If the first result already carries a token, the session is updated and the app
                // reloads with no company prompt.
                if (!string.IsNullOrEmpty(items.FirstOrDefault()?.token))
                {
                    await ((CustomAuthStateProvider)authProvider).UpdateAuthenticationState(new UserSession
                    {
                        token = items.First().token,
                        userFrmModel = items.First().userFrm
                    });
                    Navigation.NavigateTo("/", forceLoad: true);
                    return;
                }

                // Otherwise the user picks a company. The tuple's first value is sent as dbId and
                // the second as firmaId, and a null pick cancels.
                var item = await selectCompany?.Show(items)!;
                if (item is null) return;

                var result2 = Api.Send<TokenResultModel>(EndPoints.AuthChangeFirmaToken, new TokenModel
                {
                    dbId = item.Value.Item1,
                    firmaId = item.Value.Item2,
                    projectId = 13,
                });

                if (result2.Status == System.Net.HttpStatusCode.OK)
                {
                    // The session is switched only when the second reply has a success status and
                    // a non-empty token; otherwise nothing changes.
                    if (result2.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.İşlemBasarili) && result2.Response?.ICERIK != null && !string.IsNullOrEmpty(result2.Response.ICERIK.TOKEN))
                    {
                        await ((CustomAuthStateProvider)authProvider).UpdateAuthenticationState(new UserSession
                        {
                            token = result2.Response.ICERIK.TOKEN,
                            userFrmModel = result2.Response.ICERIK!.userFrm
                        });
                        Navigation.NavigateTo("/", forceLoad: true);
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the app only when the call returns HTTP 200, a success DURUM and a true ICERIK;
        /// any other result leaves the page as it is.
        /// </summary>
        protected virtual void SingOutClicked()
        {
            var result = Api.Send<bool>(EndPoints.AuthSingOut);
            if (result.Status == System.Net.HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(QUAVINEXModels.Enums.NUMARATOR.İşlemBasarili))
                {
                    if (result.Response?.ICERIK ?? false) Navigation.NavigateTo("/", forceLoad: true);
                }
            }
        }
        /// <summary>
        /// Closes the overlays and minimizes the bar before the login log view starts; nothing
        /// happens when loginLogs is null.
        /// </summary>
        protected virtual async Task ShowLoginLogs()
        {
            IsSheetOpen = false;
            IsTabBarMini = true;
            IsHesapPopupOpen = false;

            if (loginLogs is not null) await loginLogs.Init();
        }
    }
}
