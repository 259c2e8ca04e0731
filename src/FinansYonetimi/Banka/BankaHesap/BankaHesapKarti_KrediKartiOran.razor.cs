/*
 * Loads a bank account's credit-card instalment rates and repayment entries when the component
 * initializes, and sets up the columns and settings for the two grids that show them.
 * OnInitialized builds the column configs first, then makes two Api.Send calls keyed by the
 * account id and stores each result list on the BankaHesap parameter. A non-OK HTTP status, a
 * DURUM other than the success message, or a null ICERIK each leave an empty list, so both lists
 * are non-null once initialization ends.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Grid;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.ComponentModel.Design.Serialization;
using static System.Net.Mime.MediaTypeNames;

namespace Client.Pages.FinansYonetimi.Banka.BankaHesap
{
    using Components = global::Client.Components;
    public partial class BankaHesapKarti_KrediKartiOran
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private Components.Utilities.PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }

        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }
        /// <summary>
        /// Starts as a new model so that BankaHesap.id and the list assignments in OnInitialized
        /// have an object to work on when no value is bound from the parent.
        /// </summary>
        [Parameter] public BankaHesapModel BankaHesap { get; set; } = new BankaHesapModel();
        private YGrid<BankaTakorModel> grid;
        protected List<BankaTakorModel> BankaTakorDataSource = new List<BankaTakorModel>();

        private YGrid<BankaGeriOdemeModel> grid2;
        protected List<BankaGeriOdemeModel> BankaGeriDataSource = new List<BankaGeriOdemeModel>();

        protected List<GridColumnConfig> GridColumns { get; set; } = new();
        protected List<GridColumnConfig> GeriOdemeGridColumns { get; set; } = new();

        protected override void OnInitialized()
        {
            InitializeColumnConfigs(); 
            // The account id goes in as the "a_id" argument. The call's result is awaited by no
            // code here and is checked in two stages: first the HTTP status, then the DURUM field
            // of the response body.
            var response = Api.Send<List<BankaTakorModel>>(EndPoints.GetBankaTakor, ("a_id", BankaHesap.id.ToString()));
            if (response.Status == System.Net.HttpStatusCode.OK)
            {
                // The null-conditional guards against a missing body, which makes the comparison
                // false and falls through to the empty-list branch.
                if (response.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    // A successful reply whose ICERIK is null still yields an empty list rather
                    // than null.
                    BankaHesap.taksit_orani = response.Response.ICERIK ?? new List<BankaTakorModel>();
                }
                else
                {
                    BankaHesap.taksit_orani = new List<BankaTakorModel>();

                }
            }
            else
            {
                BankaHesap.taksit_orani = new List<BankaTakorModel>();

            }
            // Repayment entries follow the same rules as the instalment rates above: success needs
            // both an OK status and the success DURUM, and every other outcome stores an empty
            // list.
            var response2 = Api.Send<List<BankaGeriOdemeModel>>(EndPoints.GetBankaGeriOdeme, ("a_id", BankaHesap.id.ToString()));
            if (response2.Status == System.Net.HttpStatusCode.OK)
            {
                if (response2.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    BankaHesap.geri_odeme = response2.Response.ICERIK ?? new List<BankaGeriOdemeModel>();
                }
                else
                {
                    BankaHesap.geri_odeme = new List<BankaGeriOdemeModel>();

                }
            }
            else
            {
                BankaHesap.geri_odeme = new List<BankaGeriOdemeModel>();

            }
            base.OnInitialized();
        }

        /// <summary>
        /// Each read of this expression-bodied property creates a fresh GridConfig. Its Id differs
        /// from the repayment grid's Id, so each grid on the page has its own identifier.
        /// </summary>
        protected GridConfig GridConfig => new GridConfig()
        {
            Id = "grid-bankahesapkarti-taksitorani",
            Height = "44vh",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = true,
            ShowCommandColumn = true
        };
        protected GridConfig GeriOdemeGridConfig => new GridConfig()
        {
            Id = "grid-bankahesapkarti-geriodeme",
            Height = "44vh",
            EnablePaging = true,
            ShowSelectionColumn = false,
            ShowRowContextMenu = true,
            ShowCommandColumn = true
        };

        /// <summary>
        /// Each builder produces one column list. The post-incremented sirano gives the five
        /// columns order values 0 through 4.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var gridColumns = new GridColumnsBuilder();
            int sirano = 0;

            gridColumns.AddIntColumn(Localizer["taksitsayisi"], "a_taksay", sirano++).MinWidth(250);
            gridColumns.AddDoubleColumn(Localizer["komisyon"], "a_oran", sirano++).Width("auto").MinWidth(250);
            gridColumns.AddDoubleColumn(Localizer["puan"], "a_puan", sirano++).Width("auto").MinWidth(250);
            gridColumns.AddDoubleColumn(Localizer["toplamkesinti"], "a_kes", sirano++).Width("auto").MinWidth(250);
            gridColumns.AddIntColumn(Localizer["gun"], "a_gun", sirano++).Width("auto").MinWidth(250);
            GridColumns = gridColumns.Build();

            var gridColumns2 = new GridColumnsBuilder();
            // Resetting sirano makes the second grid's column order values also run 0 through 4
            // instead of continuing at 5.
            sirano = 0;

            // The two grids bind the same five field names. Only the first column's label differs,
            // and it is still bound to "a_taksay".
            gridColumns2.AddIntColumn(Localizer["sirano"], "a_taksay", sirano++).Width("auto").MinWidth(250);
            gridColumns2.AddDoubleColumn(Localizer["komisyon"], "a_oran", sirano++).Width("auto").MinWidth(250);
            gridColumns2.AddDoubleColumn(Localizer["puan"], "a_puan", sirano++).Width("auto").MinWidth(250);
            gridColumns2.AddDoubleColumn(Localizer["toplamkesinti"], "a_kes", sirano++).Width("auto").MinWidth(250);
            gridColumns2.AddIntColumn(Localizer["gun"], "a_gun", sirano++).Width("auto").MinWidth(250);

            GeriOdemeGridColumns = gridColumns2.Build();
        }

        /// <summary>
        /// Adds no work of its own and only passes firstRender through to the base implementation.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender)
        {
            return base.OnAfterRenderAsync(firstRender);
        }
    }
}
