using Client.Components.General;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using QUAVINEXModels.Models.Api;
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using System.Text.Json;

namespace Client.Utilities
{
    /// <summary>
    /// Grid helpers shared by the list pages: the row context menu items, the paged data requests
    /// of the DevExtreme data sources and the row styling.
    /// </summary>
    public static class GridHelper
    {
        /// <summary>
        /// Requests still running, per address without its query (skip/take change on every page,
        /// the list stays the same).
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> bekleyenIstekler = new();

        #region Context menu

        /// <summary>
        /// An item that is not visible, or whose permission the user lacks, is built but not added
        /// to the menu, so sub items given to it are not shown either.
        /// </summary>
        public static IContextMenuItem AddCustomItem(RowContextMenuArgs e, string text, Func<Task> actionId, string iconCssClass = "", bool visible = true, bool beginGroup = false, string textPermission = "", PermissionManager permissionManager = null, bool dividerStart = false)
        {
            var item = new GridContextMenuItem(e)
            {
                Text = text,
                Click = actionId,
                IconCssClass = iconCssClass,
                BeginGroup = beginGroup || dividerStart,
                Permission = textPermission
            };

            if (Gorunur(visible, textPermission, permissionManager))
                e.Items.Add(item);

            return item;
        }

        /// <summary>
        /// The same item for callers that name the permission argument <c>permission</c>.
        /// </summary>
        public static IContextMenuItem AddCustomItem(RowContextMenuArgs e, string text, Func<Task> actionId, string iconCssClass, bool visible, string permission, PermissionManager permissionManager)
            => AddCustomItem(e, text, actionId, iconCssClass, visible, false, permission, permissionManager);

        public static IContextMenuItem AddCustomItem(RowContextMenuArgs e, string text, Action actionId, string iconCssClass = "", bool visible = true, bool beginGroup = false, string textPermission = "", PermissionManager permissionManager = null, bool dividerStart = false)
            => AddCustomItem(e, text, Calistir(actionId), iconCssClass, visible, beginGroup, textPermission, permissionManager, dividerStart);

        /// <summary>
        /// A parent item without a click of its own; its sub items are added with the overloads
        /// that take an IContextMenuItem.
        /// </summary>
        public static IContextMenuItem AddCustomItem(RowContextMenuArgs e, string text, string iconCssClass, bool visible = true, bool beginGroup = false, string textPermission = "", PermissionManager permissionManager = null)
            => AddCustomItem(e, text, (Func<Task>)null, iconCssClass, visible, beginGroup, textPermission, permissionManager);

        /// <summary>
        /// The sub item is placed in the menu right after its parent's last sub item, indented
        /// under it. A parent that is not in the menu takes its sub items out with it.
        /// </summary>
        public static IContextMenuItem AddCustomItem(IContextMenuItem parent, string text, Func<Task> actionId, string iconCssClass = "", bool visible = true, bool beginGroup = false, string textPermission = "", PermissionManager permissionManager = null)
        {
            if (parent is not GridContextMenuItem ust)
                throw new ArgumentException("Alt menü yalnızca GridHelper.AddCustomItem ile eklenen bir öğeye eklenebilir.", nameof(parent));

            var item = new GridContextMenuItem(ust.Args, ust)
            {
                Text = text,
                Click = actionId,
                IconCssClass = iconCssClass,
                BeginGroup = beginGroup,
                Permission = textPermission
            };

            if (Gorunur(visible, textPermission, permissionManager))
            {
                int index = ust.Args.Items.IndexOf(ust.SonOge());
                ust.AltOgeler.Add(item);
                if (index >= 0)
                    ust.Args.Items.Insert(index + 1, item);
            }

            return item;
        }

        public static IContextMenuItem AddCustomItem(IContextMenuItem parent, string text, Action actionId, string iconCssClass = "", bool visible = true, bool beginGroup = false, string textPermission = "", PermissionManager permissionManager = null)
            => AddCustomItem(parent, text, Calistir(actionId), iconCssClass, visible, beginGroup, textPermission, permissionManager);

        private static bool Gorunur(bool visible, string textPermission, PermissionManager permissionManager)
        {
            if (!visible)
                return false;
            if (!string.IsNullOrEmpty(textPermission) && permissionManager != null)
                return permissionManager.HasPermission(textPermission);
            return true;
        }

        private static Func<Task> Calistir(Action click)
        {
            if (click == null)
                return null;
            return () =>
            {
                click();
                return Task.CompletedTask;
            };
        }

        /// <summary>
        /// A row context menu item that knows its menu, so that sub items can be placed under it.
        /// </summary>
        private sealed class GridContextMenuItem : RowContextMenuCustomItem, IContextMenuItem
        {
            public GridContextMenuItem(RowContextMenuArgs args, GridContextMenuItem ust = null)
            {
                Args = args;
                Ust = ust;
            }

            public RowContextMenuArgs Args { get; }
            public GridContextMenuItem Ust { get; }
            public List<GridContextMenuItem> AltOgeler { get; } = new();

            public new string Text
            {
                get => base.Text;
                set => base.Text = Ust == null ? value : new string('\u2003', Derinlik) + value;
            }

            private int Derinlik => Ust == null ? 0 : Ust.Derinlik + 1;

            public GridContextMenuItem SonOge() => AltOgeler.Count == 0 ? this : AltOgeler[^1].SonOge();
        }

        #endregion

        #region Data source requests

