/*
 * Provides a tab page that shows logged API requests held by LogService for the current user
 * token. One button copies the stored entries into DataSource, and the grid shows them with
 * virtual scrolling and no paging. The other button clears the stored entries but leaves
 * DataSource as it is, so the grid keeps the last fetched rows until they are fetched again.
 * OnInitializedAsync replaces the default title with a localized one.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Interface;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Client.Components.General;

namespace Client.Pages.SistemAraclari
{
    /// <summary>
    /// The ITabLayoutPage members are plain properties for the hosting tab layout. Of those, this
    /// page itself sets only Title.
    /// </summary>
    public class RequestLogs : ComponentBase, ITabLayoutPage, IDisposable
    {
        #region Servisler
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

        #region Degiskenler
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public string Id { get; set; }
        /// <summary>
        /// Getter-only with no initializer, so it is always false.
        /// </summary>
        public bool SinglePage { get; }
        public TabPageFooterType FooterType { get; set; }
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get; set; }
        /// <summary>
        /// Turkish default shown only until OnInitializedAsync replaces it with the localized text.
        /// </summary>
        public string Title { get; set; } = "Log Kayıtları";
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree.
        /// </summary>
        GridView grid { get; set; }
        /// <summary>
        /// Null until the first GetLogs, so the grid starts out empty.
        /// </summary>
        IReadOnlyList<LogModel> DataSource { get; set; }

        /// <summary>
        /// Reads the entries stored under the current Api.UserToken. Because it runs as an
        /// EventCallback handler, the component re-renders afterwards and the grid shows the new
        /// list.
        /// </summary>
        void GetLogs()
        {
            DataSource = LogService.GetLogs(Api.UserToken);
        }
        /// <summary>
        /// Removes the stored entries for this token only. The rows already in DataSource stay
        /// visible until GetLogs runs again.
        /// </summary>
        void ClearLogs() 
        {
            LogService.ClearLogs(Api.UserToken);
        }
        #endregion

        #region Görünüm
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "py-2");
            builder.OpenComponent<QuavinexTooltipButton>(2);
            builder.AddAttribute(3, "Text", (string)Localizer["loglarigetir"]);
            // The two buttons share the div with the py-2 spacing class above the grid.
            builder.AddAttribute(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, GetLogs));
            builder.CloseComponent();
            builder.OpenComponent<QuavinexTooltipButton>(6);
            builder.AddAttribute(7, "Text", (string)Localizer["loglaratemizle"]);
            builder.AddAttribute(8, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, ClearLogs));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<GridView>(10);
            // Cast to object because the grid's Data parameter is bound without a specific element
            // type.
            builder.AddAttribute(11, "Data", (object)DataSource);
            builder.AddAttribute(12, "Pager", false);
            builder.AddAttribute(13, "TextWrapEnabled", false);
            // Sizes the grid to the viewport minus 100px, leaving room for the button row above
            // it.
            builder.AddAttribute(14, "style", "height:calc(100vh - 100px)");
            // Shows all rows in one scrolling area, and virtual scrolling limits rendering to the
            // visible rows.
            builder.AddAttribute(15, "ShowAllRows", true);
            builder.AddAttribute(16, "VirtualScrollingEnabled", true);
            builder.AddAttribute(17, "Columns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(18);
                columns.AddAttribute(19, "Caption", "START TIMESTAMP");
                // FieldName values must match LogModel property names exactly, or the column stays
                // blank.
                columns.AddAttribute(20, "FieldName", "StartTimestamp");
                columns.AddAttribute(21, "Width", "100");
                // Millisecond precision makes the start and end times of a single request
                // distinguishable.
                columns.AddAttribute(22, "DisplayFormat", "yyyy-MM-dd HH:mm:ss.fff");
                columns.CloseComponent();

                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(24);
                columns.AddAttribute(25, "Caption", "END TIMESTAMP");
                columns.AddAttribute(26, "FieldName", "EndTimestamp");
                columns.AddAttribute(27, "Width", "100");
                columns.AddAttribute(28, "DisplayFormat", "yyyy-MM-dd HH:mm:ss.fff");
                columns.CloseComponent();

                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(30);
                columns.AddAttribute(31, "Caption", "TYPE");
                columns.AddAttribute(32, "FieldName", "Type");
                columns.AddAttribute(33, "Width", "100");
                columns.CloseComponent();

                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(35);
                // The URL, REQUEST and RESPONSE columns have no Width and share the remaining
                // space. Text wrapping is off, so long payloads are cut off in a single line.
                columns.AddAttribute(36, "Caption", "URL");
                columns.AddAttribute(37, "FieldName", "Url");
                columns.CloseComponent();

                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(39);
                columns.AddAttribute(40, "Caption", "REQUEST");
                columns.AddAttribute(41, "FieldName", "Request");
                columns.CloseComponent();

                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(43);
                columns.AddAttribute(44, "Caption", "RESPONSE");
                columns.AddAttribute(45, "FieldName", "Response");
                columns.CloseComponent();

                columns.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(47);
                columns.AddAttribute(48, "Caption", "RESULT CODE");
                columns.AddAttribute(49, "FieldName", "Code");
                columns.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(50, value => grid = (GridView)value);
            builder.CloseComponent();
        }
        #endregion

        #region All Methods
        public void Dispose() 
        {
        }

        /// <summary>
        /// Contains no await, so it completes synchronously and the localized title is ready for
        /// the first render.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            Title = Localizer["logkayitlari"];
        }
        #endregion
    }
}
