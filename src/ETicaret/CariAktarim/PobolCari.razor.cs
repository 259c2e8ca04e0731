/*
 * A Blazor page component that shows a paged, read-only, multi-select grid of PobolCariBagModel
 * rows loaded from the "/pobol/r1cari/pagerlist" endpoint. It offers three API actions: Aktar
 * posts the ids of the selected rows to EndPoints.PobolMemberPost, Esle calls
 * EndPoints.PobolMatchCari, and Güncelle calls EndPoints.PobolUpdateTransferredMembers.
 * BuildRenderTree builds the markup by hand, and OnInitializedAsync puts the same buttons into the
 * host tab's footer. LoadGridData builds a DevExtreme data source whose loader reads the grid and
 * GridViewTemplate references captured during rendering. Each action asks for confirmation in
 * MessageBox, reports the outcome, and then reloads the grid.
 */
#nullable disable
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.PobolModel;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Pages;
using Client.Providers;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Net;
using System.Net.Http.Json;

namespace Client.Pages.ETicaret.CariAktarim
{
    /// <summary>
    /// MainPage must be supplied by the tab host, because both OnInitializedAsync and
    /// BuildRenderTree read MainPage without a null check.
    /// </summary>
    public class PobolCari : ComponentBase
    {
        #region Injections

        [Inject] IStringLocalizer<Resource> Localizer { get; set; } = null!;
        [Inject] PermissionManager permissionManager { get; set; } = null!;
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = null!;
        [Inject] MessageBoxManager messageBoxManager { get; set; } = null!;
        [Inject] AuthenticationStateProvider authProvider { get; set; } = null!;
        [Inject] HttpClient HttpClient { get; set; } = null!;
        [Inject] TabLayoutManager TabPageManager { get; set; } = null!;
        [Inject] EnumService EnumService { get; set; } = null!;
        [Inject] DateTimeService DateTimeService { get; set; } = null!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = null!;
        [Inject] AuthStateMonitorService AuthMonitor { get; set; } = null!;
        [Inject] ParametreService parametreler { get; set; } = null!;
        #endregion

        #region Props

        [Inject] NavigationManager Navigation { get; set; } = null!;
        [Parameter] public ITabLayoutPage MainPage { get; set; } = null!;
        [Inject] ShortcutManager ShortcutManager { get; set; } = null!;
        [Inject] ApiService Api { get; set; } = null!;
        [Inject] LoadingManager LoadingManager { get; set; } = null!;
        [Inject] IKTTheme KTTheme { get; set; } = null!;
        /// <summary>
        /// MessageBox and Toast are set only by the reference captures in BuildRenderTree, so they
        /// stay null until the first render has finished.
        /// </summary>
        private MessageBox MessageBox = null!;
        protected Client.Components.General.ToastProvider Toast = null!;
		/// <summary>
		/// Set by the reference capture inside the GridBody fragment. It is still null while
		/// OnInitializedAsync runs its first LoadGridData.
		/// </summary>
		private YGrid<PobolCariBagModel>? grid { get; set; }
		private GridViewTemplate gridViewTemplate { get; set; }
		/// <summary>
		/// Replaced with a new instance on every LoadGridData call, then handed to YGrid on the
		/// next render.
		/// </summary>
		protected GridDevExtremeDataSource<PobolCariBagModel> CariDataSource;

		#endregion

		#region Layout
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Shared by all five toolbar buttons. The footer buttons built in OnInitializedAsync
			// use a slightly larger variant.
			const string buttonCss = "w-30px h-25px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");