        /// <summary>
        /// Posts the filters as a JSON array to the data source address (which carries skip, take
        /// and the grid's sort), and returns the answer as it came with its totalCount, or -1 when
        /// the answer has none. A reply other than 2xx throws HttpRequestException with its status,
        /// which the data source hands to GridException. The pages pass their grid as gridRef and
        /// put the returned total into its ItemCount themselves.
        /// </summary>
        public static async Task<(Stream stream, int totalCount)> ExecuteDataSourceHttpRequest(string url, CancellationToken cancellationToken, HttpClient serviceClient, List<Filtre> externalFilters = null, GridView gridRef = null)
        {
            string anahtar = IstekAnahtari(url);
            bekleyenIstekler.AddOrUpdate(anahtar, 1, (_, sayi) => sayi + 1);
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, url)
                {
                    Content = new StringContent(JsonConvert.SerializeObject(externalFilters ?? new List<Filtre>()), Encoding.UTF8, "application/json")
                };

                using var response = await serviceClient.SendAsync(request, cancellationToken);
                byte[] icerik = await response.Content.ReadAsByteArrayAsync(cancellationToken);

                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {url}", null, response.StatusCode);

                return (new MemoryStream(icerik), ToplamKayitSayisi(icerik));
            }
            finally
            {
                bekleyenIstekler.AddOrUpdate(anahtar, 0, (_, sayi) => Math.Max(0, sayi - 1));
            }
        }

        /// <summary>
        /// Same request; the row type only names what the page lists.
        /// </summary>
        public static Task<(Stream stream, int totalCount)> ExecuteDataSourceHttpRequest<T>(string url, CancellationToken cancellationToken, HttpClient serviceClient, List<Filtre> externalFilters = null, GridView gridRef = null)
            => ExecuteDataSourceHttpRequest(url, cancellationToken, serviceClient, externalFilters, gridRef);

        /// <summary>
        /// True when no request to the same list is still running, so the page may hide its
        /// loading panel.
        /// </summary>
        public static bool CheckRequestLoadingState(string url)
        {
            return !bekleyenIstekler.TryGetValue(IstekAnahtari(url), out int sayi) || sayi <= 0;
        }

        /// <summary>
        /// A cancelled load (the grid asked for another page) is dropped. An expired session sends
        /// the user to the sign-in page; any other failure is logged and left to the grid to show.
        /// </summary>
        public static void GridException(NavigationManager navigation, GridCustomDataSourceExceptionHandlerArgs e)
        {
            var hata = e?.Exception;
            if (hata == null)
                return;

            if (hata is OperationCanceledException)
            {
                e.Handled = true;
                return;
            }

            var httpHata = hata as HttpRequestException ?? hata.InnerException as HttpRequestException;
            if (httpHata?.StatusCode == HttpStatusCode.Unauthorized)
            {
                e.Handled = true;
                navigation?.NavigateTo("auth/login", true);
                return;
            }

            Serilog.Log.Error(hata, "GRID DATA SOURCE EXCEPTION");
        }

        private static string IstekAnahtari(string url)
        {
            if (string.IsNullOrEmpty(url))
                return string.Empty;
            int soru = url.IndexOf('?');
            return (soru < 0 ? url : url.Substring(0, soru)).ToLowerInvariant();
        }

        private static int ToplamKayitSayisi(byte[] icerik)
        {
            try
            {
                using var json = JsonDocument.Parse(icerik);
                if (json.RootElement.ValueKind != JsonValueKind.Object)
                    return -1;
                foreach (var alan in json.RootElement.EnumerateObject())
                {
                    if (string.Equals(alan.Name, "totalCount", StringComparison.OrdinalIgnoreCase) && alan.Value.TryGetInt32(out int toplam))
                        return toplam;
                }
            }
            catch (System.Text.Json.JsonException)
            {
            }
            return -1;
        }

        #endregion

        #region Rows

        /// <summary>
        /// Colours a data row with the theme's state colour ("success", "warning", "danger", ...).
        /// </summary>
        public static void ApplyCssClass(GridCustomizeElementEventArgs e, string cssClass)
        {
            if (e == null || string.IsNullOrWhiteSpace(cssClass))
                return;
            string sinif = $"table-{cssClass.Trim()}";
            if (string.IsNullOrEmpty(e.CssClass))
                e.CssClass = sinif;
            else if (!e.CssClass.Split(' ').Contains(sinif))
                e.CssClass = $"{e.CssClass} {sinif}";
        }

        /// <summary>
        /// The grid's selected rows of the given type (rows of another type are left out), or null when none is chosen.
        /// </summary>
        public static List<T> GetSelectedDatas<T>(GridView grid) => grid?.GetSelectedDatas<T>();

        /// <summary>
        /// A document list's copy: the first selected document opens on the copy page T with its id and
        /// type, as the order and quote lists copy theirs; with no row chosen nothing opens.
        /// </summary>
        public static async Task BelgeKopyala<T>(YGrid<FaturaBilgiMasterModel> grid, TabLayoutManager tabs, ToastProvider toast, string satirSeciniz)
        {
            var secili = grid?.GetSelectedDatas<FaturaBilgiMasterModel>();
            if (secili == null || secili.Count == 0)
            {
                toast?.ShowError(satirSeciniz);
                return;
            }
            if (tabs.GetTabLayout() is { } layout)
                await layout.OpenPage<T>(("id", secili.First().a_id), ("tur", secili.First().a_tur));
        }

        #endregion
    }
}
