using System.Reflection;
using Client.Components.Attributes;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Newtonsoft.Json;

namespace Client.Components.General
{
    /// <summary>
    /// The tab host of the screens. OpenPage opens a component as a tab (or, with the "FromPopup"
    /// parameter, as a popup over the tabs); the strip switches and closes tabs; a popup page hands
    /// its choice back to the page that opened it through SendPopupData.
    /// </summary>
    public partial class TabPageLayout : ComponentBase, IDisposable
    {
        private const string SessionKey = "TabPageLayout_Pages";

        [Inject] private TabLayoutManager TabLayoutManager { get; set; }
        [Inject] private IServiceProvider Services { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }

        /// <summary>
        /// When true, the open pages are kept in the browser storage and opened again on the next
        /// visit.
        /// </summary>
        [Parameter] public bool SaveAndLoadPages { get; set; }

        /// <summary>
        /// Drawn while no tab is open.
        /// </summary>
        [Parameter] public RenderFragment BackGroundPage { get; set; }

        /// <summary>
        /// Raised when another tab becomes the active one, or the active tab closes.
        /// </summary>
        public event Action OnActiveTabChanged;

        private readonly List<TabItem> tabs = new();
        private readonly List<TabItem> popups = new();
        private readonly List<TabItem> pendingCreated = new();
        private TabItem activeTab;
        private ITabLayoutPage lastPopupParent;
        private bool pagesLoaded;

        private class TabItem
        {
            public Guid Key { get; } = Guid.NewGuid();
            public Type Type { get; init; }
            public Dictionary<string, object> Parameters { get; init; } = new();
            public ITabLayoutPage Parent { get; set; }
            public bool IsPopup { get; init; }
            public object Instance { get; set; }
            public Task Creating { get; set; } = Task.CompletedTask;
            public ITabLayoutPage Page => Instance as ITabLayoutPage;

            public string Title
            {
                get
                {
                    var title = Page?.Title;
                    if (!string.IsNullOrEmpty(title))
                        return title;
                    return Type.GetCustomAttribute<TabPageAttribute>()?.Title ?? Type.Name;
                }
            }
        }

        protected override void OnInitialized()
        {
            TabLayoutManager?.SetTabLayout(this);
            rotaKaydi = Navigation?.RegisterLocationChangingHandler(RotaDegisiyor);
        }

        #region Routes

        private IDisposable rotaKaydi;
        private static Dictionary<string, Type> rotalar;

        /// <summary>
        /// A link to the route of a page ([TabPage(title, route)]) opens that page as a tab, with the
        /// link's query values as its parameters, and the tabs stay.
        /// </summary>
        private ValueTask RotaDegisiyor(LocationChangingContext context)
        {
            var tip = RotaninSayfasi(context.TargetLocation, out var parametreler);
            if (tip == null)
                return ValueTask.CompletedTask;
            context.PreventNavigation();
            return new ValueTask(Open(tip, null, false, parametreler));
        }

        private Type RotaninSayfasi(string adres, out (string, object)[] parametreler)
        {
            parametreler = Array.Empty<(string, object)>();
            var yol = "/" + Navigation.ToBaseRelativePath(Navigation.ToAbsoluteUri(adres).ToString());
            var sorgu = yol.IndexOf('?');
            var yolu = (sorgu < 0 ? yol : yol[..sorgu]).Split('#')[0].TrimEnd('/');
            if (!Rotalar().TryGetValue(yolu, out var tip))
                return null;
            if (sorgu >= 0)
                parametreler = yol[(sorgu + 1)..].Split('#')[0].Split('&', StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split('=', 2))
                    .Select(p => (Uri.UnescapeDataString(p[0]), (object)(p.Length > 1 ? Uri.UnescapeDataString(p[1]) : "")))
                    .ToArray();
            return tip;
        }

