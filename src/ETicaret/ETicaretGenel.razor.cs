/*
 * Shows a grid of platform logo cards filtered by category buttons and opens a settings popup for
 * the clicked platform. OnInitialized fills FilteredItems with the Tumu entries; each button calls
 * FilterCategory, which rebuilds FilteredItems from the fixed Platforms list and records
 * activeCategory so the matching button renders as primary. Clicking a card runs PopupClick, which
 * stores the platform's Name in pazarAdi and sets CategoryGoruntulePopup, and the popup then
 * renders ETicaretAyar with that name. The popup's two-way Visible binding writes false back into
 * CategoryGoruntulePopup when it closes.
 */
using Client.Components.Interface;
using Client.Components.Models;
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
using System.Net.Http.Json;

namespace Client.Pages.ETicaret
{
    public partial class ETicaretGenel
    {
        /// <summary>
        /// Only the FooterFragment setter writes this field; nothing in the class assigns it, so
        /// FooterFragment returns null unless a caller sets it.
        /// </summary>
        private RenderFragment<Client.Components.Models.TabPageLayoutFooterCreatingContext> _footerFragment;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "d-flex mb-5 mt-5 ms-5 gap-2");
            __builder.OpenComponent<DevExpress.Blazor.DxButton>(2);
            __builder.AddComponentParameter(3, "Text", (object)(string)Localizer["tumu"]);
            __builder.AddComponentParameter(4, "CssClass", (object)"mt-2 p-3 fs-bold");
            // A button is Primary only when its category equals activeCategory; as activeCategory
            // starts at Tumu, the first enum value, the Tumu button is highlighted on first
            // render, matching the OnInitialized filter.
            __builder.AddComponentParameter(5, "RenderStyle", (object)(
                (activeCategory == CATEGORY.Tumu) ? (ButtonRenderStyle.Primary) : ButtonRenderStyle.Secondary
            ));
            // The callback is created with this component as receiver, so after FilterCategory
            // changes the fields the component re-renders with the new cards and button styles.
            __builder.AddComponentParameter(6, "onclick", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Action(() => {
                FilterCategory(CATEGORY.Tumu);
            } )));
            __builder.CloseComponent();
            __builder.AddMarkupContent(7, "\r\n\r\n    ");
            __builder.OpenComponent<DevExpress.Blazor.DxButton>(8);
            __builder.AddComponentParameter(9, "Text", (object)(string)Localizer["eticaret"]);
            __builder.AddComponentParameter(10, "CssClass", (object)"mt-2 p-3 fs-bold");
            __builder.AddComponentParameter(11, "RenderStyle", (object)(
                activeCategory == CATEGORY.Eticaret ? (ButtonRenderStyle.Primary) : ButtonRenderStyle.Secondary
            ));
            __builder.AddComponentParameter(12, "onclick", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Action(() => {
                FilterCategory(CATEGORY.Eticaret);
            } )));
            __builder.CloseComponent();
            __builder.AddMarkupContent(13, "\r\n\r\n    ");
            __builder.OpenComponent<DevExpress.Blazor.DxButton>(14);
            __builder.AddComponentParameter(15, "Text", (object)(string)Localizer["eticaretuygulamalari"]);
            __builder.AddComponentParameter(16, "CssClass", (object)"mt-2 p-3 fs-bold");
            __builder.AddComponentParameter(17, "RenderStyle", (object)(
                activeCategory == CATEGORY.EticaretUygulamalari ? (ButtonRenderStyle.Primary) : ButtonRenderStyle.Secondary
            ));
            __builder.AddComponentParameter(18, "onclick", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Action(() => {
                FilterCategory(CATEGORY.EticaretUygulamalari);
            } )));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(19, "\r\n\r\n");
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "e-ticaret card-container ms-5");
            // FilteredItems is set in OnInitialized and FilterCategory; the null checks skip the
            // grid contents while it is unset and skip any null entry.
            if (FilteredItems != null)
            {
                foreach (var item in FilteredItems)
                {
                    if (item != null)
                    {
                        __builder.OpenElement(22, "div");
                        __builder.AddAttribute(23, "class", "e-ticaret card");
                        // Each iteration's lambda captures its own item, so a click passes that
                        // card's Platform, not the last one in the loop, to PopupClick.
                        __builder.AddAttribute(24, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this,
                            () => PopupClick(item)
                        ));
                        __builder.OpenElement(25, "img");
                        // The logo path comes from ImageUrl and the alt text from the platform's
                        // Name, e.g. "POBOL".
                        __builder.AddAttribute(26, "src", item.ImageUrl);
                        __builder.AddAttribute(27, "alt", item.Name);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(28, "\r\n\r\n");
            // The popup can be dragged but not resized, and a click outside it does not close it.
            __builder.OpenComponent<Client.Components.General.Popup>(29);
            __builder.AddComponentParameter(30, "AllowDrag", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.AddComponentParameter(31, "AllowResize", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder.AddComponentParameter(32, "CloseOnOutsideClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
            __builder.AddComponentParameter(33, "MinWidth", (object)"300");
            __builder.AddComponentParameter(34, "Height", (object)"90%");
            __builder.AddComponentParameter(35, "Width", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("calc(100vh - 3.5rem)"));
            __builder.AddComponentParameter(36, "HeaderText", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["entegrasyonayarlari"]));
            __builder.AddComponentParameter(37, "ShowFooter", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            // Visible follows CategoryGoruntulePopup, which PopupClick sets to true; when the
            // popup reports a visibility change, the VisibleChanged callback writes the new value
            // back, so closing it resets the flag to false and the next card click can open it
            // again.
            __builder.AddComponentParameter(38, "Visible", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(CategoryGoruntulePopup));
            __builder.AddComponentParameter(39, "VisibleChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool>((object)this, __value => CategoryGoruntulePopup = __value, CategoryGoruntulePopup))));
            // The body renders ETicaretAyar with pazarAdi set to the clicked platform's Name;
            // clicking an IDEASOFT card, for example, passes "IDEASOFT".
            __builder.AddAttribute(40, "Body", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IPopupElementInfo>)((context) => (__builder2) => {
                __builder2.OpenComponent<Client.Pages.ETicaret.ETicaretAyar>(41);
                __builder2.AddComponentParameter(42, "pazarAdi", (object)pazarAdi);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(43, "\r\n\r\n\r\n");
            // Styles for the card grid: four equal columns with 20px gaps, each logo scaled to fit
            // a 110px-high box, and a shadow and light background on hover.
            __builder.AddMarkupContent(44, "<style>\r\n    .e-ticaret.card-container {\r\n        display: grid;\r\n        grid-template-columns: repeat(4, 1fr);\r\n        gap: 20px;\r\n    }\r\n\r\n    .e-ticaret.card {\r\n        text-align: center;\r\n        border: 1px solid #ddd;\r\n        padding: 15px;\r\n        border-radius: 8px;\r\n        transition: box-shadow 0.3s, background-color 0.3s;\r\n    }\r\n\r\n        .e-ticaret.card img {\r\n            width: 100%;\r\n            height: 110px;\r\n            object-fit: contain;\r\n            border-radius: 5px;\r\n        }\r\n\r\n        .e-ticaret.card:hover {\r\n            box-shadow: 0 4px 8px rgba(0, 0, 0, 0.2);\r\n            background-color: #f0f0f0;\r\n        }\r\n</style>");
        }
    }
}

namespace Client.Pages.ETicaret
{
    public partial class ETicaretGenel : ComponentBase, ITabLayoutPage, IDisposable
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

		/// <summary>
		/// Default only; OnInitialized replaces it with the localized value under key
		/// "eticaretayarlari".
		/// </summary>
		public string Title { get; set; } = "E-Ticaret Ayarları";
		public string Id { get; set; } = "eticaretgenelayar";
		/// <summary>
		/// No initializer, so it holds the enum's default value unless set from outside.
		/// </summary>
		public TabPageFooterType FooterType { get; set; }

		public ITabLayoutPage Parent { get; set; }
		public Guid GUID { get; set; }
		public bool SinglePage => true;

		public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
		public Dictionary<string, object> PageParameters { get; set; }
		public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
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

		public void Dispose()
		{

		}

		#endregion

		protected override void OnInitialized()
		{
			Title = Localizer["eticaretayarlari"];

			// Starts with the Tumu entries, six of the twelve in Platforms, one per distinct Name.
			FilteredItems = Platforms.Where(p => p.Category == CATEGORY.Tumu.ToString()).ToList();

		}

		/// <summary>
		/// Category holds an enum name as text, compared against CATEGORY.ToString() rather than
		/// the enum itself.
		/// </summary>
		private class Platform
		{
			public string Name { get; set; }
			public string ImageUrl { get; set; }
			public string Category { get; set; }
		}

		/// <summary>
		/// Each platform appears twice: once under Tumu and once under a narrower category. So Tumu
		/// lists six cards, Eticaret one (TCMX) and EticaretUygulamalari five. Cards are found by
		/// string match on Category, so a new entry must use the CATEGORY member's ToString() to
		/// show up under that button.
		/// </summary>
		private List<Platform> Platforms = new List<Platform>
{
	new Platform { Name = "TCMX", ImageUrl = "/assets/images/eticaret/ticimax_logo.png", Category = CATEGORY.Tumu.ToString() },
	new Platform { Name = "TCMX", ImageUrl = "/assets/images/eticaret/ticimax_logo.png", Category = CATEGORY.Eticaret.ToString() },
	new Platform { Name = "JTSTK", ImageUrl = "/assets/images/eticaret/quavinex_pazaryeri_logo.png", Category = CATEGORY.Tumu.ToString() },
	new Platform { Name = "JTSTK", ImageUrl = "/assets/images/eticaret/quavinex_pazaryeri_logo.png", Category = CATEGORY.EticaretUygulamalari.ToString() },
	new Platform { Name = "TRNDMRKT", ImageUrl = "/assets/images/eticaret/trendyol_hizli_market_logo.png", Category = CATEGORY.Tumu.ToString() },
	new Platform { Name = "TRNDMRKT", ImageUrl = "/assets/images/eticaret/trendyol_hizli_market_logo.png", Category = CATEGORY.EticaretUygulamalari.ToString() },
	new Platform { Name = "POBOL", ImageUrl = "/assets/images/eticaret/pobol_logo.jpg", Category = CATEGORY.Tumu.ToString() },
	new Platform { Name = "POBOL", ImageUrl = "/assets/images/eticaret/pobol_logo.jpg", Category = CATEGORY.EticaretUygulamalari.ToString() },
	new Platform { Name = "TURPAK", ImageUrl = "/assets/images/eticaret/sarj_net_logo.jpg", Category = CATEGORY.Tumu.ToString() },
	new Platform { Name = "TURPAK", ImageUrl = "/assets/images/eticaret/sarj_net_logo.jpg", Category = CATEGORY.EticaretUygulamalari.ToString() },
	new Platform { Name = "IDEASOFT", ImageUrl = "/assets/images/eticaret/ideasoft_logo.png", Category = CATEGORY.Tumu.ToString() },
	new Platform { Name = "IDEASOFT", ImageUrl = "/assets/images/eticaret/ideasoft_logo.png", Category = CATEGORY.EticaretUygulamalari.ToString() },
	
};

		/// <summary>
		/// Pazaryeri has no entries in Platforms and no button in the markup, so
		/// FilterCategory(Pazaryeri) would yield an empty list and an empty grid.
		/// </summary>
		public enum CATEGORY
		{
			Tumu,
			Pazaryeri,
			Eticaret,
			EticaretUygulamalari
		}

		/// <summary>
		/// The cards currently shown; replaced with a new list on each filter, never modified in
		/// place.
		/// </summary>
		private List<Platform> FilteredItems;
		/// <summary>
		/// Only drives button highlighting; it starts at Tumu and is updated after each filter.
		/// </summary>
		private CATEGORY activeCategory;

		/// <summary>
		/// Name of the last clicked platform, passed to ETicaretAyar as its pazarAdi parameter;
		/// null until the first card click.
		/// </summary>
		private string pazarAdi { get; set; }
		private bool CategoryGoruntulePopup { get; set; }

		/// <summary>
		/// Builds a fresh list of entries whose Category text equals category.ToString(); for
		/// EticaretUygulamalari that is JTSTK, TRNDMRKT, POBOL, TURPAK and IDEASOFT in list order.
		/// Recording activeCategory afterwards makes that button render as Primary.
		/// </summary>
		private void FilterCategory(CATEGORY category)
		{
			FilteredItems = Platforms.Where(p => p.Category == category.ToString()).ToList();
			activeCategory = category;
		}

		/// <summary>
		/// Both fields are set in the same handler, so the re-render after the click shows the
		/// popup already bound to the new platform name.
		/// </summary>
		private void PopupClick(Platform item)
		{
			pazarAdi = item.Name;
			CategoryGoruntulePopup = true;
		}




	}
}
