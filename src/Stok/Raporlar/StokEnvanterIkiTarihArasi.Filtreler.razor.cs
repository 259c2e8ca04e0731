/*
 * Backs a stock inventory report page that runs inside a tab layout, holding its injected
 * services, the report request object, the filter option maps and the lists those filters draw
 * from. OnInitializedAsync replaces the title with localized text, fills four option maps from the
 * localizer, and builds the footer fragment. The footer has three buttons: print
 * (ClickedPrintButton), Excel column settings (HeaderColumnSettingPopup.Show) and close (asks the
 * tab layout to close this page). For popup selection, callbacks are registered in
 * PageSelectBox_PopupSelectFunctions, and OnPopupItemSelected awaits each one with the picked item
 * and then empties the list, so each registration fires once.
 */
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using System.Collections.Frozen;

namespace Client.Pages.Stok.Raporlar
{
    public partial class StokEnvanterIkiTarihArasi : ComponentBase, ITabLayoutPage, IDisposable
    {
        /// <summary>
        /// The [Inject] properties are set by the Blazor service container after construction. They
        /// are null in field initializers and usable from OnInitializedAsync onward.
        /// </summary>
        [Inject] IStringLocalizer<Resource> Localizer { set; get; }
        [Inject] PermissionManager permissionManager { set; get; }
        [Inject] ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { set; get; }
        [Inject] MessageBoxManager messageBoxManager { set; get; }
        [Inject] AuthenticationStateProvider authProvider { set; get; }
        [Inject] HttpClient HttpClient { set; get; }
        [Inject] TabLayoutManager TabPageManager { set; get; }
        [Inject] EnumService EnumService { set; get; }
        [Inject] DateTimeService DateTimeService { set; get; }
        [Inject] IJSRuntime JsRuntime { set; get; }
        [Inject] AuthStateMonitorService AuthMonitor { set; get; }
        [Inject] ParametreService parametreler { set; get; }
        [Inject] NavigationManager Navigation { set; get; }
        [Inject] ShortcutManager ShortcutManager { set; get; }
        [Inject] ApiService Api { set; get; }
        [Inject] LoadingManager LoadingManager { set; get; }
        [Inject] IKTTheme KTTheme { set; get; }
        /// <summary>
        /// The request object is created with the component, so code that reads it never sees null,
        /// even before initialization.
        /// </summary>
        QUAVINEXModels.Models.Rapor.StokEnvanterIkiTarihArasiRequest model { set; get; } = new();
        /// <summary>
        /// These four maps start empty and are replaced with localized entries in
        /// OnInitializedAsync. Until then, anything listing their entries finds no options. A
        /// Dictionary rejects a null key, so only non-null int keys can be stored despite the
        /// nullable key type.
        /// </summary>
        Dictionary<int?, string> Filtre_EnvanterFiyatSecimi { set; get; } = new();
        Dictionary<int?, string> Filtre_StokTipiList { set; get; } = new();
        Dictionary<int?, string> Filtre_StokTuruList { set; get; } = new();
        Dictionary<int?, string> Filtre_AktifPasif { set; get; } = new();

        /// <summary>
        /// Holds 21 column_name/display_name pairs. Unlike the option maps, the display names are
        /// fixed strings and are not passed through Localizer. The list is a mutable field, so any
        /// change made to it lasts as long as the component.
        /// </summary>
        List<ExcelHeaderColumns> ExcelHeaderColumns = new() {
            new ExcelHeaderColumns{column_name = "stok_kodu",display_name = "Stok Kodu"},
            new ExcelHeaderColumns{column_name = "stok_adi",display_name = "Stok Adı"},
            new ExcelHeaderColumns{column_name = "stok_alternatif_adi",display_name = "Stok Alternatif Adı"},
            new ExcelHeaderColumns{column_name = "miktar",display_name = "Miktar"},
            new ExcelHeaderColumns{column_name = "barkod",display_name = "Barkod"},
            new ExcelHeaderColumns{column_name = "alis_fiyati",display_name = "Alış Fiyatı"},
            new ExcelHeaderColumns{column_name = "satis_fiyati",display_name = "Satış Fiyatı"},
            new ExcelHeaderColumns{column_name = "alis_kdv_orani",display_name = "Alış KDV Oranı"},
            new ExcelHeaderColumns{column_name = "stok_birim",display_name = "Stok Birimi"},
            new ExcelHeaderColumns{column_name = "stok_grup",display_name = "Stok Grup"},
            new ExcelHeaderColumns{column_name = "stok_grup1",display_name = "Stok Grup 1"},
            new ExcelHeaderColumns{column_name = "stok_grup2",display_name = "Stok Grup 2"},
            new ExcelHeaderColumns{column_name = "stok_grup3",display_name = "Stok Grup 3"},
            new ExcelHeaderColumns{column_name = "stok_grup4",display_name = "Stok Grup 4"},
            new ExcelHeaderColumns{column_name = "stok_grup5",display_name = "Stok Grup 5"},
            new ExcelHeaderColumns{column_name = "tutar",display_name = "Tutar"},
            new ExcelHeaderColumns{column_name = "stok_1_birim",display_name = "1. Birimi"},
            new ExcelHeaderColumns{column_name = "stok_1_birim_carpan",display_name = "1. Birim Çarpanı"},
            new ExcelHeaderColumns{column_name = "stok_2_birim",display_name = "2. Birimi"},
            new ExcelHeaderColumns{column_name = "stok_2_birim_carpan",display_name = "2. Birim Çarpanı"},
            new ExcelHeaderColumns{column_name = "dovizli_alis_fiyati",display_name = "Dövizli Alış Fiyatı"}
        };

