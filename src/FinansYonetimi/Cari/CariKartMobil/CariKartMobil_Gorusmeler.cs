/*
 * Renders a mobile list of meeting records for the current account and lets the user add or edit
 * them in a modal. On initialization it fetches the records from the API by the account id, and
 * any failure or unexpected status leaves an empty list. Tapping a card or the add button fills
 * `editingItem` (a detached copy or a fresh record) and opens the modal. Saving writes that copy
 * back into `DataSource` in memory and passes the whole list to the parent through
 * `DataSourceChanged`; nothing here sends the change to the API. Closing the modal clears both
 * editing fields, so each edit starts from a clean state.
 */
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Globalization;
using System.Net;
using QUAVINEXModels.Enums;
using Client.Components.Resources;
using Microsoft.Extensions.Http;
using Starterkit._keenthemes.libs;
using Microsoft.Extensions.Caching.Memory;

namespace Client.Pages.FinansYonetimi.Cari.CariKartMobil
{
    /// <summary>
    /// Builds its markup by hand in `BuildRenderTree`; the sequence numbers are fixed per code
    /// position, so the diffing can match elements between renders.
    /// </summary>
    public class CariKartMobil_Gorusmeler : ComponentBase
    {
		/// <summary>
		/// Its `id` is the key for the API query; when it is null at initialization, nothing is
		/// fetched and the list stays empty.
		/// </summary>
		[Parameter]
		public CariModel CariData { get; set; }
		/// <summary>
		/// Used only to close the parent page's loader after the first render.
		/// </summary>
		[Parameter]
		public Client.Pages.FinansYonetimi.Cari.CariKart.Cari CariPage { get; set; }
        [Inject]
        private IJSRuntime JSRuntime{ get; set; }
        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer{ get; set; }
        [Inject]
        private PermissionManager permissionManager{ get; set; }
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
        private Client.Services.AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private Client.Services.ParametreService parametreler { get; set; }
        [Inject]
        private NavigationManager Navigation { get; set; }
        [Inject]
        private ShortcutManager ShortcutManager { get; set; }
        [Inject]
        private Client.Services.ApiService Api { get; set; }
        [Inject]
        private LoadingManager LoadingManager { get; set; }
        [Inject]
        IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Swaps the list for a spinner while `OnInitializedAsync` awaits the load.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Starts as an empty list, so the load in `OnInitializedAsync` always runs when `CariData`
        /// is set; every load outcome replaces it with a non-null list.
        /// </summary>
        private List<CariGorusmelerModel> DataSource = new();
		/// <summary>
		/// Receives the whole list after each save, so a parent that binds it sees additions and
		/// replacements.
		/// </summary>
		[Parameter]
		public EventCallback<List<CariGorusmelerModel>> DataSourceChanged { get; set; }

