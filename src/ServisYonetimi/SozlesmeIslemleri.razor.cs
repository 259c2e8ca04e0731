/*
 * Shows a contract list page inside the application's tab layout: a loading panel wraps a grid
 * template that holds a GridView bound to SozlesmeIslemleriDataSource, a list of CariModel.
 * OnInitializedAsync first builds the footer toolbar into _footerFragment, which the tab host
 * reads through FooterFragment, and then awaits LoadGridData. The footer refresh button, both row
 * context menu items and initialisation all go through LoadGridData. The GridView instance is
 * captured into grid while rendering, and the context menu and double-click handlers use it.
 * OnAfterRenderAsync re-renders once so the grid template receives that instance.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.XtraReport;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Services;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.ServisYonetimi
{
    /// <summary>
    /// Implements ITabLayoutPage so it can be hosted as a tab; the TabPageLayout returned by
    /// TabPageManager.GetTabLayout() opens the record page from here and closes this page.
    /// </summary>
    public class SozlesmeIslemleri : ComponentBase, IDisposable, ITabLayoutPage
    {
		/// <summary>
		/// Blazor property injection fills all of these before OnInitializedAsync runs; JS and
		/// JsRuntime both resolve the same IJSRuntime service.
		/// </summary>
		[Inject] protected IJSRuntime JS { get; set; }
		[Inject] protected Microsoft.Extensions.Localization.IStringLocalizer<Components.Resources.Resource> Localizer { get; set; }
		[Inject] protected Components.Utilities.PermissionManager permissionManager { get; set; }
		[Inject] protected Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
		[Inject] protected Client.Services.MessageBoxManager messageBoxManager { get; set; }
		[Inject] protected AuthenticationStateProvider authProvider { get; set; }
		[Inject] protected HttpClient HttpClient { get; set; }
		[Inject] protected Components.Utilities.TabLayoutManager TabPageManager { get; set; }		
		[Inject] protected EnumService EnumService { get; set; }
		[Inject] protected Services.DateTimeService DateTimeService { get; set; }
		[Inject] protected IJSRuntime JsRuntime { get; set; }
		[Inject] protected AuthStateMonitorService AuthMonitor { get; set; }
		[Inject] protected ParametreService parametreler { get; set; }
		[Inject] protected NavigationManager Navigation { get; set; }
		[Inject] protected Components.Utilities.ShortcutManager ShortcutManager { get; set; }
		[Inject] protected ApiService Api { get; set; }
		[Inject] protected LoadingManager LoadingManager { get; set; }
		[Inject] protected IKTTheme KTTheme { get; set; }

		/// <summary>
		/// Drives the Visible parameter of LoadingPanelComponent and is updated back through its
		/// VisibleChanged callback, so the panel and this flag stay in step.
		/// </summary>
		private bool LoadingPanelVisible { get; set; }

		public string Title { get; set; } = "Sözleşme İşlemleri";
		public string Id { get; set; } = "servisyonetimi_sozlesmeislemlerilist";

		/// <summary>
		/// Backing field for FooterFragment; it is null until OnInitializedAsync assigns it, so a
		/// host reading the footer before initialisation gets no toolbar.
		/// </summary>
		protected RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
		public ITabLayoutPage Parent { get; set; }
		public Guid GUID { get; set; }
		public bool SinglePage => true;
		public TabPageFooterType FooterType { get; set; } = TabPageFooterType.ShowApplyDiscardButtons;
		public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
		public Dictionary<string, object> PageParameters { get; set; }
		public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment { get => _footerFragment; set => _footerFragment = value; }
		public bool FromPopup { get; set; }
		private GridView grid { get; set; }
		/// <summary>
		/// Starts as an empty list, so the grid renders with no rows until something fills it.
		/// </summary>
		protected List<CariModel> SozlesmeIslemleriDataSource = new List<CariModel>();

		/// <summary>
		/// Blazor calls Dispose when the component leaves the render tree; this class takes no
		/// subscriptions or handles, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// The sequence numbers are literal and rise in source order so the Blazor diff can match
		/// frames between renders; a new frame needs its own unused number rather than a
		/// renumbering of existing ones.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2");
			builder.OpenComponent<Components.General.LoadingPanelComponent>(2);
			builder.AddAttribute(3, "IsContentBlocked", true);
			builder.AddAttribute(4, "ApplyBackgroundShading", true);
			builder.AddAttribute(5, "IndicatorAreaVisible", false);
			builder.AddAttribute(6, "Text", "Yükleniyor...");
			builder.AddAttribute(7, "Visible", LoadingPanelVisible);
			builder.AddAttribute(8, "VisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { LoadingPanelVisible = value; }));
			// Everything below is the panel's ChildContent, so when Visible is true the panel
			// shades and blocks the grid.
			builder.AddAttribute(9, "ChildContent", (RenderFragment)(panelBuilder =>
			{
				panelBuilder.OpenComponent<Components.General.GridViewTemplate>(10);
				// On the first render grid is still null, because the reference is only captured
				// at sequence 82 during that same render; GridViewTemplate gets the real instance
				// on the re-render triggered from OnAfterRenderAsync.
				panelBuilder.AddAttribute(11, "grid", grid);
				panelBuilder.AddAttribute(12, "GridBody", (RenderFragment)(bodyBuilder =>
				{
					bodyBuilder.OpenElement(13, "div");
					bodyBuilder.AddAttribute(14, "class", "col-12");
					bodyBuilder.OpenComponent<GridView>(15);
					bodyBuilder.AddAttribute(16, "Data", (object)SozlesmeIslemleriDataSource);
					bodyBuilder.AddAttribute(17, "style", "height: 70vh;");
					bodyBuilder.AddAttribute(18, "AllowSelectRowByClick", true);
					// Double-clicking a row passes its visible index to gridDoubleClickedRow,
					// which maps it back to the bound item.
					bodyBuilder.AddAttribute(19, "RowDoubleClick", EventCallback.Factory.Create<GridRowClickEventArgs>(this, gridDoubleClickedRow));
					bodyBuilder.AddAttribute(20, "FocusedRowEnabled", true);
					bodyBuilder.AddAttribute(21, "ShowFilterRow", true);
					bodyBuilder.AddAttribute(22, "ShowRowContextMenu", true);
					bodyBuilder.AddAttribute(23, "TextWrapEnabled", false);
					bodyBuilder.AddAttribute(24, "RowContextMenuShown", EventCallback.Factory.Create<RowContextMenuItemTemplateContext>(this, async (RowContextMenuItemTemplateContext context) =>
					{
						// Clears any previous selection and then selects the right-clicked row, so
						// the menu's action applies to the row under the cursor.
						await grid?.DeselectAllAsync();
						grid?.SelectRow(context.VisibleIndex, true);
					}));
					// The template is a function of the clicked row's context, but both items here
					// ignore that context and run LoadGridData.
					bodyBuilder.AddAttribute(25, "RowContextMenuItemTemplate", (RenderFragment<RowContextMenuItemTemplateContext>)(context => menuBuilder =>
					{
						menuBuilder.OpenComponent<Components.General.QuavinexRowContextMenuItem>(26);
						menuBuilder.AddAttribute(27, "Text", "Yenile");
						menuBuilder.AddAttribute(28, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
						menuBuilder.CloseComponent();
						menuBuilder.AddMarkupContent(29, "\r\n                            ");
						menuBuilder.OpenComponent<Components.General.QuavinexRowContextMenuItem>(30);
						menuBuilder.AddAttribute(31, "Text", "Sil");
						menuBuilder.AddAttribute(32, "Click", EventCallback.Factory.Create<ContextMenuItemClickEventArgs>(this, LoadGridData));
						menuBuilder.CloseComponent();
					}));
					// Each of the eight columns sets FieldName to "kod", so every column shows
					// that same CariModel property under a different caption.
					bodyBuilder.AddAttribute(33, "Columns", (RenderFragment)(columnBuilder =>
					{
						columnBuilder.OpenComponent<DxGridDataColumn>(34);
						columnBuilder.AddAttribute(35, "Caption", "Sözleşme No");
						columnBuilder.AddAttribute(36, "FieldName", "kod");
						columnBuilder.AddAttribute(37, "Width", "auto");
						columnBuilder.AddAttribute(38, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(39, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(40);
						columnBuilder.AddAttribute(41, "Caption", "Sözleşme Türü");
						columnBuilder.AddAttribute(42, "FieldName", "kod");
						columnBuilder.AddAttribute(43, "Width", "auto");
						columnBuilder.AddAttribute(44, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(45, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(46);
						columnBuilder.AddAttribute(47, "Caption", "Durum");
						columnBuilder.AddAttribute(48, "FieldName", "kod");
						columnBuilder.AddAttribute(49, "Width", "auto");
						columnBuilder.AddAttribute(50, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(51, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(52);
						columnBuilder.AddAttribute(53, "Caption", "Cari Adı");
						columnBuilder.AddAttribute(54, "FieldName", "kod");
						columnBuilder.AddAttribute(55, "Width", "auto");
						columnBuilder.AddAttribute(56, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(57, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(58);
						columnBuilder.AddAttribute(59, "Caption", "Başlangıç Tarihi");
						columnBuilder.AddAttribute(60, "FieldName", "kod");
						columnBuilder.AddAttribute(61, "Width", "auto");
						columnBuilder.AddAttribute(62, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(63, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(64);
						columnBuilder.AddAttribute(65, "Caption", "Bitiş Tarihi");
						columnBuilder.AddAttribute(66, "FieldName", "kod");
						columnBuilder.AddAttribute(67, "Width", "auto");
						columnBuilder.AddAttribute(68, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(69, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(70);
						columnBuilder.AddAttribute(71, "Caption", "Ücret");
						columnBuilder.AddAttribute(72, "FieldName", "kod");
						columnBuilder.AddAttribute(73, "Width", "auto");
						columnBuilder.AddAttribute(74, "MinWidth", 90);
						columnBuilder.CloseComponent();
						columnBuilder.AddMarkupContent(75, "\r\n                            ");
						columnBuilder.OpenComponent<DxGridDataColumn>(76);
						columnBuilder.AddAttribute(77, "Caption", "ID");
						columnBuilder.AddAttribute(78, "FieldName", "kod");
						columnBuilder.AddAttribute(79, "Width", "auto");
						columnBuilder.AddAttribute(80, "MinWidth", 90);
						// This column, captioned "ID", is kept in the column set but hidden from
						// view.
						columnBuilder.AddAttribute(81, "Visible", false);
						columnBuilder.CloseComponent();
					}));
					// Stores the rendered GridView in grid after each render; the context menu and
					// double-click handlers read it from there.
					bodyBuilder.AddComponentReferenceCapture(82, value => grid = (GridView)value);
					bodyBuilder.CloseComponent();
					bodyBuilder.CloseElement();
				}));
				panelBuilder.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
		}

		/// <summary>
		/// The footer is assigned before the first await, so it is ready when the first render
		/// happens during LoadGridData.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			// The lambda parameter named BuildRenderTree is the footer's own RenderTreeBuilder, so
			// its sequence numbers start again at 0 and do not clash with the page body.
			_footerFragment = (context) => BuildRenderTree =>
			{
				BuildRenderTree.OpenElement(0, "div");
				BuildRenderTree.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
				BuildRenderTree.OpenComponent<Components.General.QuavinexTooltipButton>(2);
				BuildRenderTree.AddAttribute(3, "TooltipText", "Ekle");
				BuildRenderTree.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				BuildRenderTree.AddAttribute(5, "IconCssClass", "fas fa-plus fs-4");
				// Opens SozlesmeIslemleriKayit with this page passed to OpenPage; when
				// GetTabLayout returns something other than a TabPageLayout the click does
				// nothing.
				BuildRenderTree.AddAttribute(6, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => { if (TabPageManager.GetTabLayout() is Components.General.TabPageLayout parent) { await parent.OpenPage<SozlesmeIslemleriKayit>(this); } }));
				BuildRenderTree.CloseComponent();
				BuildRenderTree.AddMarkupContent(7, "\r\n                ");
				BuildRenderTree.OpenComponent<Components.General.QuavinexTooltipButton>(8);
				// The "Düzenle" and "Kopyala" buttons have no Click attribute, so pressing them
				// runs no handler.
				BuildRenderTree.AddAttribute(9, "TooltipText", "Düzenle");
				BuildRenderTree.AddAttribute(10, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				BuildRenderTree.AddAttribute(11, "IconCssClass", "fas fa-edit fs-4");
				BuildRenderTree.CloseComponent();
				BuildRenderTree.AddMarkupContent(12, "\r\n                ");
				BuildRenderTree.OpenComponent<Components.General.QuavinexTooltipButton>(13);
				BuildRenderTree.AddAttribute(14, "TooltipText", "Kopyala");
				BuildRenderTree.AddAttribute(15, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				BuildRenderTree.AddAttribute(16, "IconCssClass", "fas fa-copy fs-4");
				BuildRenderTree.CloseComponent();
				BuildRenderTree.AddMarkupContent(17, "\r\n                ");
				BuildRenderTree.OpenComponent<Components.General.QuavinexTooltipButton>(18);
				BuildRenderTree.AddAttribute(19, "TooltipText", "Yenile");
				BuildRenderTree.AddAttribute(20, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				BuildRenderTree.AddAttribute(21, "IconCssClass", "fas fa-repeat fs-4");
				// Same reload path as the context menu items.
				BuildRenderTree.AddAttribute(22, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, LoadGridData));
				BuildRenderTree.CloseComponent();
				BuildRenderTree.AddMarkupContent(23, "\r\n                ");
				BuildRenderTree.OpenComponent<Components.General.QuavinexTooltipButton>(24);
				BuildRenderTree.AddAttribute(25, "TooltipText", "Sil");
				BuildRenderTree.AddAttribute(26, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				BuildRenderTree.AddAttribute(27, "IconCssClass", "fas fa-trash-alt fs-4");
				// Enabled is fixed at false, so this button stays disabled on every render.
				BuildRenderTree.AddAttribute(28, "Enabled", false);
				BuildRenderTree.CloseComponent();
				BuildRenderTree.AddMarkupContent(29, "\r\n                ");
				BuildRenderTree.OpenComponent<Components.General.QuavinexTooltipButton>(30);
				BuildRenderTree.AddAttribute(31, "TooltipText", "Kapat");
				BuildRenderTree.AddAttribute(32, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
				BuildRenderTree.AddAttribute(33, "IconCssClass", "fas fa-times fs-4");
				// Asks the hosting TabPageLayout to close this page, passing true as the second
				// argument; without a TabPageLayout host the click does nothing.
				BuildRenderTree.AddAttribute(34, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () => { if (TabPageManager.GetTabLayout() is Components.General.TabPageLayout parent) await parent.ClosePage(this, true); }));
				BuildRenderTree.CloseComponent();
				BuildRenderTree.CloseElement();
			};
			await LoadGridData();
		}

		/// <summary>
		/// The one extra render on the first pass lets GridViewTemplate receive the grid reference
		/// captured during the first render; later renders skip it, which avoids a render loop.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				await this.InvokeAsync(StateHasChanged);
			}
			await base.OnAfterRenderAsync(firstRender);
		}

		/// <summary>
		/// As shown, this completes without changing SozlesmeIslemleriDataSource or
		/// LoadingPanelVisible; because it is virtual, a derived page can supply the loading and
		/// every caller will use that version.
		/// </summary>
		protected virtual async Task LoadGridData()
		{

        }


		/// <summary>
		/// Virtual like LoadGridData, so a derived page can change what a double-click does.
		/// </summary>
		protected virtual async Task gridDoubleClickedRow(GridRowClickEventArgs e)
		{
			await Task.Delay(0);
			// Returns null when grid has not been captured yet or when the item at that index is
			// not a CariModel; both cases end the handler without action.
			var data = grid?.GetDataItem(e.VisibleIndex) as CariModel;
			if (data != null)
			{
				// Continues only when the hosting layout is a TabPageLayout, the same check the
				// footer buttons use.
				if (TabPageManager.GetTabLayout() is Components.General.TabPageLayout parent)
				{
					// Pairs the key "id" with the row's id and falls back to 0 when id is null,
					// e.g. a row with id 17 gives ("id", 17).
					var parameters = ("id", data?.id ?? 0);
				}
			}
		}
	}
}