        /// <summary>
        /// The six group lists start empty and are typed per level: four different model types,
        /// then two plain string lists.
        /// </summary>
        List<QUAVINEXModels.Models.Api.StokturModel> StokGrup1List = new();
        List<QUAVINEXModels.Models.Api.Stoktur1Model> StokGrup2List = new();
        List<QUAVINEXModels.Models.Api.Stoktur2Model> StokGrup3List = new();
        List<QUAVINEXModels.Models.Api.Stoktur3Model> StokGrup4List = new();
        List<string> StokGrup5List = new();
        List<string> StokGrup6List = new();
        /// <summary>
        /// The branch, depot and twenty OzelKod lists start empty, and OnInitializedAsync does not
        /// fill them.
        /// </summary>
        List<QUAVINEXModels.Models.Api.SubeModel> SubeList { set; get; } = new();
        List<QUAVINEXModels.Models.Api.AmbarModel> DepoList { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod1List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod2List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod3List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod4List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod5List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod6List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod7List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod8List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod9List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod10List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod11List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod12List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod13List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod14List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod15List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod16List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod17List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod18List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod19List { set; get; } = new();
        List<QUAVINEXModels.Models.Api.GruplarModel> OzelKod20List { set; get; } = new();
        /// <summary>
        /// The sort options are fixed and not localized, with keys 1 to 9. Keys 4 to 9 are the six
        /// possible orderings of the three single fields under keys 1 to 3.
        /// </summary>
        Dictionary<int?, string> Filtre_SiralamaList = new Dictionary<int?, string> {
            {1, "Tarih"},
            {2, "Belge No"},
            {3, "Cari Kod"},
            {4, "Tarih + Belge No + Cari Kod"},
            {5, "Tarih + Cari Kod + Belge No"},
            {6, "Belge No + Tarih + Cari Kod"},
            {7, "Belge No + Cari Kod + Tarih"},
            {8, "Cari Kod + Tarih + Belge No"},
            {9, "Cari Kod + Belge No + Tarih"},
        };
        /// <summary>
        /// This initial text shows only until OnInitializedAsync overwrites Title with the
        /// localized "stokenvanterikitariharasi" string.
        /// </summary>
        public string Title { set; get; } = "Stok Envanter İki Tarih Arası";
        public string Id { set; get; } = "rapor_stok_envanter_iki_tarih_arasi";
        public TabPageFooterType FooterType { set; get; } = TabPageFooterType.Default;
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { set; get; }
        /// <summary>
        /// Expression-bodied with no setter, so this page always reports true and callers cannot
        /// change it.
        /// </summary>
        public bool SinglePage => true;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object>? PageParameters { set; get; }

        /// <summary>
        /// Callbacks waiting for the next popup selection. They receive the selected item boxed as
        /// object.
        /// </summary>
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; } = new();
        /// <summary>
        /// Marked async but awaits nothing, so the list is cleared synchronously and an already
        /// completed task is returned.
        /// </summary>
        public async Task ClearPopupSelectedFunctions() => PageSelectBox_PopupSelectFunctions.Clear();
        /// <summary>
        /// Runs the callbacks one after another in registration order, awaiting each before
        /// starting the next. If one throws, the loop stops and the Clear below is never reached,
        /// so the remaining registrations stay in place.
        /// </summary>
        public async Task OnPopupItemSelected<TData>(TData data)
        {
            // The `data!` only silences the nullable warning; a null item is still passed through.
            // A callback that adds to this list during the loop makes the enumerator throw
            // InvalidOperationException.
            foreach (var t in PageSelectBox_PopupSelectFunctions)
                await t.Invoke(data!);

            // Emptying the list after the loop makes every registration one-shot; a later
            // selection needs a new registration.
            PageSelectBox_PopupSelectFunctions.Clear();
        }

