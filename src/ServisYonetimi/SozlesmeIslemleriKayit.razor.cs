/*
 * Builds a contract entry page that is hosted inside a tab layout. The page is a card with two
 * customer select boxes and a row of contact and tax inputs. Below them are two Bootstrap tabs:
 * the first holds contract detail inputs, and the second holds a grid over
 * SozlesmeDokumanDataSource. Each input writes its value straight back into a private field
 * through a change callback. FooterFragment stays null until OnInitializedAsync builds the save,
 * delete and close buttons into it. After each later render, OnAfterRenderAsync renames the tab
 * from the first grid row and asks the tab layout to refresh the page.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using Client.Components.InputGroups;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Utilities;
using DevExpress.Blazor;
using QUAVINEXModels.Models.Api;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using Client.Services;
using Client.Components.General;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.DataProtection.KeyManagement;

namespace Client.Pages.ServisYonetimi
{
	/// <summary>
	/// Implementing ITabLayoutPage is what lets the layout from TabPageManager host this page,
	/// refresh it and close it.
	/// </summary>
	public class SozlesmeIslemleriKayit : ComponentBase, ITabLayoutPage, IDisposable
	{
		/// <summary>
		/// Blazor fills the [Inject] properties only after the component has been constructed, so
		/// nothing in this constructor could use Localizer, TabPageManager or any other injected
		/// service.
		/// </summary>
		public SozlesmeIslemleriKayit()
		{
		}

		[Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
		[Inject] private PermissionManager permissionManager { get; set; }
		[Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
		[Inject] private MessageBoxManager messageBoxManager { get; set; }
		[Inject] private AuthenticationStateProvider authProvider { get; set; }
		[Inject] private HttpClient HttpClient { get; set; }
		/// <summary>
		/// The layout is looked up from here each time it is needed, both when the tab is renamed
		/// and when the close button is clicked, and never stored in a field.
		/// </summary>
		[Inject] private TabLayoutManager TabPageManager { get; set; }
		[Inject] private EnumService EnumService { get; set; }
		[Inject] private DateTimeService DateTimeService { get; set; }
		[Inject] private IJSRuntime JsRuntime { get; set; }
		[Inject] private AuthStateMonitorService AuthMonitor { get; set; }
		[Inject] private ParametreService parametreler { get; set; }
		[Inject] private NavigationManager Navigation { get; set; }
		[Inject] private ShortcutManager ShortcutManager { get; set; }
		[Inject] private ApiService Api { get; set; }
		[Inject] private Client.Services.LoadingManager LoadingManager { get; set; }
		[Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

		/// <summary>
		/// This is only the starting title. OnAfterRenderAsync overwrites it once the grid list has
		/// at least one row, so any code that reads Title may see either form.
		/// </summary>
		public string Title { get; set; } = "Sözleşme İşlemleri Kayıt";
		public string Id { get; set; } = "servisyonetimi_sozlesmeislemleripage";
		public TabPageFooterType FooterType { get; set; } = TabPageFooterType.Float;
		/// <summary>
		/// This is filled by the reference capture in BuildRenderTree after the grid has rendered.
		/// It is null during OnInitializedAsync and until that first render is done.
		/// </summary>
		protected GridView SozlesmeDokumanGrid;

		/// <summary>
		/// The grid receives this same list instance as its Data. It starts empty, which keeps the
		/// title branch in OnAfterRenderAsync from running until rows are added.
		/// </summary>
		protected List<ReceteDetModel> SozlesmeDokumanDataSource = new List<ReceteDetModel>();
		/// <summary>
		/// Backing store for FooterFragment. The public setter writes here too, so a host that sets
		/// FooterFragment after initialization replaces the buttons built in OnInitializedAsync.
		/// </summary>
		private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;

		/// <summary>
		/// Each input binds a field of its own. The three dates start at local time when the page is
		/// created, so each date input shows that moment until the user picks a date.
		/// </summary>
		string Adres = "", Fax = "", VergiDairesi = "", SozlesmeNumarasi = "", FirmaYetkilisi = "", IlgiliPersonel = "", SozlesmeTutari = "", SozlesmeTipi = "", SozlesmeDurumu = "", Telefon = "", VergiNumarasi = "";
		/// <summary>
		/// Each field reads the clock on its own and keeps the full time of day as well as the
		/// date.
		/// </summary>
		DateTime BaslangicTarihi = DateTime.Now, BitisTarihi = DateTime.Now, SozlesmeTarihi = DateTime.Now;
		/// <summary>
		/// Writes the page's markup into the render tree. Every call site has its own fixed
		/// sequence number, which Blazor uses to match old and new output when it diffs, so a
		/// number must not be reused or reordered within this method. Which tab is showing is left
		/// entirely to Bootstrap in the browser; no field here tracks it.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "div");
			__builder.AddAttribute(1, "class", "card mb-2");
			// Each href must equal the id of a tab pane set further down; otherwise clicking the
			// link switches to nothing. The first link carries "active" to match the first pane,
			// which is opened with "show active".
			__builder.AddMarkupContent(2, "<div class=\"mb-0\"><ul class=\"nav nav-tabs flex-nowrap text-nowrap border-bottom-0\"><li class=\"nav-item\"><a class=\"nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0 active\" data-bs-toggle=\"tab\" href=\"#servissozlesmeislemleri_sozlesmebilgileri_tab_panel\">Sözleşme Bilgileri</a></li>\r\n\t\t\t<li class=\"nav-item\"><a class=\"nav-link btn btn-active-light btn-color-gray-600 btn-active-color-primary rounded-bottom-0\" data-bs-toggle=\"tab\" href=\"#servissozlesmeislemleri_sozlesmedokumanlari_tab_panel\">Sözleşme Dökümanları</a></li></ul></div>\r\n\r\n\t");
			__builder.OpenElement(3, "div");
			__builder.AddAttribute(4, "class", "row mt-4 mx-2");
			// Only a tooltip and a label are passed to this select box, with the tooltip text
			// looked up from Localizer by key on every render.
			__builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<QUAVINEXModels.Models.Api.StokMamulResultModel>>(5);
			__builder.AddComponentParameter(6, "InfoTooltip", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_musterikodu"]));
			__builder.AddComponentParameter(7, "Label", (object)"Müşteri Kodu");
			__builder.CloseComponent();
			__builder.AddMarkupContent(8, "\r\n\t\t");
			__builder.OpenComponent<Client.Components.InputGroups.QUAVINEXSelectBoxInput<QUAVINEXModels.Models.Api.StokMamulResultModel>>(9);
			__builder.AddComponentParameter(10, "InfoTooltip", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_musteriadi"]));
			__builder.AddComponentParameter(11, "Label", (object)"Müşteri Adı");
			__builder.CloseComponent();
			__builder.AddMarkupContent(12, "\r\n\t\t");
			// The generic argument must match the type of the bound field. Changing Adres's type
			// means changing <string> here.
			__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_0<string>(__builder, 13, 14, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_adres"], 15, (Client.Components.Models.InputGroupType)13, 16, new System.Nullable<int>(50), 17, "Adres", 18, Adres, 19, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
// Writing the field is enough to update the input. The callback is created with this page as its
// receiver, so after the handler runs the page re-renders and passes Adres back to the input.
Adres = __value;
return;
} ), Adres)), 20, (System.Linq.Expressions.Expression<System.Func<string>>)(() => Adres));
			__builder.AddMarkupContent(21, "\r\n\t\t");
			// Bound as text, so a phone number keeps its leading zero and all its digits.
			__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_1<string>(__builder, 22, 23, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_telefon"], 24, (Client.Components.Models.InputGroupType)17, 25, new System.Nullable<int>(11), 26, "Telefon", 27, Telefon, 28, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
Telefon = __value;
return;
} ), Telefon)), 29, (System.Linq.Expressions.Expression<System.Func<string>>)(() => Telefon));
			__builder.AddMarkupContent(30, "\r\n\t\t");
			// Same value, callback and expression pattern as the other text inputs, tied to Fax.
			__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_2<string>(__builder, 31, 32, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_fax"], 33, (Client.Components.Models.InputGroupType)13, 34, new System.Nullable<int>(30), 35, "Fax", 36, Fax, 37, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
Fax = __value;
return;
} ), Fax)), 38, (System.Linq.Expressions.Expression<System.Func<string>>)(() => Fax));
			__builder.AddMarkupContent(39, "\r\n\t\t");
			__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_3<string>(__builder, 40, 41, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_vergidairesi"], 42, (Client.Components.Models.InputGroupType)13, 43, new System.Nullable<int>(30), 44, "Vergi Dairesi", 45, VergiDairesi, 46, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
VergiDairesi = __value;
return;
} ), VergiDairesi)), 47, (System.Linq.Expressions.Expression<System.Func<string>>)(() => VergiDairesi));
			__builder.AddMarkupContent(48, "\r\n\t\t");
			// Unlike its neighbours, this call passes no nullable int argument. It follows the
			// same value, callback and expression pattern, bound to VergiNumarasi.
			__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_4<string>(__builder, 49, 50, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_verginumarasi"], 51, (Client.Components.Models.InputGroupType)14, 52, "Vergi Numarası", 53, VergiNumarasi, 54, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
VergiNumarasi = __value;
return;
} ), VergiNumarasi)), 55, (System.Linq.Expressions.Expression<System.Func<string>>)(() => VergiNumarasi));
			// Closes the row that holds the customer and contact inputs. That row ends before the
			// tab-content div opens, so these inputs stay visible whichever tab is selected.
			__builder.CloseElement();
			__builder.AddMarkupContent(56, "\r\n\r\n\t<hr>\r\n\r\n\t");
			// This tab-content div wraps both tab panes and stays open until near the end of the
			// method.
			__builder.OpenElement(57, "div");
			__builder.AddAttribute(58, "class", "tab-content");
			__builder.AddAttribute(59, "id", "myTabContent");
			__builder.OpenElement(60, "div");
			// "show active" makes this pane visible on first load.
			__builder.AddAttribute(61, "class", "tab-pane fade show active");
			__builder.AddAttribute(62, "id", "servissozlesmeislemleri_sozlesmebilgileri_tab_panel");
			__builder.AddAttribute(63, "role", "tabpanel");
			__builder.OpenElement(64, "div");
			__builder.AddAttribute(65, "class", "border-light flex-row h-100 mx-0 p-3");
			__builder.AddAttribute(66, "style", "border-start-start-radius: 0px;");
			__builder.OpenElement(67, "div");
			__builder.AddAttribute(68, "class", "w-100 overflow-hidden");
			__builder.OpenElement(69, "div");
			__builder.AddAttribute(70, "class", "row mx-0");
			__builder.OpenElement(71, "div");
			__builder.AddAttribute(72, "class", "row mt-4 mx-2");
			__builder.OpenElement(73, "div");
			__builder.AddAttribute(74, "class", "col-12");
			// The contract detail inputs are placed inside this container as its ChildContent
			// rather than written directly into the card.
			__builder.OpenComponent<Client.Components.General.QuavinexTreeContent>(75);
			__builder.AddComponentParameter(76, "Title", (object)"Sözleşme Bilgileri");
			__builder.AddComponentParameter(77, "TreeViewOpened", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(78, "AccordionContainerCssClass", (object)"d-flex flex-row flex-wrap fs-7 mt-4");
			// The child component calls this fragment whenever it renders, so each input reads the
			// page's field at that moment rather than when BuildRenderTree ran. The nested builder
			// continues the sequence numbers of the outer method.
			__builder.AddAttribute(79, "ChildContent", (MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
				// The column class string passed here gives each contract input the same "col-4"
				// width, so the fields wrap three to a row inside the flex-wrap container.
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_5<string>(__builder2, 80, 81, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmenumarasi"], 82, (Client.Components.Models.InputGroupType)13, 83, new System.Nullable<int>(30), 84, "Sözleşme Numarası", 85, "align-items-center col-4 d-flex p-2", 86, SozlesmeNumarasi, 87, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
SozlesmeNumarasi = __value;
return;
} ), SozlesmeNumarasi)), 88, (System.Linq.Expressions.Expression<System.Func<string>>)(() => SozlesmeNumarasi));
				__builder2.AddMarkupContent(89, "\r\n\t\t\t\t\t\t\t\t\t");
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_6<string>(__builder2, 90, 91, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_firmayetkilisi"], 92, (Client.Components.Models.InputGroupType)13, 93, new System.Nullable<int>(30), 94, "Firma Yetkilisi", 95, "align-items-center col-4 d-flex p-2", 96, FirmaYetkilisi, 97, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
FirmaYetkilisi = __value;
return;
} ), FirmaYetkilisi)), 98, (System.Linq.Expressions.Expression<System.Func<string>>)(() => FirmaYetkilisi));
				__builder2.AddMarkupContent(99, "\r\n\t\t\t\t\t\t\t\t\t");
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_7<string>(__builder2, 100, 101, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_ilgilipersonel"], 102, (Client.Components.Models.InputGroupType)13, 103, new System.Nullable<int>(30), 104, "İlgili Personel", 105, "align-items-center col-4 d-flex p-2", 106, IlgiliPersonel, 107, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
IlgiliPersonel = __value;
return;
} ), IlgiliPersonel)), 108, (System.Linq.Expressions.Expression<System.Func<string>>)(() => IlgiliPersonel));
				__builder2.AddMarkupContent(109, "\r\n\t\t\t\t\t\t\t\t\t");
				// Start, end and contract date each bind their own field, so setting one date leaves
				// the other two as they were.
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_8<System.DateTime>(__builder2, 110, 111, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmebaslangictarihi"], 112, (Client.Components.Models.InputGroupType)6, 113, "Sözleşme Başlangıç Tarihi", 114, "align-items-center col-4 d-flex p-2", 115, BaslangicTarihi, 116, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.DateTime>((object)this, new System.Action<System.DateTime>((System.DateTime __value) => {
// The new DateTime from the input replaces the whole value, time of day included.
BaslangicTarihi = __value;
return;
} ), BaslangicTarihi)), 117, (System.Linq.Expressions.Expression<System.Func<System.DateTime>>)(() => BaslangicTarihi));
				__builder2.AddMarkupContent(118, "\r\n\t\t\t\t\t\t\t\t\t");
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_9<System.DateTime>(__builder2, 119, 120, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmebitistarihi"], 121, (Client.Components.Models.InputGroupType)6, 122, "Sözleşme Bitiş Tarihi", 123, "align-items-center col-4 d-flex p-2", 124, BitisTarihi, 125, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.DateTime>((object)this, new System.Action<System.DateTime>((System.DateTime __value) => {
BitisTarihi = __value;
return;
} ), BitisTarihi)), 126, (System.Linq.Expressions.Expression<System.Func<System.DateTime>>)(() => BitisTarihi));
				__builder2.AddMarkupContent(127, "\r\n\t\t\t\t\t\t\t\t\t");
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_10<System.DateTime>(__builder2, 128, 129, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmetarihi"], 130, (Client.Components.Models.InputGroupType)6, 131, "Sözleşme Tarihi", 132, "align-items-center col-4 d-flex p-2", 133, SozlesmeTarihi, 134, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.DateTime>((object)this, new System.Action<System.DateTime>((System.DateTime __value) => {
SozlesmeTarihi = __value;
return;
} ), SozlesmeTarihi)), 135, (System.Linq.Expressions.Expression<System.Func<System.DateTime>>)(() => SozlesmeTarihi));
				__builder2.AddMarkupContent(136, "\r\n\t\t\t\t\t\t\t\t\t");
				// The amount is kept as a string, so no number parsing or culture formatting
				// happens on this page.
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_11<string>(__builder2, 137, 138, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmetutari"], 139, (Client.Components.Models.InputGroupType)13, 140, new System.Nullable<int>(30), 141, "Sözleşme Tutarı", 142, "align-items-center col-4 d-flex p-2", 143, SozlesmeTutari, 144, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
SozlesmeTutari = __value;
return;
} ), SozlesmeTutari)), 145, (System.Linq.Expressions.Expression<System.Func<string>>)(() => SozlesmeTutari));
				__builder2.AddMarkupContent(146, "\r\n\t\t\t\t\t\t\t\t\t");
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_12<string>(__builder2, 147, 148, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmetipi"], 149, (Client.Components.Models.InputGroupType)13, 150, new System.Nullable<int>(30), 151, "Sözleşme Tipi", 152, "align-items-center col-4 d-flex p-2", 153, SozlesmeTipi, 154, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
SozlesmeTipi = __value;
return;
} ), SozlesmeTipi)), 155, (System.Linq.Expressions.Expression<System.Func<string>>)(() => SozlesmeTipi));
				__builder2.AddMarkupContent(156, "\r\n\t\t\t\t\t\t\t\t\t");
				// Last input inside the tree content; after it the fragment ends and the outer
				// builder takes over again.
				__Blazor.Client.Pages.ServisYonetimi.SozlesmeIslemleriKayit.TypeInference.CreateQUAVINEXInput_13<string>(__builder2, 157, 158, (string)((Microsoft.Extensions.Localization.IStringLocalizer)Localizer)["tooltip_servisyonetimi_servisislemlerikayit_sozlesmedurumu"], 159, (Client.Components.Models.InputGroupType)13, 160, new System.Nullable<int>(30), 161, "Sözleşme Durumu", 162, "align-items-center col-4 d-flex p-2", 163, SozlesmeDurumu, 164, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, new System.Action<string>((string __value) => {
SozlesmeDurumu = __value;
return;
} ), SozlesmeDurumu)), 165, (System.Linq.Expressions.Expression<System.Func<string>>)(() => SozlesmeDurumu));
			} ));
			// Closes the tree content component that was opened for the contract detail inputs.
			__builder.CloseComponent();
			// These six closes end the col-12, the two row divs, the w-100 div, the bordered div
			// and the first tab pane, in that order. The tab-content div is deliberately left open
			// so the second pane lands inside it.
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.AddMarkupContent(166, "\r\n\t\t");
			__builder.OpenElement(167, "div");
			// Without "show active" this pane is hidden until its tab link is clicked.
			__builder.AddAttribute(168, "class", "tab-pane fade");
			__builder.AddAttribute(169, "id", "servissozlesmeislemleri_sozlesmedokumanlari_tab_panel");
			__builder.AddAttribute(170, "role", "tabpanel");
			__builder.OpenElement(171, "div");
			__builder.AddAttribute(172, "class", "border-light flex-row h-100 mx-0 p-3");
			__builder.AddAttribute(173, "style", "border-start-start-radius: 0px;");
			__builder.OpenElement(174, "div");
			__builder.AddAttribute(175, "class", "w-100 overflow-hidden");
			__builder.OpenElement(176, "div");
			__builder.AddAttribute(177, "class", "row mx-0");
			__builder.OpenElement(178, "div");
			__builder.AddAttribute(179, "class", "row mt-4 mx-2");
			__builder.OpenElement(180, "div");
			__builder.AddAttribute(181, "class", "col-12");
			// The grid lives inside the hidden second pane, so it is rendered from the start even
			// while the first tab is showing.
			__builder.OpenComponent<Client.Components.General.GridView>(182);
			// The list is passed as object, so the grid receives whatever
			// SozlesmeDokumanDataSource refers to when this render runs.
			__builder.AddComponentParameter(183, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((object)SozlesmeDokumanDataSource));
			__builder.AddComponentParameter(184, "style", (object)"height: 70vh;");
			__builder.AddComponentParameter(185, "AllowSelectRowByClick", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(186, "FocusedRowEnabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(187, "ShowFilterRow", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(188, "ShowRowContextMenu", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
			__builder.AddComponentParameter(189, "TextWrapEnabled", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
			__builder.AddComponentParameter(190, "Pager", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
			// The context argument is not read, so every row gets the same two menu items.
			__builder.AddAttribute(191, "RowContextMenuItemTemplate", (MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment<Client.Components.Models.RowContextMenuItemTemplateContext>((Client.Components.Models.RowContextMenuItemTemplateContext context) => {
				return new Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
					__builder2.OpenComponent<Client.Components.General.QuavinexRowContextMenuItem>(192);
					__builder2.AddComponentParameter(193, "Text", (object)"Yenile");
					// The menu item's click arguments are dropped; LoadGridData is awaited as a
					// plain Task, and the page re-renders once it completes because this page is
					// the callback's receiver.
					__builder2.AddComponentParameter(194, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<DevExpress.Blazor.ContextMenuItemClickEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DevExpress.Blazor.ContextMenuItemClickEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(LoadGridData))));
					__builder2.CloseComponent();
					__builder2.AddMarkupContent(195, "\r\n\t\t\t\t\t\t\t\t\t\t");
					__builder2.OpenComponent<Client.Components.General.QuavinexRowContextMenuItem>(196);
					__builder2.AddComponentParameter(197, "Text", (object)"Sil");
					__builder2.CloseComponent();
				} );
			} ));
			// Columns find their values by the property name string given in FieldName, so
			// renaming a ReceteDetModel property is not caught at compile time.
			__builder.AddAttribute(198, "Columns", (MulticastDelegate)new Microsoft.AspNetCore.Components.RenderFragment((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2) => {
				__builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(199);
				__builder2.AddComponentParameter(200, "Caption", (object)"Sözleşme No");
				__builder2.AddComponentParameter(201, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("kod"));
				__builder2.AddComponentParameter(202, "Width", (object)"auto");
				__builder2.AddComponentParameter(203, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(204, "\r\n\t\t\t\t\t\t\t\t\t\t");
				__builder2.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(205);
				__builder2.AddComponentParameter(206, "Caption", (object)"Sözleşme Türü");
				__builder2.AddComponentParameter(207, "FieldName", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("kod"));
				__builder2.AddComponentParameter(208, "Width", (object)"auto");
				__builder2.AddComponentParameter(209, "MinWidth", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(90));
				__builder2.CloseComponent();
			} ));
			// The framework assigns the grid instance here after it renders, and again whenever a
			// new instance replaces it.
			__builder.AddComponentReferenceCapture(210, new System.Action<object>((object __value) => {
SozlesmeDokumanGrid = (Client.Components.General.GridView)__value;
return;
} ));
			// Closes the grid component that was opened for the documents list.
			__builder.CloseComponent();
			// These eight closes end the col-12, both row divs, the w-100 div, the bordered div,
			// the second tab pane, the tab-content div and finally the outer card div.
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
			__builder.CloseElement();
		}

		public ITabLayoutPage Parent { get; set; }
		public Guid GUID { get; set; }
		/// <summary>
		/// Fixed to true for every instance; no setter can change it.
		/// </summary>
		public bool SinglePage => true;
		/// <summary>
		/// Holds the enum's default value until the host sets it.
		/// </summary>
		public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
		/// <summary>
		/// Starts null, and nothing in this class fills it, so any reader has to handle a missing
		/// dictionary.
		/// </summary>
		public Dictionary<string, object> PageParameters { get; set; }
		public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
		{
			get => _footerFragment;
			set => _footerFragment = value;
		}
		/// <summary>
		/// Defaults to false; only the host sets it.
		/// </summary>
		public bool FromPopup { get; set; }

		/// <summary>
		/// The framework calls this when the component leaves the render tree because the class
		/// implements IDisposable; the body does nothing.
		/// </summary>
		public void Dispose()
		{

		}

		/// <summary>
		/// Runs once before the first render. It only assigns the footer fragment and awaits
		/// nothing, so it completes before rendering starts.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			// Takes a context and returns a fragment, but the context is never read, so every
			// caller gets the same three buttons.
			_footerFragment = (TabPageLayoutFooterCreatingContext context) => builder =>
			{
				// These sequence numbers need only be unique within this fragment; they carry on
				// from BuildRenderTree's numbering but do not share its tree.
				builder.OpenElement(211, "div");
				builder.AddAttribute(212, "class", "d-flex align-items-center mt-2 py-2 mb-6");
				{
					builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(213);
					builder.AddComponentParameter(214, "TooltipText", (object)"Kaydet");
					builder.AddComponentParameter(215, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
					builder.AddComponentParameter(216, "IconCssClass", (object)"fas fa-save fs-4");
					// The save button runs ClickedSaveButton, and the page re-renders after that
					// task finishes.
					builder.AddComponentParameter(217, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(ClickedSaveButton))));
					builder.CloseComponent();
				}
				builder.AddMarkupContent(218, "\r\n\t\t\t\t");
				{
					builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(219);
					builder.AddComponentParameter(220, "TooltipText", (object)"Sil");
					builder.AddComponentParameter(221, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
					builder.AddComponentParameter(222, "IconCssClass", (object)"fas fa-trash-alt fs-4");
					builder.CloseComponent();
				}
				builder.AddMarkupContent(223, "\r\n\t\t\t\t");
				{
					builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(224);
					builder.AddComponentParameter(225, "TooltipText", (object)"Kapat");
					builder.AddComponentParameter(226, "CssClass", (object)"w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
					builder.AddComponentParameter(227, "IconCssClass", (object)"fas fa-times fs-4");
					builder.AddComponentParameter(228, "Click", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(async () => {
						// The layout is fetched at click time rather than when the footer is
						// built. When no layout exists, the click does nothing instead of
						// throwing.
						TabPageLayout tabLayout = TabPageManager.GetTabLayout();
						if (tabLayout != null)
						await tabLayout.ClosePage((ITabLayoutPage)this, true);
					} ))));
					builder.CloseComponent();
				}
				builder.CloseElement();
			};
		}

		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			// The first render is skipped. On later renders the title is derived only when the
			// list has at least one row, so an empty list leaves the title unchanged.
			if (!firstRender && SozlesmeDokumanDataSource.Count > 0)
			{
				// If the first row's stok_kod is "A12", the title becomes "Sözlesme Islem [ A12
				// ]". A null stok_kod concatenates as an empty string, giving "Sözlesme Islem [
				// ]".
				var pagetitle = "Sözlesme Islem [ " + SozlesmeDokumanDataSource[0].stok_kod + " ]";
				// RefreshPage is reached only when the title actually changes, so repeated renders
				// with the same first row cause no further refresh calls.
				if (Title != pagetitle)
				{
					Title = pagetitle;
					TabPageLayout tabLayout = TabPageManager.GetTabLayout();
					if (tabLayout != null)
						await tabLayout.RefreshPage(this);
				}
			}

			// The base call comes after the title update, so the base handling runs with the new
			// title already in place.
			await base.OnAfterRenderAsync(firstRender);
		}

		/// <summary>
		/// Reached from the grid's "Yenile" menu item. Because it is virtual, an override is what
		/// that menu item ends up running.
		/// </summary>
		protected virtual async Task LoadGridData()
		{
		}

		/// <summary>
		/// Reached from the footer's save button, which awaits the returned task; an override
		/// replaces what saving does.
		/// </summary>
		protected virtual async Task ClickedSaveButton()
		{
			await Task.Delay(0);
		}
	}
}
