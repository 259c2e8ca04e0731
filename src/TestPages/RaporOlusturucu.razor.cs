/*
 * Fills the report picker list and opens the report editor for the chosen entry. After the first
 * render it scans the loaded QUAVINEXModels assembly for types that implement IReportModel, adds a
 * RaporList entry for each ReportNameAttribute on those types, and then shows the popup. When the
 * popup closes, OpenEditor resolves the selected type, creates an empty list of that type, opens
 * RaporDuzenle in the current tab layout and closes this page.
 */
using QUAVINEXModels.Attributes;
using QUAVINEXModels.Interfaces;
using Client.Components.General;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages.Rapor;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Collections;
using System.Reflection;

namespace Client.Pages.TestPages
{
	public partial class RaporOlusturucu : ComponentBase
	{
		[Inject] private IStringLocalizer<Resource> Localizer { set; get; }
		[Inject] private PermissionManager permissionManager { set; get; }
		[Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { set; get; }
		[Inject] private MessageBoxManager messageBoxManager { set; get; }
		[Inject] private AuthenticationStateProvider authProvider { set; get; }
		[Inject] private HttpClient HttpClient { set; get; }
		[Inject] private TabLayoutManager TabPageManager { set; get; }
		[Inject] private EnumService EnumService { set; get; }
		[Inject] private DateTimeService DateTimeService { set; get; }
		[Inject] private IJSRuntime JsRuntime { set; get; }
		[Inject] private AuthStateMonitorService AuthMonitor { set; get; }
		[Inject] private ParametreService parametreler { set; get; }
		[Inject] private NavigationManager Navigation { set; get; }
		[Inject] private ShortcutManager ShortcutManager { set; get; }
		[Inject] private ApiService Api { get; set; }
		[Inject] private LoadingManager LoadingManager { get; set; }
		[Inject] IKTTheme KTTheme { get; set; }
		/// <summary>
		/// The tree's selection handler sets selectedId and selectedData together; OpenEditor needs
		/// the type name to resolve the model and the id to build the editor page Id.
		/// </summary>
		private int? selectedId { get; set; }
		private string selectedData = "";
		protected List<RaporList> raporList { get; set; } = new List<RaporList>();
		protected Popup popup { get; set; }


		protected override void OnAfterRender(bool firstRender)
		{
			if (firstRender)
			{
				// Dynamic assemblies are filtered out before Location is read, because they do not
				// support it; the assembly is found by its file location, and only the first match
				// is scanned.
				var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(l => !l.IsDynamic && l.Location.Contains("QUAVINEXModels.dll"));
				if (assemblies.Any())
				{
					foreach (var modelType in assemblies.First().DefinedTypes.Where(p1 => p1.GetInterfaces().Where(paramInterface => paramInterface == typeof(IReportModel)).Count() != 0))
					{
						IEnumerable<CustomAttributeData>? customAttributes = modelType.CustomAttributes.Where(l => l.AttributeType == typeof(ReportNameAttribute));
						// When a type carries several ReportNameAttribute instances, each one adds
						// its own entry, so the same type can appear more than once with different
						// ids.
						if (customAttributes is not null && customAttributes.Any())
						{
							foreach (var customAttribute in customAttributes)
							{
								// The first constructor argument is taken as the report id;
								// Convert.ToInt32 turns a null argument into 0 and throws if the
								// value cannot be converted.
								int? id = Convert.ToInt32(customAttribute.ConstructorArguments.First().Value);
								raporList.Add(new RaporList()
								{
									id = id,
									adi = modelType.Name,
									full_name = modelType.FullName
								});
							}
						}

					}
				}
				// Called only after the list is filled, and it needs the Popup reference captured
				// during this first render.
				popup?.Show();
			}
			base.OnAfterRender(firstRender);
		}
		protected virtual async Task OpenEditor()
		{
			// Appends the assembly name so Type.GetType can resolve a type defined in
			// QUAVINEXModels; if no type is found, the method does nothing.
			Type? viewModelType = Type.GetType(selectedData + ", QUAVINEXModels");
			if (viewModelType != null)
			{
				if (viewModelType.CustomAttributes.Any(l => l.AttributeType == typeof(ReportNameAttribute)))
				{
					CustomAttributeData customAttribute = viewModelType.CustomAttributes.First(l => l.AttributeType == typeof(ReportNameAttribute));
					int? id = Convert.ToInt32(customAttribute.ConstructorArguments.First().Value);
					if (id is not null)
					{
						if (selectedId.HasValue)
						{
							// Builds an empty List<T> of the selected model type at runtime to
							// pass as the editor's DataSource.
							Type listType = typeof(List<>).MakeGenericType(viewModelType);
							var dataSource = (IList)Activator.CreateInstance(listType)!;
							TabPageLayout? layout = TabPageManager.GetTabLayout();
							if (layout != null)
							{
								// The editor Id adds selectedId to a fixed prefix, so selectedId 7
								// gives REPORT-DEFAULT-7; the editor is opened first and this page
								// is closed afterwards.
								await layout.OpenPage<RaporDuzenle>(("DataSource", dataSource), ("Id", "REPORT-DEFAULT-" + selectedId.ToString()), ("Type", viewModelType), ("DisplayName", "Rapor"), ("SuperuserEditor", true));
								await layout.ClosePage(this, true);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// One tree entry: id comes from ReportNameAttribute, adi is the short type name shown in
		/// the tree, and full_name is the full type name that OpenEditor resolves.
		/// </summary>
		public class RaporList
		{
			public int? id { get; set; }
			public string? adi { get; set; }
			public string? full_name { get; set; }
		}
	}
}
