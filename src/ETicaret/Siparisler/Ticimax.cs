/*
 * Blazor page that lists web orders for a chosen date range and sends the selected ones to an
 * import endpoint, with its markup built by hand in BuildRenderTree. OnInitializedAsync builds the
 * column list and installs a footer of three buttons on the hosting tab page. The first render
 * then triggers LoadGridData, which fetches orders on a background task and pushes them into
 * DataSource through InvokeAsync. The footer's invoice button goes through PopupShowFatura to
 * BelgeGonder, which posts the grid selection, reports failures per order and reloads the list.
 * The grid, toast and message box references are captured during rendering, so they stay null
 * until the first render completes.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api.TicimaxModel.Siparis;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using System.Security.Claims;
using Starterkit._keenthemes.libs;
using Client.Components.InputGroups;
using Microsoft.Extensions.Localization;
using DevExpress.DataProcessing;

namespace Client.Pages.ETicaret.Siparisler;

public class Ticimax: ComponentBase
{
	/// <summary>
	/// Host tab page. OnInitializedAsync writes its FooterFragment and hands it to the tab layout
	/// for refresh and close, so it must be set before initialization.
	/// </summary>
	[Parameter] public ITabLayoutPage MainPage { get; set; }
	[Parameter] public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }
	/// <summary>
	/// Set by reference capture in BuildRenderTree and null until the first render. LoadGridData
	/// therefore uses a null-conditional call, while BelgeGonder is reached only after
	/// PopupShowFatura has found a non-empty selection.
	/// </summary>
	private YGrid<TicimaxWebSiparisModel> grid { get; set; }
	DateTime HeaderFilter_StartDate { get; set; } = Extensions.GetDate(DateTime.Now);
	/// <summary>
	/// Bound two-way to the end date editor. Each load rewrites its time part to 23:59:59, so the
	/// editor then holds that value.
	/// </summary>
	DateTime HeaderFilter_EndDate { get; set; } = DateTime.Now;
	/// <summary>
	/// Starts true so the panel covers the grid until the first load finishes.
	/// </summary>
	private bool LoadingPanelVisible { get; set; } = true;
	/// <summary>
	/// Toast and MessageBox are captured from components rendered at the end of BuildRenderTree,
	/// which is why every call on them is null-conditional.
	/// </summary>
	ToastProvider Toast { get; set; }
	private GridViewTemplate? gridView { get; set; }
	MessageBox? MessageBox { get; set; }
	[Inject] IStringLocalizer<Resource> Localizer { get; set; }
    [Inject] PermissionManager permissionManager { get; set; }
    [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
	[Inject] MessageBoxManager messageBoxManager { get; set; }
	[Inject] AuthenticationStateProvider authProvider { get; set; }
	[Inject] HttpClient HttpClient { get; set; }
    [Inject] TabLayoutManager TabPageManager { get; set; }
    [Inject] EnumService EnumService { get; set; }
	[Inject] DateTimeService DateTimeService { get; set; }
	[Inject] IJSRuntime JsRuntime { get; set; }
	[Inject] AuthStateMonitorService AuthMonitor { get; set; }
	[Inject] ParametreService parametreler { get; set; }
	[Inject] NavigationManager Navigation { get; set; }
	[Inject] ShortcutManager ShortcutManager { get; set; }
	[Inject] ApiService Api { get; set; }
	[Inject] LoadingManager LoadingManager { get; set; }
	[Inject] IKTTheme KTTheme { get; set; }
	/// <summary>
	/// Loading waits for the first render so that the grid, toast and panel references exist when
	/// LoadGridData uses them.
	/// </summary>
	protected override void OnAfterRender(bool firstRender)
	{
		if (firstRender)
		{
			LoadGridData();
		}
		base.OnAfterRender(firstRender);
	}

	protected virtual void LoadGridData()
	{
		// Clears the old selection before reloading, so rows picked in a previous list cannot
		// carry into a transfer. The returned task is not awaited.
		grid?.DeselectAllAsync();
		LoadingPanelVisible = true;
		StateHasChanged();

		// The request runs on a thread-pool task, so the caller returns as soon as the panel is
		// shown. Component state changed after this point goes through InvokeAsync.
		Task.Run(() =>
		{
			// Moves the end value to the last second of its day. The request below formats both
			// values as yyyy-MM-dd, so only the calendar day of each is sent.
			HeaderFilter_EndDate = new DateTime(HeaderFilter_EndDate.Year, HeaderFilter_EndDate.Month, HeaderFilter_EndDate.Day, 23, 59, 59);

			// Api.Send returns its result directly. The start and end days travel as the named
			// values bastar and bittar.
			var result = Api.Send<List<TicimaxWebSiparisModel>>(EndPoints.TicimaxSiparsList,
				("bastar", HeaderFilter_StartDate.ToString("yyyy-MM-dd")),
				("bittar", HeaderFilter_EndDate.ToString("yyyy-MM-dd"))
			);

			// UI thread’inde panel kapat
			InvokeAsync(() =>
			{
				LoadingPanelVisible = false;
				StateHasChanged();
			});

			// Success needs all of these: HTTP 200, a DURUM equal to the message text of
			// NUMARATOR.BASARILI, and a non-null ICERIK. Any other outcome falls through to the
			// error toast.
			if (result.Status == System.Net.HttpStatusCode.OK)
			{
				if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && result.Response.ICERIK != null)
				{
					InvokeAsync(() =>
					{
						// Replacing the whole list gives the grid a new reference to render. The
						// empty-list fallback only keeps DataSource non-null.
						DataSource = result.Response?.ICERIK ?? new List<TicimaxWebSiparisModel>();

						StateHasChanged();
					});
					// Returning here is the one path that skips the error toast.
					return;
				}
			}
			// Prefers the server's MESAJ and falls back to a localized generic error.
			Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);

		});
	}


	/// <summary>
	/// Invoked by the footer invoice button. An empty selection stops here with a localized toast,
	/// so BelgeGonder never runs without selected rows.
	/// </summary>
	protected virtual async Task PopupShowFatura()
	{
		var Selected = grid?.SelectedDataItems.Cast<TicimaxWebSiparisModel>().ToList() ?? new List<TicimaxWebSiparisModel>();

		if (Selected.Count == 0)
		{
			Toast?.ShowError(Localizer["aktarmakicinsecimyapiniz"]);
			return;
		}

		await BelgeGonder();
	}

	/// <summary>
	/// Sends every selected order in one request. Each ICERIK entry carries an aktarim flag and an
	/// ack text. If any flag is false, only the ack texts of the failed entries are joined with
	/// blank lines into one error box; for example, two failed orders give two paragraphs. The
	/// success toast appears only when none failed. Whatever the outcome, LoadGridData runs at the
	/// end, which clears the selection and fetches the rows again.
	/// </summary>
	protected virtual async Task BelgeGonder()
	{
		var Selected = grid.SelectedDataItems.Cast<TicimaxWebSiparisModel>().ToList();

		// Uses the global loading overlay rather than the grid's own panel, and hides it before
		// any result is shown.
		await LoadingManager.Show();

		var response = Api.Send<List<TicimaxSiparisAktarimResponse>>(EndPoints.TicimaxImportBelge, Selected);
		await Task.Delay(10);
		await LoadingManager.Hide();

		// A non-200 status shows the same fallback message as a 200 with a non-success DURUM or a
		// null ICERIK. In both cases the server's MESAJ is shown when present.
		if (response.Status == System.Net.HttpStatusCode.OK)
		{
			if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && response.Response.ICERIK != null)
			{
				if (response.Response.ICERIK.Where(x => x.aktarim == false).Count() > 0)
				{
					MessageBox?.ShowError(string.Join("\n\n", response.Response.ICERIK.Where(x => x.aktarim == false).ToList().Select(x => x.ack)), "Hata");
					
				}
				else
				{
					Toast?.ShowSuccess("İşlem Başarı ile Tamamlandı.");
				}
			}
			else
			{
				Toast?.ShowError(response.Response?.MESAJ ?? "Bir hata ile karşılaştım lütfen daha sonra tekrar deneyiniz.");
			}
		}
		else
		{
			Toast?.ShowError(response.Response?.MESAJ ?? "Bir hata ile karşılaştım lütfen daha sonra tekrar deneyiniz.");
		}

		LoadGridData();
	}

	protected List<TicimaxWebSiparisModel> DataSource = new();
	/// <summary>
	/// Columns are built first because BuildRenderTree passes GridColumns to the grid. The footer
	/// is then stored on MainPage as a render fragment, and RefreshPage redraws the host so the
	/// buttons appear. When no tab layout is available, the footer is set but no refresh happens.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		InitializeColumnConfigs();

		// The context argument is unused. Each Click is bound to this component, so the handlers
		// re-render it.
		MainPage.FooterFragment = context => builder =>
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
			{
				builder.OpenComponent<QuavinexTooltipButton>(2);
				builder.AddComponentParameter(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				builder.AddComponentParameter(4, "IconCssClass", "fa-solid fa-file-invoice fs-4");
				builder.AddComponentParameter(5, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PopupShowFatura));
				builder.CloseComponent();

				builder.AddMarkupContent(6, @"

                ");

				builder.OpenComponent<QuavinexTooltipButton>(7);
				builder.AddComponentParameter(8, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				builder.AddComponentParameter(9, "IconCssClass", "fas fa-repeat fs-4");
				// Refresh reuses LoadGridData with whatever dates are currently in the editors.
				builder.AddComponentParameter(10, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (_) => LoadGridData()));
				builder.CloseComponent();

				builder.AddMarkupContent(11, @"

                ");
				builder.OpenComponent<QuavinexTooltipButton>(12);
				builder.AddComponentParameter(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				builder.AddComponentParameter(14, "IconCssClass", "fas fa-times fs-4");
				builder.AddComponentParameter(15, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, async (_) =>
				{
					// The layout is looked up when the button is clicked, and the click does
					// nothing if there is none.
					var layout = TabPageManager.GetTabLayout();
					if (layout is null) return;

					await layout.ClosePage(MainPage, true);
				}));
				builder.CloseComponent();
			}

			builder.CloseElement();
		};

		var layout = TabPageManager.GetTabLayout();
		if (layout is null) return;

		await layout.RefreshPage(MainPage);

	}

	/// <summary>
	/// Expression-bodied, so every access, including each render, builds a fresh config. Multiple
	/// selection with a selection column lets several orders go in one transfer.
	/// </summary>
	protected GridConfig GridConfig => new GridConfig()
	{
		Id = "grid-eticaret-ticimaxsiparis",
		Height = "calc(100vh - 100px)",
		EnablePaging = true,
		ShowSelectionColumn = true,
		ShowRowContextMenu = true,
		SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple
	};

	/// <summary>
	/// Each call takes a caption, then a field name, then a position. colIndex++ gives positions 0
	/// through 8 in declaration order, so inserting a column shifts every later index. Amount
	/// columns are right-aligned. The first column uses a fixed caption instead of a localized one
	/// and the numeric format D.
	/// </summary>
	protected void InitializeColumnConfigs()
	{
		var columnsBuilder = new GridColumnsBuilder();
		int colIndex = 0;
		columnsBuilder.AddReadOnlyColumn("Id", "ID", colIndex++).Width("auto").MinWidth(150).Format("D");
		columnsBuilder.AddReadOnlyColumn(Localizer["adisoyadi"], "AdiSoyadi", colIndex++).Width("auto").MinWidth(150);
		columnsBuilder.AddReadOnlyColumn(Localizer["siparisno"], "SiparisNo", colIndex++).Width("auto").MinWidth(150);
		columnsBuilder.AddReadOnlyColumn(Localizer["tarih"], "SiparisTarihi", colIndex++).Width("auto").MinWidth(150);
		columnsBuilder.AddReadOnlyColumn(Localizer["indirim"],       "IndirimTutari",        colIndex++).Width("auto").MinWidth(150).AlignRight();
        columnsBuilder.AddReadOnlyColumn(Localizer["siparistoplam"], "SiparisToplamTutari",  colIndex++).Width("auto").MinWidth(150).AlignRight();
        columnsBuilder.AddReadOnlyColumn(Localizer["kdv"],           "ToplamKdv",            colIndex++).Width("auto").MinWidth(150).AlignRight();
        columnsBuilder.AddReadOnlyColumn(Localizer["tutar"],         "Tutar",                colIndex++).Width("auto").MinWidth(150).AlignRight();
        columnsBuilder.AddReadOnlyColumn(Localizer["uyeadi"],        "UyeAdi",               colIndex++).Width("auto").MinWidth(150);
        GridColumns = columnsBuilder.Build();
	}

	/// <summary>
	/// Marks rows already transferred to the ERP with the success CSS class. The value is read by
	/// visible index and cast directly to bool, so a null or non-bool ErpAktarildi on any row would
	/// throw here.
	/// </summary>
	private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
	{
		if (e.ElementType == GridElementType.DataRow)
		{
			var ErpAktarildi = (bool)e.Grid.GetRowValue(e.VisibleIndex, nameof(TicimaxWebSiparisModel.ErpAktarildi));
			if (ErpAktarildi)
				GridHelper.ApplyCssClass(e, "success");
		}
	}

	/// <summary>
	/// Sequence numbers are fixed literals that stay unique across the nested fragments, which
	/// keeps diffing stable between renders; any new element needs a number not already used. The
	/// loading panel wraps a grid template whose header holds the two date editors and the Find
	/// button and whose body is the YGrid. The message box and toast are rendered last so their
	/// references can be captured.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");
		{
			builder.OpenComponent<LoadingPanelComponent>(2);
			builder.AddComponentParameter(3, "Visible", LoadingPanelVisible);
			builder.AddComponentParameter(4, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => LoadingPanelVisible = value));
			builder.AddAttribute(5, "ChildContent", (RenderFragment)(panelBuilder =>
			{
				panelBuilder.OpenComponent<GridViewTemplate>(6);
				// grid is still null on the first render, so the template gets the real reference
				// only on a later render.
				panelBuilder.AddComponentParameter(7, "grid", grid?.GridRef);
				panelBuilder.AddAttribute(8, "GridHeader", (RenderFragment)(headerBuilder =>
				{
					headerBuilder.OpenElement(9, "div");
					headerBuilder.AddAttribute(10, "class", "d-flex flex-row");

					headerBuilder.OpenElement(11, "div");
					headerBuilder.AddAttribute(12, "class", "d-flex flex-column justify-content-center");

					headerBuilder.OpenComponent<QuavinexDateEdit>(13);
					headerBuilder.AddComponentParameter(14, "InfoTooltip", (string)Localizer["tooltip_eticaret_ticimax_baslangictarihi"]);
					headerBuilder.AddComponentParameter(15, "Label", (string)Localizer["baslangictarihi"]);
					headerBuilder.AddComponentParameter(16, "Value", HeaderFilter_StartDate);
					headerBuilder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => HeaderFilter_StartDate = value));
					headerBuilder.CloseComponent();

					headerBuilder.AddMarkupContent(18, "\r\n                        ");

					headerBuilder.OpenComponent<QuavinexDateEdit>(19);
					headerBuilder.AddComponentParameter(20, "InfoTooltip", (string)Localizer["tooltip_eticaret_ticimax_bitistarihi"]);
					headerBuilder.AddComponentParameter(21, "CssClass", "mt-1");
					headerBuilder.AddComponentParameter(22, "Label", (string)Localizer["bitistarihi"]);
					headerBuilder.AddComponentParameter(23, "Value", HeaderFilter_EndDate);
					headerBuilder.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, (DateTime value) => HeaderFilter_EndDate = value));
					headerBuilder.CloseComponent();

					headerBuilder.CloseElement();

					headerBuilder.AddMarkupContent(25, "\r\n                    ");

					headerBuilder.OpenElement(26, "div");
					headerBuilder.AddAttribute(27, "class", "d-flex flex-column justify-content-center");

					headerBuilder.OpenComponent<DxButton>(28);
					headerBuilder.AddComponentParameter(29, "Text", (string)Localizer["bul"]);
					headerBuilder.AddComponentParameter(30, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
					headerBuilder.AddComponentParameter(31, "IconCssClass", "fas fa-magnifying-glass");
					// Find reloads using the dates in the editors. Changing a date alone leaves
					// the rows already shown untouched.
					headerBuilder.AddComponentParameter(32, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
					headerBuilder.CloseComponent();

					headerBuilder.CloseElement();

					headerBuilder.CloseElement();
				}));
				panelBuilder.AddAttribute(33, "GridBody", (RenderFragment)(bodyBuilder =>
				{
					bodyBuilder.OpenComponent<YGrid<TicimaxWebSiparisModel>>(34);
					bodyBuilder.AddComponentParameter(35, "Config", GridConfig);
					bodyBuilder.AddComponentParameter(36, "Columns", GridColumns);
					bodyBuilder.AddComponentParameter(37, "IsReadOnly", true);
					bodyBuilder.AddComponentParameter(38, "CustomizeElement", (Action<GridCustomizeElementEventArgs>)Grid_CustomizeElement);
					bodyBuilder.AddComponentParameter(39, "DataSource", DataSource);
					// This capture is the only place grid is set, and selection reads and
					// deselection depend on it.
					bodyBuilder.AddComponentReferenceCapture(40, value => grid = (YGrid<TicimaxWebSiparisModel>)value);
					bodyBuilder.CloseComponent();
				}));
				panelBuilder.AddComponentReferenceCapture(41, value => gridView = (GridViewTemplate)value);
				panelBuilder.CloseComponent();
			}));
			builder.CloseComponent();
		}
		builder.CloseElement();

		builder.AddMarkupContent(42, "\r\n\r\n");

		builder.OpenComponent<MessageBox>(43);
		builder.AddComponentReferenceCapture(44, value => MessageBox = (MessageBox)value);
		builder.CloseComponent();

		builder.AddMarkupContent(45, "\r\n");

		builder.OpenComponent<ToastProvider>(46);
		builder.AddComponentReferenceCapture(47, value => Toast = (ToastProvider)value);
		builder.CloseComponent();
	}

	/// <summary>
	/// Filled by InitializeColumnConfigs during initialization and passed to YGrid as Columns.
	/// </summary>
	protected List<GridColumnConfig> GridColumns { get; set; } = new List<GridColumnConfig>();
}