        /// <summary>
        /// Wraps the _footerFragment field. A value set before initialization is overwritten by the
        /// fragment built in OnInitializedAsync, and a value set afterwards replaces that fragment.
        /// </summary>
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }
        public int reportId { get; set; } = 21;
        public bool FromPopup { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
            // The localizer indexer returns a LocalizedString, which converts implicitly to string
            // for Title.
            Title = Localizer["stokenvanterikitariharasi"];

            // Price choice keys run from 1 to 14. Keys 3 to 8 reuse one localized label with a
            // numeric suffix; for example, key 5 becomes Localizer["ozelfiyat"] + " 3".
            Filtre_EnvanterFiyatSecimi = new()
            {
                {1, Localizer["alisfiyati"]},
                {2,Localizer["satisfiyati"]},
                {3, Localizer["ozelfiyat"] + " 1"},
                {4, Localizer["ozelfiyat"] + " 2"},
                {5, Localizer["ozelfiyat"] + " 3"},
                {6, Localizer["ozelfiyat"] + " 4"},
                {7, Localizer["ozelfiyat"] + " 5"},
                {8, Localizer["ozelfiyat"] + " 6"},
                {9, Localizer["ilkgirenilkcikarfiyat"]},
                {10, Localizer["songirenilkcikarfiyat"]},
                {11, Localizer["ortalamamaliyet"]},
                {12, Localizer["uretimmaliyetfiyati"]},
                {13, Localizer["yuruyenagirlikliortalammaliyet"]},
                {14, Localizer["sonmaliyet"]}
            };

            // Keys 1 to 3 each get their own localized label.
            Filtre_StokTipiList = new()
            {
                {1, Localizer["stok"]},
                {2,Localizer["anastok"]},
                {3,Localizer["talistok"]}
            };

            // Unlike the other maps, this one starts at key 0, which carries the "tumu" label, and
            // continues through key 5.
            Filtre_StokTuruList = new()
            {
                {0, Localizer["tumu"]},
                {1, Localizer["malzeme"]},
                {2, Localizer["mamul"]},
                {3, Localizer["yymamul"]},
                {4, Localizer["hammadde"]},
                {5, Localizer["paket"]}
            };

            // Only keys 1 and 0 are used, each with its own localized label.
            Filtre_AktifPasif = new()
            {
                {1, Localizer["aktif"]},
                {0,Localizer["pasif"]}
            };

            // The fragment is a function of the footer context that returns a render delegate. The
            // context is not read in the body, so every footer renders the same three buttons, and
            // `this` is captured for the click handlers.
            _footerFragment = context =>
            builder =>
            {
                // Sequence numbers 620 to 641 must stay unique and constant within this fragment,
                // because Blazor's diff matches frames between renders by these numbers.
                builder.OpenElement(620, "div");
                builder.AddAttribute(621, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                {
                    builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(622);
                    // The print button uses the same "yazdir" key for both its text and its
                    // tooltip.
                    builder.AddComponentParameter(623, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["yazdir"]));
                    builder.AddComponentParameter(624, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["yazdir"]));
                    builder.AddComponentParameter(625, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-90px");
                    builder.AddComponentParameter(626, "IconCssClass", "fas fa-print");
                    // Creating the callback with `this` as receiver makes Blazor re-render this
                    // component after ClickedPrintButton completes.
                    builder.AddComponentParameter(627, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ClickedPrintButton())));

                    builder.CloseComponent();
                }

                // Inserts whitespace text between the buttons, matching the spacing that inline
                // markup would produce.
                builder.AddMarkupContent(628, "\r\n                ");

                {
                    builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(629);
                    builder.AddComponentParameter(630, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kolonlariduzenle"]));
                    // Unlike the other two buttons, this one uses different localization keys for
                    // its text and its tooltip.
                    builder.AddComponentParameter(631, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["excelkolonlariduzenle"]));
                    builder.AddComponentParameter(632, "CssClass", "btn btn-icon btn-light-primary fs-3 hover-elevate-up me-2 w-150px");
                    builder.AddComponentParameter(633, "IconCssClass", "fas fa-gear");
                    // Clicking opens the column settings popup by calling Show on
                    // HeaderColumnSettingPopup.
                    builder.AddComponentParameter(634, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => HeaderColumnSettingPopup.Show())));

                    builder.CloseComponent();
                }

                builder.AddMarkupContent(635, "\r\n                ");

                {
                    builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(636);
                    builder.AddComponentParameter(637, "Text", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kapat"]));
                    builder.AddComponentParameter(638, "TooltipText", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((string)Localizer["kapat"]));
                    builder.AddComponentParameter(639, "CssClass", "btn btn-icon btn-light-danger fs-3 hover-elevate-up me-2 w-90px");
                    builder.AddComponentParameter(640, "IconCssClass", "fas fa-times");
                    // The close handler is async, so the component re-renders only after ClosePage
                    // finishes.
                    builder.AddComponentParameter(641, "Click", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                    {
                        // When GetTabLayout returns null, the click does nothing and the page
                        // stays open.
                        var layout = TabPageManager.GetTabLayout();
                        if (layout != null)
                            await layout.ClosePage(this, true);
                    })));

                    builder.CloseComponent();
                }

                // Closes the div opened with sequence 620; every OpenElement must be paired with a
                // CloseElement or the render tree is left unbalanced.
                builder.CloseElement();
            };
        }

        public void Dispose()
        {
        }
    }
}