        /// <summary>The pages that declare a tab route, from the assemblies that use this library.</summary>
        private static Dictionary<string, Type> Rotalar()
        {
            if (rotalar != null)
                return rotalar;
            var kutuphane = typeof(TabPageAttribute).Assembly.GetName().Name;
            var sonuc = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == kutuphane)))
            {
                Type[] tipler;
                try { tipler = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { tipler = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in tipler)
                {
                    var rota = t.GetCustomAttribute<TabPageAttribute>()?.Route;
                    if (!string.IsNullOrEmpty(rota))
                        sonuc.TryAdd(rota.TrimEnd('/'), t);
                }
            }
            return rotalar = sonuc;
        }

        #endregion

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // A page's route as the address the program starts at (a reload of /uretimemri/kayit) opens it.
            if (firstRender && Navigation != null && RotaninSayfasi(Navigation.Uri, out var acilis) is Type acilacak)
                await Open(acilacak, null, false, acilis);

            if (firstRender && SaveAndLoadPages && !pagesLoaded)
            {
                pagesLoaded = true;
                await LoadPages();
            }

            if (pendingCreated.Count > 0)
            {
                var created = pendingCreated.ToList();
                pendingCreated.Clear();
                foreach (var item in created)
                {
                    if (item.Page != null)
                    {
                        await item.Creating;
                        // What the page loaded while being created shows without waiting for an event.
                        if (item.Page is ComponentBase sayfa && Find(item.Page) != null)
                            StateHasChangedMethod?.Invoke(sayfa, null);
                    }
                }
                StateHasChanged();
            }
        }

        #region Opening

        public Task OpenPage<T>(params (string, object)[] parameters) => Open(typeof(T), null, false, parameters);

        public Task OpenPage<T>(TabPageParameter parameter) => Open(typeof(T), null, false, parameter);

        /// <summary>
        /// Opens the page with the given page as its Parent. The parent is typed object so that a
        /// single target-typed parameter, OpenPage&lt;T&gt;(new("id", 1)), still picks the overload above.
        /// </summary>
        public Task OpenPage<T>(object parent, params (string, object)[] parameters) => Open(typeof(T), parent as ITabLayoutPage, true, parameters);

        public Task OpenPage<T>(object parent, bool popup, params (string, object)[] parameters)
            => Open(typeof(T), parent as ITabLayoutPage, true, popup ? parameters.Append(("FromPopup", true)).ToArray() : parameters);

        private Task Open(Type type, ITabLayoutPage parent, bool parentGiven, (string, object)[] parameters)
            => InvokeAsync(() => OpenCore(type, parent, parentGiven, parameters));

        private async Task OpenCore(Type type, ITabLayoutPage parent, bool parentGiven, (string, object)[] parameters)
        {
            if (type == null || !typeof(IComponent).IsAssignableFrom(type) || type.IsAbstract)
                return;

            var pageParameters = new Dictionary<string, object>();
            foreach (var (key, value) in parameters ?? Array.Empty<(string, object)>())
            {
                if (key != null)
                    pageParameters[key] = value;
            }

            var asPopup = pageParameters.TryGetValue("FromPopup", out var fromPopup) && fromPopup is bool b && b;
            if (!parentGiven && !pageParameters.ContainsKey("LEFTMENUCLICK"))
                parent = GetActivePage();

            if (!asPopup)
            {
                var open = tabs.FirstOrDefault(t => t.Type == type && t.Page != null && t.Page.SinglePage);
                if (open != null)
                {
                    await ActivateTab(open);
                    await open.Page.OnSinglePageAlreadyOpenOpened(new TabLayoutCreatingPageEventArgs(this)
                    {
                        GUID = open.Page.GUID,
                        Parameters = pageParameters,
                        Parent = parent
                    });
                    await RefreshPage(open.Page);
                    return;
                }
            }

            var item = new TabItem
            {
                Type = type,
                Parameters = pageParameters,
                Parent = parent,
                IsPopup = asPopup
            };

            if (asPopup)
            {
                popups.Add(item);
                lastPopupParent = null;
            }
            else
            {
                tabs.Add(item);
                activeTab = item;
            }

            await InvokeAsync(StateHasChanged);
            if (!asPopup)
                OnActiveTabChanged?.Invoke();
            await SavePages();
        }

        /// <summary>
        /// The parameters whose name is a [Parameter] of the page go to it as component parameters;
        /// all of them are also the page's PageParameters.
        /// </summary>
        private RenderFragment RenderPage(TabItem item) => builder =>
        {
            builder.OpenComponent(0, item.Type);
            foreach (var parameter in item.Parameters)
            {
                var property = item.Type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(p => string.Equals(p.Name, parameter.Key, StringComparison.OrdinalIgnoreCase) && p.GetCustomAttribute<ParameterAttribute>() != null);
                if (property == null)
                    continue;
                if (parameter.Value == null ? property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null
                                            : !property.PropertyType.IsInstanceOfType(parameter.Value))
                    continue;
                builder.AddComponentParameter(1, property.Name, parameter.Value);
            }
            builder.AddComponentReferenceCapture(2, instance => PageCreated(item, instance));
            builder.CloseComponent();
        };

        private void PageCreated(TabItem item, object instance)
        {
            if (ReferenceEquals(item.Instance, instance))
                return;
            item.Instance = instance;
            if (instance is ITabLayoutPage page)
            {
                page.Parent = item.Parent;
                if (page.GUID == Guid.Empty)
                    page.GUID = item.Key;
                page.PageParameters = item.Parameters;
                if (item.IsPopup)
                    page.FromPopup = true;
                // The page loads what it opens before its first render, so its tabs start with it.
                item.Creating = Creating(page, item);
            }
            pendingCreated.Add(item);
        }

        private async Task Creating(ITabLayoutPage page, TabItem item)
            => await page.OnCreatingPage(new TabLayoutCreatingPageEventArgs(this) { GUID = page.GUID, Parameters = item.Parameters, Parent = item.Parent });

        #endregion

        #region Footer

        private static readonly HashSet<TabPageFooterType> NoFooter = new()
        {
            TabPageFooterType.WithoutFooter,
            TabPageFooterType.NoBottomMenus
        };

        private RenderFragment RenderFooter(TabItem item) => builder =>
        {
            var page = item.Page;
            if (page == null || NoFooter.Contains(page.FooterType))
                return;

            var fragment = page.FooterFragment;
            if (fragment != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "tab-page-footer");
                builder.AddContent(2, fragment(new TabPageLayoutFooterCreatingContext(page)));
                builder.CloseElement();
                return;
            }

            if (page.FooterType is TabPageFooterType.Custom or TabPageFooterType.None || page.IgnoreFooterButtons.HasFlag(TabLayoutFooterButtonType.Close))
                return;

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "tab-page-footer d-flex align-items-center mt-2 py-2 mb-6");
            builder.OpenComponent<QuavinexTooltipButton>(5);
            builder.AddComponentParameter(6, "TooltipText", "Kapat");
            builder.AddComponentParameter(7, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
            builder.AddComponentParameter(8, "IconCssClass", "fas fa-times fs-4");
            builder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ClosePage(page, true)));
            builder.CloseComponent();
            builder.CloseElement();
        };

        #endregion

        #region Switching and closing

        private async Task ActivateTab(TabItem item)
        {
            if (activeTab == item)
                return;
            activeTab = item;
            await InvokeAsync(StateHasChanged);
            OnActiveTabChanged?.Invoke();
        }

        private Task CloseTab(TabItem item)
        {
            if (item.Page != null)
                return ClosePage(item.Page, true);
            return RemoveItem(item);
        }

        private TabItem Find(ITabLayoutPage page)
        {
            if (page == null)
                return null;
            return popups.LastOrDefault(t => ReferenceEquals(t.Instance, page))
                ?? tabs.FirstOrDefault(t => ReferenceEquals(t.Instance, page))
                ?? (page.GUID != Guid.Empty ? popups.Concat(tabs).FirstOrDefault(t => t.Page != null && t.Page.GUID == page.GUID) : null);
        }

        /// <summary>
        /// Closes the page's tab or popup. With askQuestion the page may ask about unsaved changes
        /// first and keep itself open (OnClosingPage, Cancel). Closing the active tab activates the
        /// tab after it (the one before when it was the last), which is what getnext asks for.
        /// </summary>
        public Task ClosePage(ITabLayoutPage page, bool askQuestion = false, bool getnext = false)
            => InvokeAsync(() => ClosePageCore(page, askQuestion));

        private async Task ClosePageCore(ITabLayoutPage page, bool askQuestion)
        {
            var item = Find(page);
            if (item == null)
                return;

            var e = new TabLayoutClosingPageEventArgs(this, page, askQuestion);
            await page.OnClosingPage(e);
            if (e.Cancel)
                return;

            if (item.IsPopup)
            {
                lastPopupParent = item.Parent;
                // Closed by the user without a choice: the opener forgets what it was waiting for.
                if (askQuestion && item.Parent != null)
                    await item.Parent.ClearPopupSelectedFunctions();
            }
            await RemoveItem(item);
        }

        private async Task RemoveItem(TabItem item)
        {
            if (item.IsPopup)
            {
                popups.Remove(item);
            }
            else
            {
                var index = tabs.IndexOf(item);
                if (index < 0)
                    return;
                tabs.RemoveAt(index);
                // Popups opened from the closed page go with it.
                popups.RemoveAll(p => item.Instance != null && ReferenceEquals(p.Parent, item.Instance));
                if (activeTab == item)
                {
                    activeTab = tabs.Count == 0 ? null : tabs[Math.Min(index, tabs.Count - 1)];
                    OnActiveTabChanged?.Invoke();
                }
            }
            await InvokeAsync(StateHasChanged);
            await SavePages();
        }

        /// <summary>
        /// Closes every open popup page without asking. A following SendPopupData goes to the page
        /// the first of them was opened from.
        /// </summary>
        public Task ClosePopups() => InvokeAsync(() =>
        {
            if (popups.Count == 0)
                return;
            lastPopupParent = popups[0].Parent;
            popups.Clear();
            StateHasChanged();
        });

        #endregion

        #region Pages

        /// <summary>
        /// The top popup page, else the page of the active tab.
        /// </summary>
        public ITabLayoutPage GetActivePage()
        {
            if (popups.Count > 0 && popups[^1].Page != null)
                return popups[^1].Page;
            return activeTab?.Page;
        }

        public Task<bool> IsOpen<T>()
        {
            return Task.FromResult(tabs.Any(t => t.Type == typeof(T)) || popups.Any(t => t.Type == typeof(T)));
        }

        public T GetOpenPageInstance<T>() where T : class
        {
            return tabs.Concat(popups).Select(t => t.Instance).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Draws the page's tab again (title, footer) and the page itself. A page that asks for this
        /// after each of its renders (OnAfterRender) is not drawn again from inside that redraw.
        /// </summary>
        public async Task RefreshPage(ITabLayoutPage page)
        {
            await InvokeAsync(() =>
            {
                StateHasChanged();
                if (page is ComponentBase component && Find(page) != null && yenilenenler.Add(page))
                {
                    StateHasChangedMethod?.Invoke(component, null);
                    // The page's redraw runs first; the next turn takes the mark off.
                    _ = InvokeAsync(async () => { await Task.Yield(); yenilenenler.Remove(page); });
                }
            });
        }

        private readonly HashSet<ITabLayoutPage> yenilenenler = new();

        private static readonly MethodInfo StateHasChangedMethod =
            typeof(ComponentBase).GetMethod("StateHasChanged", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Hands the row chosen in a popup page to the page that opened the popup.
        /// </summary>
        public Task SendPopupData<T>(T data) => InvokeAsync(() => SendPopupDataCore(data));

        private async Task SendPopupDataCore<T>(T data)
        {
            var target = lastPopupParent;
            if (target == null && popups.Count > 0)
                target = popups[^1].Parent;
            if (target == null)
                target = activeTab?.Page;
            lastPopupParent = null;
            if (target == null)
                return;

            await target.OnPopupItemSelected(data);
            await RefreshPage(target);
        }

        #endregion

        /// <summary>
        /// Checks the open pages before a save that spans them: valid when every open tab and popup
        /// holds its created page and the forms of those pages (their EditContexts) validate.
        /// </summary>
        public Task<TabLayoutValidateResult> TabLayoutValidate()
        {
            var sayfalar = tabs.Concat(popups).ToList();
            var gecerli = sayfalar.All(t => t.Instance != null);
            foreach (var sayfa in sayfalar.Where(t => t.Instance != null))
            {
                foreach (var alan in sayfa.Instance.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Microsoft.AspNetCore.Components.Forms.EditContext)))
                {
                    if (alan.GetValue(sayfa.Instance) is Microsoft.AspNetCore.Components.Forms.EditContext form && !form.Validate())
                        gecerli = false;
                }
            }
            return Task.FromResult(new TabLayoutValidateResult(gecerli));
        }

        #region Saving the open pages

        private class SavedPage
        {
            public string Type { get; set; }
            public Dictionary<string, object> Parameters { get; set; }
        }

        private async Task SavePages()
        {
            if (!SaveAndLoadPages)
                return;
            var session = Services.GetService(typeof(ITabLayoutSessionManager)) as ITabLayoutSessionManager;
            if (session == null)
                return;
            var saved = tabs.Select(t => new SavedPage
            {
                Type = t.Type.AssemblyQualifiedName,
                Parameters = t.Parameters
                    .Where(p => p.Value == null || p.Value is string || p.Value.GetType().IsPrimitive)
                    .ToDictionary(p => p.Key, p => p.Value)
            }).ToList();
            await session.SetAsync(SessionKey, JsonConvert.SerializeObject(saved));
        }

        private async Task LoadPages()
        {
            var session = Services.GetService(typeof(ITabLayoutSessionManager)) as ITabLayoutSessionManager;
            if (session == null)
                return;
            var json = await session.GetAsync<string>(SessionKey);
            if (string.IsNullOrEmpty(json))
                return;
            List<SavedPage> saved;
            try
            {
                saved = JsonConvert.DeserializeObject<List<SavedPage>>(json) ?? new();
            }
            catch (JsonException)
            {
                return;
            }
            foreach (var page in saved)
            {
                var type = Type.GetType(page.Type ?? "");
                if (type != null)
                    await Open(type, null, false, (page.Parameters ?? new()).Select(p => (p.Key, p.Value)).ToArray());
            }
        }

        #endregion

        public void Dispose()
        {
            rotaKaydi?.Dispose();
            TabLayoutManager?.RemoveTabLayout(this);
        }
    }
}
