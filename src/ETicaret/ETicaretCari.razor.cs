/*
 * A tab page that renders only a fixed heading while carrying the tab layout contract members;
 * OnInitializedAsync swaps the default title for the localized value under key "eticaretcariler"
 * and assigns an empty footer fragment, and the injected services and the MessageBox reference
 * take no part in that path.
 */
using Client.Components.Interface;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;

namespace Client.Pages.ETicaret
{
    public partial class ETicaretCari
    {
        /// <summary>
        /// Backing store for FooterFragment; it stays null until OnInitializedAsync assigns the
        /// empty fragment or a caller sets the property.
        /// </summary>
        private Microsoft.AspNetCore.Components.RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;
        private Client.Components.General.MessageBox MessageBox;

        /// <summary>
        /// The rendered markup is one static heading; no field, parameter or injected service
        /// changes it.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<h3>test</h3>");
        }
    }
}

namespace Client.Pages.ETicaret
{
	public partial class ETicaretCari : ComponentBase, ITabLayoutPage, IDisposable
	{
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

		#region Interface Properties

		public string Title { get; set; } = "E-Ticaret Cariler";
		public string Id { get; set; } = "eticaretsiparisler";
		public Client.Components.Models.TabPageFooterType FooterType { get; set; } = Client.Components.Models.TabPageFooterType.NoBottomMenus;

		public Client.Components.Interface.ITabLayoutPage Parent { get; set; }
		public Guid GUID { get; set; }
		/// <summary>
		/// Fixed to true with no setter, unlike the other contract members.
		/// </summary>
		public bool SinglePage => true;
		public Client.Components.Models.TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
		public Dictionary<string, object> PageParameters { get; set; }
        public RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> FooterFragment
		{
			get
			{
				return _footerFragment;
			}
			set
			{
				_footerFragment = value;
			}
		}
		public bool FromPopup { get; set; }

		/// <summary>
		/// Empty: nothing in this class registers handlers or allocates resources that need
		/// releasing.
		/// </summary>
		public void Dispose()
		{

		}

		#endregion

		string message = "";

		protected override async Task OnInitializedAsync()
		{
			Title = Localizer["eticaretcariler"];

			// Task.Delay(0) returns an already completed task, so this await continues at once
			// without suspending.
			await Task.Delay(0);

			// The fragment writes nothing, but being non-null it lets FooterFragment hand out a
			// usable delegate instead of null after initialization.
			_footerFragment = context => builder =>
			{
			};
		}


	}
}
