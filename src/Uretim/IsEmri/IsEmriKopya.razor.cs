/*
 * Loads the work order named by the "id" page parameter when the tab page is created and reserves
 * the next production number. The footer's copy button then saves a deep copy under that number
 * and the chosen date, and swaps this page for the new order's edit page. Save ignores the loaded
 * order and builds a fresh one for a single product, sharing only the insert and numbering calls.
 * Every server call goes through Api.Send and counts as successful only when DURUM equals the
 * Basarili message. Failures end in an error toast and a 0 or empty result, not an exception.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;

namespace Client.Pages.Uretim.IsEmri
{
    /// <summary>
    /// Copies a work order ("id") into a new one and opens it. Placed on another page with
    /// Render="false", it only serves Save, which opens a new work order for a recipe.
    /// </summary>
    public partial class IsEmriKopya
    {
        [Inject] IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private ApiService Api { get; set; }

        [Parameter] public bool Render { get; set; } = true;

        /// <summary>
        /// Every use goes through ?., so messages are silently skipped while this is unset.
        /// </summary>
        private ToastProvider Toast;
        /// <summary>
        /// Stays null until OnCreatingPage finds the source order; Kopyala refuses to copy while it
        /// is null.
        /// </summary>
        private UretimEmriModel Kaynak;
        private string YeniUretimNo;
        /// <summary>
        /// A date only, at midnight of today; it becomes the copy's tarih.
        /// </summary>
        private DateTime Tarih = DateTime.Today;

        public string Title { get; set; } = "İş Emri Kopyala";
        public string Id { get; set; } = "uretim_isemri_kopya";
        public ITabLayoutPage Parent { get; set; }
        public Guid GUID { get; set; }
        public bool SinglePage => false;
        public TabPageFooterType FooterType { get; set; } = TabPageFooterType.FloatingMenuBar;
        public TabLayoutFooterButtonType IgnoreFooterButtons { get; set; }
        public Dictionary<string, object> PageParameters { get; set; }
        public bool FromPopup { get; set; }

        private RenderFragment<TabPageLayoutFooterCreatingContext> _footerFragment;
        public RenderFragment<TabPageLayoutFooterCreatingContext> FooterFragment
        {
            get { return _footerFragment; }
            set { _footerFragment = value; }
        }

        protected override void OnInitialized()
        {
            Title = Localizer["isemrikopyala"];

            // The copy button is the footer's only content; sequence numbers 0 to 4 are fixed so
            // the renderer can diff the button across renders.
            _footerFragment = context => __builder =>
            {
                __builder.OpenComponent<QuavinexTooltipButton>(0);
                __builder.AddComponentParameter(1, "TooltipText", Localizer["kopyala"].Value);
                __builder.AddComponentParameter(2, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                __builder.AddComponentParameter(3, "IconCssClass", "fas fa-copy fs-4");
                __builder.AddComponentParameter(4, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Kopyala));
                __builder.CloseComponent();
            };
        }

        public async Task OnCreatingPage(TabLayoutCreatingPageEventArgs e)
        {
            // A missing or non-numeric id leaves id at 0, and 0 is still sent to the server.
            int.TryParse(PageParameters?.GetValueOrDefault("id")?.ToString(), out int id);
            var request = Api.Send<UretimEmriModel>(EndPoints.UretimEmriGet, ("id", id.ToString()));
            if (request.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) && request.Response.ICERIK != null)
            {
                Kaynak = request.Response.ICERIK;
            }
            else
            {
                Toast?.ShowError(Localizer["kopyalanacakisemribulunamadi"] + " " + request.Response?.MESAJ);
            }

            // The number is fetched whether or not the source order was found.
            YeniUretimNo = SiradakiNo();
            StateHasChanged();
            await Task.CompletedTask;
        }

        private string SiradakiNo()
        {
            var no = Api.Send<string>(EndPoints.UretimEmriGetLastUretimNo);
            return no.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili) ? no.Response.ICERIK : "";
        }

        protected virtual async Task Kopyala()
        {
            if (Kaynak == null)
            {
                Toast?.ShowError(Localizer["kopyalanacakisemribulunamadi"]);
                return;
            }

            // Serialising and reading back gives a deep copy, so the new order's child lists are
            // separate objects from Kaynak's. Changing id and dates below leaves Kaynak intact for
            // another copy.
            var yeni = JsonConvert.DeserializeObject<UretimEmriModel>(JsonConvert.SerializeObject(Kaynak));
            // The id is reset to 0 so the copy does not carry the source order's id.
            yeni.id = 0;
            // If the number could not be fetched at page creation and is empty, one more fetch is
            // tried here; an empty result is still used.
            yeni.uretim_no = string.IsNullOrWhiteSpace(YeniUretimNo) ? SiradakiNo() : YeniUretimNo;
            yeni.tarih = Tarih;

            int yeniId = Ekle(yeni);
            // Ekle has already shown the error toast; the page stays open so the copy can be tried
            // again.
            if (yeniId <= 0)
                return;

            var layout = TabPageManager.GetTabLayout();
            if (layout != null)
            {
                // The new order is opened before this page closes. When no layout is found, the
                // copy is saved but nothing is opened.
                await layout.OpenPage<IsEmriKayit>(("id", yeniId));
                await layout.ClosePage(this);
            }
        }

        /// <summary>
        /// Opens a new work order for the recipe's product and quantity, on the given branch and
        /// warehouses. Returns the new order's id, or 0 when it could not be saved.
        /// </summary>
        public Task<int> Save(int? recete_id, int? mamul_id, double? miktar, int sube, int fireambar, int girisambar)
        {
            // Both dates are the current moment, the product line uses the entry warehouse, and
            // the detail list starts empty.
            var yeni = new UretimEmriModel()
            {
                uretim_no = SiradakiNo(),
                recete_id = recete_id,
                sube_id = sube,
                fire_ambar = fireambar,
                uretim_ambar = girisambar,
                ambar_id = girisambar,
                tarih = DateTime.Now,
                termin_tarih = DateTime.Now,
                uretimemri_mamul = new List<UretimEmriMamulModel>()
                {
                    new UretimEmriMamulModel() { stok_id = mamul_id, miktar = miktar, ambar_id = girisambar }
                },
                uretimemri_detay = new List<UretimEmriDetayModel>()
            };
            // The insert runs synchronously, so the returned task is already completed.
            return Task.FromResult(Ekle(yeni));
        }

        private int Ekle(UretimEmriModel yeni)
        {
            // Returns ICERIK, the new id, on success and 0 on failure, so callers test for a
            // positive id.
            var result = Api.Send<int>(EndPoints.UretimEmriInsert, yeni);
            if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
            {
                Toast?.ShowSuccess(Localizer["kayitbasarili"]);
                return result.Response.ICERIK;
            }

            Toast?.ShowError(Localizer["kayitsirasindabirhataolustu"] + " " + result.Response?.MESAJ);
            return 0;
        }

        public void Dispose()
        {
        }
    }
}