			// GridViewTemplate wraps the YGrid as its GridBody fragment and receives the grid
			// reference, page id and grid id. The fixed sequence numbers let Blazor match these
			// frames between renders.
			builder.OpenComponent<GridViewTemplate>(2);
			// On the first render grid has not been captured yet, so null is passed here. The
			// re-render requested in OnAfterRenderAsync then supplies the real GridRef.
			builder.AddComponentParameter(3, "grid", grid?.GridRef);
			builder.AddComponentParameter(4, "pageId", MainPage.Id);
			builder.AddComponentParameter(5, "gridId", "PobolCariBagModel");
			builder.AddComponentParameter(6, "GridBody", (RenderFragment)(body =>
			{
				body.OpenComponent<YGrid<PobolCariBagModel>>(7);
				body.AddComponentParameter(8, "Config", GridConfig);
				body.AddComponentParameter(9, "Columns", GridColumns);
				body.AddComponentParameter(10, "IsReadOnly", true);
				body.AddComponentParameter(11, "CustomizeElement", new Action<GridCustomizeElementEventArgs>(Grid_CustomizeElement));
				body.AddComponentParameter(12, "DevExtremeDataSource", CariDataSource);
				// This capture is the only place where grid is assigned. Aktar reads the selection
				// from it, and the data source loader reads GridRef from it.
				body.AddComponentReferenceCapture(13, value => grid = (YGrid<PobolCariBagModel>)value);
				body.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(14, value => gridViewTemplate = (GridViewTemplate)value);
			builder.CloseComponent();

			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", "d-flex align-items-center mt-2 py-2 mb-6");

			builder.OpenComponent<QuavinexTooltipButton>(17);
			builder.AddComponentParameter(18, "TooltipText", (string)Localizer["aktar"]);
			builder.AddComponentParameter(19, "CssClass", buttonCss);
			builder.AddComponentParameter(20, "IconCssClass", "fa-solid fa-code-compare");
			builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Aktar));
			builder.CloseComponent();

			builder.OpenComponent<QuavinexTooltipButton>(22);
			builder.AddComponentParameter(23, "TooltipText", (string)Localizer["esle"]);
			builder.AddComponentParameter(24, "CssClass", buttonCss);
			builder.AddComponentParameter(25, "IconCssClass", "fa-solid fa-code-branch");
			builder.AddComponentParameter(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Esle));
			builder.CloseComponent();

