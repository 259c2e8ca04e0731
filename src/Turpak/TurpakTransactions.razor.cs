/*
 * Loads a list of transactions from an API endpoint into a grid, then lets the user act on the
 * selected rows. SetTransactions marks the selection as transferred, and FaturaGonder sends it for
 * invoicing. LoadGridData runs the blocking API call on a background task. It then hands the
 * result back to the renderer through InvokeAsync, which replaces TurpakDataSource and hides the
 * loading panel. Both actions reload the grid after they succeed, and the invoicing action also
 * reloads after it fails. Grid_CustomizeElement styles the rows that are flagged as already
 * transferred.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Extensions;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.TurpakModel;
using TurpakModel = QUAVINEXModels.Models.Api.TurpakModel;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using DevExpress.Data.Filtering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System;
using System.Net;
using System.Net.Http;
using System.Text.Json;

namespace Client.Pages.Turpak;

public partial class TurpakTransactions : ComponentBase, ITabLayoutPage, IDisposable
{
	[Inject]
	private IStringLocalizer<Resource> Localizer { get; set; } = default!;
	[Inject] private PermissionManager permissionManager { get;set; }
	[Inject]
	private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
	[Inject]
	private MessageBoxManager messageBoxManager { get; set; }
	[Inject]
	private AuthenticationStateProvider authProvider { get; set; } = default!;

	[Inject]
	private HttpClient HttpClient { get; set; } = default!;

	[Inject]
	private TabLayoutManager TabPageManager { get; set; }

	[Inject]
	private EnumService EnumService { get; set; }

	[Inject]
	private DateTimeService DateTimeService { get; set; }


	[Inject]
	private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }

	[Inject] private AuthStateMonitorService AuthMonitor { get; set; }

	[Inject] private ParametreService parametreler { get; set; } = default!;

	[Inject] private NavigationManager Navigation { get; set; } = default!;

	[Inject]
	private ShortcutManager ShortcutManager { get; set; }
	[Inject]
	private ApiService Api { get; set; }

	[Inject]
	private LoadingManager LoadingManager { get; set; }
	[Inject]
	private IKTTheme KTTheme { get; set; } = default!;

	public string Title { get; set; } = "Sharz Net İşlemler";
	
	public string Id { get; set; } = "sharznet_islemler";

	public TabPageFooterType FooterType { get; set; } = TabPageFooterType.OnlySave;

	public ITabLayoutPage Parent { get; set; }

	public Guid GUID { get; set; }

	public bool SinglePage => true;
	
	private MessageBox MessageBox;
	private RenderFragment<TabPageLayoutFooterCreatingContext>? _footerFragment;

	public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
	private GridView grid { get; set; }
	public Dictionary<string, object>? PageParameters { get; set; }

	public RenderFragment<TabPageLayoutFooterCreatingContext>? FooterFragment
	{
		get => _footerFragment;
		set
		{
			_footerFragment = value;
		}
	}

	bool IsPopupVisible { get; set; }
	private ToastProvider Toast { get; set; }

	public bool FromPopup { get; set; }

	private bool LoadingPanelVisible { get; set; } = true;

	public int? subeid { get; set; } = 1;

	public int? ambarid { get; set; } = 1;

	public int? bankaid { get; set; } = 1;

	GridViewTemplate gridView { get; set; }

	/// <summary>
	/// The literal Title default is replaced by the localized text once initialization runs.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
		Title = Localizer["sharznetislemler"];
	}

	/// <summary>
	/// Loading starts only on the first render, so it happens once per component instance, and
	/// later re-renders never refetch.
	/// </summary>
	protected override void OnAfterRender(bool firstRender)
	{
		if (firstRender == true)
		{
			LoadGridData();

		}
		base.OnAfterRender(firstRender);
	}

	protected virtual void LoadGridData()
	{
		// Clearing the selection before a reload keeps rows from the old data from being sent by a
		// later action.
		grid?.ClearSelection();
		grid?.DeselectAllAsync();
		LoadingPanelVisible = true;
		StateHasChanged();

		// Api.Send is synchronous, so the call runs on a background task to keep the UI
		// responsive. Every state change is pushed back through InvokeAsync, because
		// StateHasChanged must run on the renderer's context.
		_ = Task.Run(() =>
		{
			var model = new TurpakModel.TurpakAccountingGetTransactionsRequestModel
			{
				PaidOnly = false,
				SetTransferCompalated = false
			};


			RequestResultModel<List<TurpakAccountingGetTransactionsResponseModel>> result = Api.Send<List<TurpakAccountingGetTransactionsResponseModel>>(EndPoints.TurparkOrders, model);

			if (result.Status == HttpStatusCode.OK)
			{
				// A load counts as successful only with HTTP 200, DURUM equal to the
				// NUMARATOR.Evet message, and a non-null ICERIK. Anything else falls through to
				// the error toast, which prefers the server's MESAJ over the localized fallback.
				if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Evet) && result.Response.ICERIK != null)
				{
					InvokeAsync(() =>
					{
						TurpakDataSource = result.Response?.ICERIK ?? new List<TurpakModel.TurpakAccountingGetTransactionsResponseModel>();
						LoadingPanelVisible = false;
						StateHasChanged();
					});

					// Returning here stops the error branch below from running as well.
					return;
				}
			}

			InvokeAsync(() =>
			{
				Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
				LoadingPanelVisible = false;
				StateHasChanged();
			});
		});
	}

	protected virtual async Task SetTransactions()
	{
		// Only a Yes answer continues; any other answer leaves the grid and selection unchanged.
		var result = await MessageBox?.ShowQuestion(Localizer["sectiginizfaturalarsarznettaraindafaturalandiolarakisaretlenecektirdevametmekistiyormusunuz"], "Soru");

		if (result == DialogResult.Yes)
		{
			var secililer = grid?.SelectedDataItems?.Cast<TurpakAccountingGetTransactionsResponseModel>().ToList() ?? new List<TurpakModel.TurpakAccountingGetTransactionsResponseModel>();

			// The empty-selection check runs after the confirmation, so the user is asked first
			// and then told that nothing was selected.
			if (secililer.Count == 0)
			{
				Toast?.ShowError(Localizer["faturaaktarmakicinsecimyapiniz"]);
				return;
			}

			// The two lists are parallel: position i in ID and in UserDetailID come from the same
			// row. Selecting rows with IDs 5 and 9 sends ID [5, 9] plus those two rows' UserID
			// values in the same order.
			var res = Api.Send<bool>(EndPoints.TurpakSetTransactions, new TurpakSetTransactionsRequestModel
			{
				ID = secililer.Select(l => l.ID).ToList(),
				UserDetailID = secililer.Select(l => l.UserID).ToList()
			});
			

			if (res.Status == HttpStatusCode.OK)
			{
				if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Evet))
				{
					var response = res.Response.ICERIK;

					Toast?.ShowSuccess(Localizer["sectiginizfaturalarsarznettaraindafaturalandiolarakisaretlenmistir"]);

					// Reloading shows the updated state and clears the selection.
					LoadGridData();
					return;
				}
			}

			// On failure the grid is not reloaded, so the selection stays for a retry.
			Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
			return;
		}
	}

	/// <summary>
	/// Guards against an empty selection before delegating, because FaturaGonder does not check the
	/// count itself.
	/// </summary>
	protected virtual async Task PopupShowFatura()
	{
		var secililer = grid?.SelectedDataItems?.Cast<TurpakAccountingGetTransactionsResponseModel>().ToList() ?? new List<TurpakModel.TurpakAccountingGetTransactionsResponseModel>();

		if (secililer.Count == 0)
		{
			Toast?.ShowError(Localizer["faturaaktarmakicinsecimyapiniz"]);
			return;
		}

		await FaturaGonder();
	}

	public SubeModel sube { get; set; }

	protected virtual async Task FaturaGonder()
	{
		var secililer = grid?.SelectedDataItems?.Cast<TurpakAccountingGetTransactionsResponseModel>().ToList();

		TurpakToR1Model model = new TurpakToR1Model();

		model.order_list = secililer;

		IsPopupVisible = false;

		await LoadingManager.Show();

		var res = Api.Send<List<TurpakResponseModel>>(EndPoints.TurpakFatura, model);

		await Task.Delay(10);

		await LoadingManager.Hide();


		if (res.Status == HttpStatusCode.OK)
		{
			if (res.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Evet) && res.Response.ICERIK != null)
			{
				var response = res.Response.ICERIK;

				// Each returned item carries its own durum. If any item failed, the whole run is
				// shown as an error, with every failed item's mesaj joined by blank lines. For
				// example, two failures give one dialog with two messages.
				if (response?.Where(x => x.durum == false).Count() > 0)
				{
					MessageBox?.ShowError(string.Join("\n\n", response?.Where(x => x.durum == false).ToList().Select(x => x.mesaj).ToList()), "Hata");
					// The grid is reloaded in every outcome, whether success, partial failure, or
					// error.
					LoadGridData();
					return;
				}

				Toast?.ShowSuccess( Localizer["islembasariylatamamlandi"]);
				LoadGridData();
				return;
			}
		}

		Toast?.ShowError(res.Response?.MESAJ ?? Localizer["birhataillekarsilastimlutfendahasonratekrardeneyiniz"]);
		LoadGridData();
		return;
	}

	private void Grid_CustomizeElement(DevExpress.Blazor.GridCustomizeElementEventArgs e)
	{
		if (e.ElementType == GridElementType.DataCell)
		{
			// Read for every data cell; the cast expects the row's R1AktarildiMi value to be a
			// non-null bool.
			bool R1AktarildiMi = (bool)e.Grid.GetRowValue(e.VisibleIndex, "R1AktarildiMi");

			if (R1AktarildiMi)
			{
				GridHelper.ApplyCssClass(e, "success");
			}
		}
	}

	public void Dispose()
	{
	}

    /// <summary>
    /// Starts as an empty list so the grid has non-null data before the first load completes. It is
    /// replaced as a whole on each successful load.
    /// </summary>
    protected List<TurpakAccountingGetTransactionsResponseModel> TurpakDataSource = new ();
 }