		/// <summary>
		/// Controls whether `RenderEditModal` runs; it is only set to true after `editingItem` has
		/// been assigned.
		/// </summary>
		private bool showEditModal = false;
		/// <summary>
		/// Copy the modal's inputs write into, so cancelling leaves the list untouched.
		/// </summary>
		private CariGorusmelerModel editingItem = null;
		/// <summary>
		/// The list entry being edited, used to find its slot on save; null means the modal is
		/// adding a new record.
		/// </summary>
		private CariGorusmelerModel originalItem = null;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "hareket-mobil-container");
			builder.AddMarkupContent(2, "<div class=\"hareket-header\"><i class=\"fas fa-comments\"></i>\n        <span>CARİ GÖRÜŞMELER</span></div>\n    ");

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "hareket-filter-section");
			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "filter-actions");
			builder.OpenElement(7, "button");
			builder.AddAttribute(8, "class", "filter-btn search-btn");
			builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleAddNew));
			builder.AddMarkupContent(10, "<i class=\"fas fa-plus\"></i>\n                <span>Yeni Görüşme Ekle</span>");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "hareket-content");
			// The add button stays outside this branch, so it is usable even while loading.
			if (isLoading)
			{
				builder.AddMarkupContent(13, "<div class=\"loading-container\"><div class=\"spinner\"></div>\n                <span>Yükleniyor...</span></div>");
			}
			else
			{
				RenderList(builder);
			}
			builder.CloseElement();
			builder.CloseElement();

			// Drawn after the content container so the overlay comes last in the DOM.
			if (showEditModal)
			{
				RenderEditModal(builder);
			}
		}

		private void RenderList(RenderTreeBuilder builder)
		{
			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "hareket-list");
			// Null and empty lists both show the empty-state block.
			if (DataSource != null && DataSource.Any())
			{
				// Each card reuses sequence numbers 30–58; no keys are set, so cards are matched
				// by position.
				foreach (var item in DataSource)
				{
					RenderCard(builder, item);
				}
			}
			else
			{
				builder.AddMarkupContent(22, "<div class=\"empty-state\"><i class=\"fas fa-inbox\"></i>\n                        <p>Görüşme bulunamadı</p></div>");
			}
			builder.CloseElement();
		}

		private void RenderCard(RenderTreeBuilder builder, CariGorusmelerModel item)
		{
			builder.OpenElement(30, "div");
			builder.AddAttribute(31, "class", "hareket-card");
			// The lambda captures this card's `item`, so tapping opens that exact list object.
			builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleGorusmeClick(item)));

			builder.OpenElement(33, "div");
			builder.AddAttribute(34, "class", "hareket-card-header");
			builder.OpenElement(35, "div");
			builder.AddAttribute(36, "class", "hareket-main-info");
			builder.OpenElement(37, "h3");
			builder.AddAttribute(38, "class", "hareket-title");
			builder.AddContent(39, item.adi);
			builder.CloseElement();
			builder.OpenElement(40, "span");
			builder.AddAttribute(41, "class", "hareket-date");
			builder.AddMarkupContent(42, "<i class=\"fas fa-calendar\"></i>\n                                        ");
			// A null date renders nothing instead of throwing, because of `?.`.
			builder.AddContent(43, item.tarih?.ToString("dd.MM.yyyy"));
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(44, "\n                                <i class=\"fas fa-chevron-right hareket-arrow\"></i>");
			builder.CloseElement();

			builder.OpenElement(45, "div");
			builder.AddAttribute(46, "class", "hareket-card-body");
			builder.OpenElement(47, "div");
			builder.AddAttribute(48, "class", "hareket-info-row");
			builder.AddMarkupContent(49, "<span class=\"hareket-label\">Not:</span>\n                                    ");
			builder.OpenElement(50, "span");
			builder.AddAttribute(51, "class", "hareket-value");
			// Null and empty notes both show "-".
			builder.AddContent(52, string.IsNullOrEmpty(item.not) ? "-" : item.not);
			builder.CloseElement();
			builder.CloseElement();
			// The reminder row is left out entirely when no reminder date is set.
			if (item.hatirlatma_tarihi.HasValue)
			{
				builder.OpenElement(53, "div");
				builder.AddAttribute(54, "class", "hareket-info-row");
				builder.AddMarkupContent(55, "<span class=\"hareket-label\">Hatırlatma:</span>\n                                        ");
				builder.OpenElement(56, "span");
				builder.AddAttribute(57, "class", "hareket-value price");
				builder.AddContent(58, item.hatirlatma_tarihi?.ToString("dd.MM.yyyy"));
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();

			builder.CloseElement();
		}

		private void RenderEditModal(RenderTreeBuilder builder)
		{
			builder.OpenElement(60, "div");
			builder.AddAttribute(61, "class", "modal-overlay");
			// Clicking the dimmed background closes the modal without saving.
			builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseEditModal));
			builder.OpenElement(63, "div");
			builder.AddAttribute(64, "class", "modal-content");
			// Stops clicks inside the dialog from bubbling to the overlay, which would otherwise
			// close it on every click.
			builder.AddEventStopPropagationAttribute(65, "onclick", true);

			builder.OpenElement(66, "div");
			builder.AddAttribute(67, "class", "modal-header");
			builder.OpenElement(68, "h3");
			// New records carry id 0, so they get the "new" title; loaded records with a positive
			// id get the "edit" title.
			builder.AddContent(69, editingItem?.id > 0 ? "Görüşme Düzenle" : "Yeni Görüşme");
			builder.CloseElement();
			builder.OpenElement(70, "button");
			builder.AddAttribute(71, "class", "modal-close");
			builder.AddAttribute(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseEditModal));
			builder.AddMarkupContent(73, "<i class=\"fas fa-times\"></i>");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(74, "div");
			builder.AddAttribute(75, "class", "modal-body");

			builder.OpenElement(76, "div");
			builder.AddAttribute(77, "class", "form-group");
			builder.AddMarkupContent(78, "<label class=\"form-label\">Kullanıcı Adı</label>\n                    ");
			builder.OpenElement(79, "input");
			builder.AddAttribute(80, "type", "text");
			builder.AddAttribute(81, "class", "form-input");
			// `editingItem` is dereferenced without a null check; this is only reached while
			// `showEditModal` is true, and both add and click handlers assign it first.
			builder.AddAttribute(82, "value", BindConverter.FormatValue(editingItem.adi));
			builder.AddAttribute(83, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingItem.adi = value, editingItem.adi));
			// Tells the renderer the binder updates `value`, so the input keeps the typed text
			// between renders.
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(84, "div");
			builder.AddAttribute(85, "class", "form-group");
			builder.AddMarkupContent(86, "<label class=\"form-label\">Tarih</label>\n                    ");
			builder.OpenElement(87, "input");
			builder.AddAttribute(88, "type", "date");
			builder.AddAttribute(89, "class", "form-input");
			// HTML date inputs exchange values as yyyy-MM-dd, so both formatting and parsing use
			// that pattern with the invariant culture; a cleared input binds back as null.
			builder.AddAttribute(90, "value", BindConverter.FormatValue(editingItem.tarih, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			builder.AddAttribute(91, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime? value) => editingItem.tarih = value, editingItem.tarih, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(92, "div");
			builder.AddAttribute(93, "class", "form-group");
			builder.AddMarkupContent(94, "<label class=\"form-label\">Not</label>\n                    ");
			builder.OpenElement(95, "textarea");
			builder.AddAttribute(96, "class", "form-textarea");
			builder.AddAttribute(97, "rows", "4");
			builder.AddAttribute(98, "value", BindConverter.FormatValue(editingItem.not));
			// Uses `onchange`, so the value is copied into `editingItem` when the textarea loses
			// focus, not on each keystroke.
			builder.AddAttribute(99, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => editingItem.not = value, editingItem.not));
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(100, "div");
			builder.AddAttribute(101, "class", "form-group");
			builder.AddMarkupContent(102, "<label class=\"form-label\">Hatırlatma Tarihi</label>\n                    ");
			builder.OpenElement(103, "input");
			builder.AddAttribute(104, "type", "date");
			builder.AddAttribute(105, "class", "form-input");
			builder.AddAttribute(106, "value", BindConverter.FormatValue(editingItem.hatirlatma_tarihi, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			builder.AddAttribute(107, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime? value) => editingItem.hatirlatma_tarihi = value, editingItem.hatirlatma_tarihi, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();

			builder.OpenElement(108, "div");
			builder.AddAttribute(109, "class", "modal-footer");
			builder.OpenElement(110, "button");
			builder.AddAttribute(111, "class", "modal-btn cancel-btn");
			builder.AddAttribute(112, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseEditModal));
			builder.AddMarkupContent(113, "<i class=\"fas fa-times\"></i>\n                    İptal\n                ");
			builder.CloseElement();
			builder.OpenElement(114, "button");
			builder.AddAttribute(115, "class", "modal-btn save-btn");
			// Runs `HandleSave`, which also closes the modal.
			builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSave));
			builder.AddMarkupContent(117, "<i class=\"fas fa-save\"></i>\n                    Kaydet\n                ");
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Runs once per component instance; the load is awaited between the two `isLoading`
		/// assignments.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			if (DataSource == null || DataSource.Count == 0)
			{
				if (CariData != null)
				{
					isLoading = true;
					await LoadGorusmeler();
					isLoading = false;
				}
				else
				{
					DataSource = new List<CariGorusmelerModel>();
				}
			}
		}

		/// <summary>
		/// On the first render only, closes the parent page's loader now that this tab has shown
		/// its content.
		/// </summary>
		protected override Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				CariPage?.CloseLoader();
			}
			return base.OnAfterRenderAsync(firstRender);
		}

		private async Task LoadGorusmeler()
		{
			// `Api.Send` is called synchronously, so it is wrapped in `Task.Run` to keep it off
			// the render thread.
			await Task.Run(() =>
			{
				// Sends the account id as the `id` parameter; for example, account 42 is queried
				// with ("id", "42").
				var result = Api.Send<List<CariGorusmelerModel>>(
					EndPoints.CariGorusmelerGet,
					("id", CariData.id.ToString())
				);

				// Writes `DataSource` and re-renders on the component's dispatcher; this call is
				// not awaited, so the list can arrive after `isLoading` has already been set back
				// to false, and `StateHasChanged` then draws it.
				_ = InvokeAsync(() =>
				{
					if (result.Status == HttpStatusCode.OK)
					{
						// Only a response whose `DURUM` equals the `KONTROLEDILDI` message is
						// used; a null `ICERIK` in that case still yields an empty list.
						if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.KONTROLEDILDI))
						{
							DataSource = result.Response.ICERIK ?? new List<CariGorusmelerModel>();
						}
						else
						{
							DataSource = new List<CariGorusmelerModel>();
						}
					}
					else
					{
						DataSource = new List<CariGorusmelerModel>();
					}
					StateHasChanged();
				});
			});
		}

		/// <summary>
		/// Resets `originalItem` so `HandleSave` takes the add branch.
		/// </summary>
		private void HandleAddNew()
		{
			editingItem = new CariGorusmelerModel
			{
				id = 0, // Yeni kayıt için 0
				adi = "",
				tarih = DateTime.Now,
				not = "",
				hatirlatma_tarihi = null
			};
			originalItem = null;
			// The event handler's automatic re-render then shows the modal.
			showEditModal = true;
		}

		private void HandleGorusmeClick(CariGorusmelerModel item)
		{
			originalItem = item;
			// Edits a field-by-field copy, so the card keeps its old values until the user saves.
			editingItem = new CariGorusmelerModel
			{
				id = item.id,
				adi = item.adi,
				tarih = item.tarih,
				not = item.not,
				hatirlatma_tarihi = item.hatirlatma_tarihi
			};
			showEditModal = true;
		}

		/// <summary>
		/// Does nothing when no record is being edited.
		/// </summary>
		private async Task HandleSave()
		{
			if (editingItem != null)
			{
				if (DataSource == null)
				{
					DataSource = new List<CariGorusmelerModel>();
				}

				// A null `originalItem` means the record came from `HandleAddNew`, so it is
				// appended.
				if (originalItem == null)
				{
					// Yeni kayıt
					DataSource.Add(editingItem);
				}
				else
				{
					// Mevcut kaydı güncelle
					// Listede bul ve değiştir
					var index = DataSource.IndexOf(originalItem);
					if (index >= 0)
					{
						DataSource[index] = editingItem;
					}
				}

				// Awaited before closing, so the parent gets the list before the editing state is
				// cleared.
				await DataSourceChanged.InvokeAsync(DataSource);
				CloseEditModal();
			}
		}

		/// <summary>
		/// Also runs for cancel and overlay clicks; clearing both fields means a later save without
		/// reopening the modal does nothing.
		/// </summary>
		private void CloseEditModal()
		{
			showEditModal = false;
			editingItem = null;
			originalItem = null;
			StateHasChanged();
		}
	}
}