			builder.OpenComponent<QuavinexTooltipButton>(27);
			builder.AddComponentParameter(28, "TooltipText", (string)Localizer["guncelle"]);
			builder.AddComponentParameter(29, "CssClass", buttonCss);
			builder.AddComponentParameter(30, "IconCssClass", "fa-solid fa-retweet");
			builder.AddComponentParameter(31, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Güncelle));
			builder.CloseComponent();

			builder.OpenComponent<QuavinexTooltipButton>(32);
			builder.AddComponentParameter(33, "TooltipText", (string)Localizer["yenile"]);
			builder.AddComponentParameter(34, "CssClass", buttonCss);
			builder.AddComponentParameter(35, "IconCssClass", "fas fa-repeat");
			// The refresh button only rebuilds the data source. It makes no call of its own.
			builder.AddComponentParameter(36, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
			builder.CloseComponent();

			builder.OpenComponent<QuavinexTooltipButton>(37);
			builder.AddComponentParameter(38, "TooltipText", (string)Localizer["kapat"]);
			builder.AddComponentParameter(39, "CssClass", buttonCss);
			builder.AddComponentParameter(40, "IconCssClass", "fas fa-times");
			builder.AddComponentParameter(41, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
			{
				var tabLayout = TabPageManager.GetTabLayout();
				if (tabLayout is not null)
					await tabLayout.ClosePage(MainPage, true);
			}));
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();

			// Dialog and toast hosts are rendered after the toolbar. Their captured references are
			// what the action handlers use to show results.
			builder.OpenComponent<MessageBox>(42);
			builder.AddComponentReferenceCapture(43, value => MessageBox = (MessageBox)value);
			builder.CloseComponent();

			builder.OpenComponent<Client.Components.General.ToastProvider>(44);
			builder.AddComponentReferenceCapture(45, value => Toast = (Client.Components.General.ToastProvider)value);
			builder.CloseComponent();
		}
		#endregion

		#region Overrides
		/// <summary>
		/// On the first render, StateHasChanged forces a second render so GridViewTemplate receives
		/// the now-captured grid.GridRef. LoadGridData then rebuilds the data source while grid and
		/// gridViewTemplate are set, so the loader can read filters and update the item count.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
				await InvokeAsync(StateHasChanged);
                await LoadGridData();
            }
            await base.OnAfterRenderAsync(firstRender);
        }

        /// <summary>
        /// Column configs are built first because the first render passes GridColumns to YGrid.
        /// RefreshPage lets the tab host pick up the new footer fragment. LoadGridData runs before
        /// the first render so that CariDataSource is not null when YGrid first receives it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();
			// The footer repeats the toolbar actions with bigger buttons and fs-4 icons. These
			// buttons have no tooltip text.
			MainPage.FooterFragment = context => __builder =>
			{
				const string footerButtonCss = "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2";

				__builder.OpenElement(0, "div");
				__builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

				__builder.OpenComponent<QuavinexTooltipButton>(2);
				__builder.AddComponentParameter(3, "CssClass", footerButtonCss);
				__builder.AddComponentParameter(4, "IconCssClass", "fa-solid fa-code-compare fs-4");
				__builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Aktar));
				__builder.CloseComponent();

				__builder.OpenComponent<QuavinexTooltipButton>(6);
				__builder.AddComponentParameter(7, "CssClass", footerButtonCss);
				__builder.AddComponentParameter(8, "IconCssClass", "fa-solid fa-code-branch fs-4");
				__builder.AddComponentParameter(9, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Esle));
				__builder.CloseComponent();

				__builder.OpenComponent<QuavinexTooltipButton>(10);
				__builder.AddComponentParameter(11, "CssClass", footerButtonCss);
				__builder.AddComponentParameter(12, "IconCssClass", "fa-solid fa-retweet fs-4");
				__builder.AddComponentParameter(13, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Güncelle));
				__builder.CloseComponent();

				__builder.OpenComponent<QuavinexTooltipButton>(14);
				__builder.AddComponentParameter(15, "CssClass", footerButtonCss);
				__builder.AddComponentParameter(16, "IconCssClass", "fas fa-repeat fs-4");
				__builder.AddComponentParameter(17, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
				__builder.CloseComponent();

				__builder.OpenComponent<QuavinexTooltipButton>(18);
				__builder.AddComponentParameter(19, "CssClass", footerButtonCss);
				__builder.AddComponentParameter(20, "IconCssClass", "fas fa-times fs-4");
				__builder.AddComponentParameter(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async () =>
				{
					var tabLayout = TabPageManager.GetTabLayout();
					if (tabLayout is not null)
						await tabLayout.ClosePage(MainPage, true);
				}));
				__builder.CloseComponent();

				__builder.CloseElement();
			};
			var tabLayout = TabPageManager.GetTabLayout();
			if (tabLayout is not null)
                await tabLayout.RefreshPage(MainPage);
            await LoadGridData();
            await base.OnInitializedAsync();
        }
        #endregion

        #region Methods

       
        /// <summary>
        /// Builds a new data source but does not fetch anything itself. The grid runs the loader
        /// lambda whenever it needs a page. Inside the loader, the token and HttpClient are fetched
        /// again on each request, and the current filters come from gridViewTemplate, which may be
        /// null before the first render.
        /// </summary>
        protected virtual async Task LoadGridData()
        {
            grid?.DeselectAllAsync();
            string? token = ((CustomAuthStateProvider)authProvider).UserToken;
            var customUrl = Navigation.ToAbsoluteUri(ApiHelper.BaseAddress + "/pobol/r1cari/pagerlist");
            var httpClient = Api.GetHttpClient(token);
            CariDataSource = new GridDevExtremeDataSource<PobolCariBagModel>(async (url, cancellationToken) =>
            {
				string? token = ((CustomAuthStateProvider)authProvider).UserToken;
				var httpClient = Api.GetHttpClient(token);
				var filters = gridViewTemplate?.GetFilters(false);
				// GridHelper.ExecuteDataSourceHttpRequest returns the response stream plus an item
				// count. When the count is -1, the grid's ItemCount is left unchanged.
				var (Stream, itemCount) = await GridHelper.ExecuteDataSourceHttpRequest(url, cancellationToken, httpClient, filters, grid?.GridRef);
				if (itemCount != -1 && grid is not null && grid.GridRef is not null)
				{
					grid.GridRef.ItemCount = itemCount;
					// Re-renders the page so that controls bound to the new ItemCount pick it up.
					StateHasChanged();
				}
				return Stream;
			}, customUrl);
			// Load failures are routed to GridHelper.GridException along with the
			// NavigationManager.
			CariDataSource.ExceptionHandler = e => GridHelper.GridException(Navigation, e);
        }

		#region PageButtons
		/// <summary>
		/// Runs only after a Yes answer. The loading overlay wraps the synchronous Api.Send call.
		/// Success means HTTP 200 and DURUM equal to the message of NUMARATOR.ISLEMBASARILI. Even
		/// then, an ICERIK of false is reported as a failure toast. The grid reloads after every
		/// confirmed attempt, whether it succeeded or failed.
		/// </summary>
		protected virtual async Task Güncelle()
		{
			var result = await MessageBox?.ShowQuestion(Localizer["guncellemekistediginizeeminisiniz"], "Soru");
			if (result == DialogResult.Yes)
			{
				await LoadingManager.Show();
				var response = Api.Send<bool>(EndPoints.PobolUpdateTransferredMembers, null);
				await LoadingManager.Hide();

				if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI))
				{
					if (response.Response.ICERIK == false)
						Toast?.ShowError(Localizer["isleminizgerceklestirilemedilutfentenrardeneniyiniz"]);
					else
						Toast?.ShowSuccess(Localizer["isleminizbasarilibirsekildegerceklestirildi"]);
				}
				else
					Toast?.ShowError(response.Response?.MESAJ ?? $"{Localizer["guncellemeislemisirasiindabirhataolustu"]} {response.Response?.MESAJ}");
				grid?.Reload();
			}
		}

		/// <summary>
		/// Follows the same success test as Güncelle, but reports through modal MessageBox dialogs
		/// instead of toasts.
		/// </summary>
		protected virtual async Task Esle()
		{
			var result = await MessageBox?.ShowQuestion(Localizer["tumcarilerepostaladresleriyleseslestirmekistediginizdeneminisiniz"], "Soru");
			if (result == DialogResult.Yes)
			{
				await LoadingManager.Show();
				var response = Api.Send<bool>(EndPoints.PobolMatchCari, null);
				await LoadingManager.Hide();

				if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI))
				{
					if (response.Response.ICERIK == false)
						await MessageBox?.ShowWarning(Localizer["isleminizgerceklestirilemedilutfentekrardeneniyiniz"], "Uyarı");
					else
					{
						await MessageBox?.ShowSuccess(Localizer["islembasariylagerceklestirildi"], "Başarılı");
						StateHasChanged();
					}
					// Runs on both the ICERIK true and false outcomes, replacing the data source
					// before the Reload below.
					await LoadGridData();
				}
				else
					await MessageBox?.ShowError(response.Response?.MESAJ ?? Localizer["birhatailekarsilastimluftentekrardeneniyiniz"], "Hata");
				grid?.Reload();
			}
		}

		/// <summary>
		/// An empty selection shows an info box and returns before any confirmation or API call.
		/// After a Yes answer, the cari.id of each selected row is posted in one request. No
		/// loading overlay is shown around this call.
		/// </summary>
		protected virtual async Task Aktar()
		{
			var selectedDataSource = grid?.SelectedDataItems?.Cast<PobolCariBagModel>()?.ToList() ?? new();
			if (selectedDataSource.Count == 0)
			{
				await MessageBox?.ShowInfo(Localizer["cariaktarmakicinuyeseçiniz"], "Bilgi");
				return;
			}
			var result = await MessageBox?.ShowQuestion(Localizer["aktarmakistediginizeeminisiniz"], "Soru");
			if (result == DialogResult.Yes)
			{
				var response = Api.Send<List<R1ToPobolResponseModel>>(EndPoints.PobolMemberPost, selectedDataSource.Select(l => l.cari.id).ToList());
				if (response.Status == HttpStatusCode.OK && response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.ISLEMBASARILI) && response.Response?.ICERIK != null)
				{
					// Each returned item reports its own result. Only items whose durum is false
					// are collected as failures.
					var results = response.Response.ICERIK.Where(x => !x.durum).ToList();
					if (results.Count > 0)
					{
						// A null message becomes an empty string. For example, two failures with
						// messages "A" and "B" are shown as "A", a blank line, then "B".
						var errorMessages = results.Select(x => x.message ?? "").ToList();
						await MessageBox?.ShowError(string.Join("\n\n", errorMessages), "Hata");
					}
					else
					{
                        await InvokeAsync(StateHasChanged);
						await MessageBox?.ShowSuccess(Localizer["islembasariiletamamlandi"],"Başarılı");
					}
					// The data source is rebuilt whether some items failed or all succeeded, as
					// long as the overall response passed the status check.
					await LoadGridData();
				}
				else
					await MessageBox?.ShowError(response.Response?.MESAJ ?? Localizer["birhatailekarsilasildalutfentekrardeneniyiniz"], "Hata");
				grid?.Reload();
			}
		}

		/// <summary>
		/// Adds the "success" CSS class to data rows whose a_pobolid has a value and whose a_akpas
		/// is exactly 1. For example, a row with a_pobolid 5 and a_akpas 0 gets no class, and
		/// neither does a row with a null a_pobolid.
		/// </summary>
		private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
		{
			if (e.ElementType == GridElementType.DataRow)
			{
				var pobolid = (int?)e.Grid.GetRowValue(e.VisibleIndex, "a_pobolid");
				var akpas = (int?)e.Grid.GetRowValue(e.VisibleIndex, "a_akpas");

				if (pobolid != null && akpas == 1)
					GridHelper.ApplyCssClass(e, "success");
			}
		}
		#endregion

		#endregion

		#region GridConfigs

			/// <summary>
			/// Filled by InitializeColumnConfigs in OnInitializedAsync. It stays empty until then.
			/// </summary>
			protected List<GridColumnConfig> GridColumns { get; set; } = new();

			/// <summary>
			/// An expression-bodied property, so every read (including each render) creates a new
			/// GridConfig. Multiple selection and the selection column are what Aktar relies on to
			/// read SelectedDataItems.
			/// </summary>
			protected GridConfig GridConfig => new()
			{
				Id = "grid-pobol-cari",
				Height = "calc(100vh - 100px)",
				EnablePaging = true,
				ShowSelectionColumn = true,
				ShowRowContextMenu = true,
                SelectionMode = GridSelectionMode.Multiple
			};

			protected void InitializeColumnConfigs()
			{
				var builder = new GridColumnsBuilder();

				// Incremented once per column, which gives the four columns the order 0 to 3 in
				// the sequence they are added.
				int sira = 0;

				builder.AddReadOnlyColumn(Localizer["cariid"], "cari.id", sira++)
					.Width("auto")
					.MinWidth(100);

				builder.AddReadOnlyColumn(Localizer["carikodu"], "cari.kod", sira++)
					.Width("auto")
					.MinWidth(90);

				builder.AddReadOnlyColumn(Localizer["cariadi"], "cari.adi", sira++)
					.Width("auto")
					.MinWidth(90);

				builder.AddReadOnlyColumn(Localizer["carie-mail"], "cari.femail", sira++)
					.Width("auto")
					.MinWidth(90);

				// Replaces the list wholesale, so calling this method again does not add duplicate
				// columns.
				GridColumns = builder.Build();
			}

			#endregion
		}
}
