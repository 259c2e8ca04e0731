/*
 * Declares a Blazor component whose only members are services supplied through dependency
 * injection, such as localization, permissions, HTTP and API access, navigation, shortcuts,
 * loading state and theming. It holds no state or methods of its own.
 */
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Net.Http;

namespace Client.Pages.SatisDagitim.Siparis.Raporlar
{
	public class SiparisRaporlari : ComponentBase
	{
		#region Fields

		/// <summary>
		/// The renderer sets every [Inject] property after constructing the component and before
		/// its lifecycle methods run, so none of these services can be used from a constructor.
		/// </summary>
		[Inject]
		private IStringLocalizer<Resource> Localizer { get; set; }

		[Inject]
		private PermissionManager permissionManager { get; set; }

		[Inject]
		private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

		[Inject]
		private MessageBoxManager messageBoxManager { get; set; }

		[Inject]
		private AuthenticationStateProvider authProvider { get; set; }

		[Inject]
		private HttpClient HttpClient { get; set; }

		[Inject]
		private TabLayoutManager TabPageManager { get; set; }

		[Inject]
		private EnumService EnumService { get; set; }

		[Inject]
		private DateTimeService DateTimeService { get; set; }

		[Inject]
		private IJSRuntime JsRuntime { get; set; }

		[Inject]
		private AuthStateMonitorService AuthMonitor { get; set; }

		[Inject]
		private ParametreService parametreler { get; set; }

		[Inject]
		private NavigationManager Navigation { get; set; }

		[Inject]
		private ShortcutManager ShortcutManager { get; set; }

		[Inject]
		private ApiService Api { get; set; }

		[Inject]
		private LoadingManager LoadingManager { get; set; }

		/// <summary>
		/// The default! initializer only silences the nullable warning, because injection
		/// overwrites it.
		/// </summary>
		[Inject]
		private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;
		#endregion
	}
}
