/*
 * Blazor page that shows charging transactions from an API in a configurable grid, sends selected
 * rows to an invoicing endpoint, marks selected rows through another endpoint, and downloads an
 * Excel statement for a date range. OnInitializedAsync builds the column list and installs a
 * footer of action buttons into the hosting tab page. The first render then starts LoadGridData,
 * which runs the request on a background task and applies the result through InvokeAsync. The
 * grid's current selection feeds the invoicing and marking actions. Each of those actions reloads
 * the grid afterwards, marking only when it succeeds, so rows reflect the new server state.
 */
using QUAVINEXModels.Models;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Api.TurpakModel;
using QUAVINEXModels.Models.Components;
using QUAVINEXModels.Utilities;
using Client.Components;
using Client.Components.Utilities;
using Client.Components.Resources;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using Client.Components.General;
using Client.Components.Interface;
using Client.Components.Models;
using System.Net.Http;
using System.Net;
using Enums = QUAVINEXModels.Enums;

namespace Client.Pages.ETicaret.Siparisler
{
    public partial class SharzNet : ComponentBase
    {
        /// <summary>
        /// Hosting tab page. It is dereferenced without a null check in OnInitializedAsync, so the
        /// parent must always supply it. Its FooterFragment is overwritten by this component.
        /// </summary>
        [Parameter]
        public ITabLayoutPage MainPage { get; set; }
        [Parameter]
        public List<Func<object, Task>> PageSelectBox_PopupSelectFunctions { get; set; }

        private bool IsPopupVisible { get; set; }
        /// <summary>
        /// Component reference whose SelectedDataItems supply the rows for invoicing and marking.
        /// Most uses go through ?., so code that runs before the reference is assigned sees an
        /// empty selection instead of throwing.
        /// </summary>
        Client.Components.Grid.YGrid<TurpakAccountingGetTransactionsResponseModel> grid { get; set; }
        /// <summary>
        /// Every use goes through ?., so if the toast reference is not set, messages are silently
        /// skipped.
        /// </summary>
        private ToastProvider Toast { get; set; }
        GridViewTemplate gridView { get; set; }
        private MessageBox MessageBox { get; set; }
        public SubeModel sube { get; set; } = null;
        /// <summary>
        /// Starts true so the loading panel covers the grid until the first LoadGridData call
        /// finishes.
        /// </summary>
        private bool LoadingPanelVisible { get; set; } = true;
        /// <summary>
        /// Set by OpenRaporPopup; nothing in this class sets it back to false.
        /// </summary>
        private bool IsRaporPopupVisible { get; set; }
        private Popup RaporPopup { get; set; }

        #region ÖzelAlanlar

        /// <summary>
        /// Midnight on day 1 of the current month, the default start of the report range.
        /// </summary>
        public DateTime baslangicTarih { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        /// <summary>
        /// DaysInMonth picks the last day of the current month, for example 29 in a leap-year
        /// February. The time part is midnight, but GetRapor sends only the date.
        /// </summary>
        public DateTime bitisTarih { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
        public int? subeid { get; set; } = 1;
        public int? ambarid { get; set; } = 1;
        public int? bankaid { get; set; } = 1;

        #endregion ÖzelAlanlar

        #region Service Injects

        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; }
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

        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        #endregion Service Injects

        /// <summary>
        /// Replaced as a whole on each successful load, always inside InvokeAsync so the renderer
        /// never sees a half-updated list.
        /// </summary>
        protected List<TurpakAccountingGetTransactionsResponseModel> TurpakDataSource = new();

        //excel virgülle declare edilmelidir.

        private List<ExcelHeaderColumns> ExcelHeaderColumns = new List<ExcelHeaderColumns>
		{
			new ExcelHeaderColumns { column_name = "plaka", display_name = "Plaka" },
			new ExcelHeaderColumns { column_name = "kwh", display_name = "KWH" },
			new ExcelHeaderColumns { column_name = "tutar", display_name = "Tutar" },
		};

        #region Grid Columns / Configure
        //Gridin Özelliklerini ayarlayan yer
        protected Client.Components.General.Y_Grid.GridConfig GridConfig => new()
		{
			Id = "grid-eticaret-sharznetsiparis",
			Height = "calc(100vh - 100px)", // "auto" veya px, vh, %
            EnablePaging = true,
			ShowSelectionColumn = true,
			ShowRowContextMenu = true,
			SelectionMode = Client.Components.General.Y_Grid.GridSelectionMode.Multiple
		};

        //Gridin Sütunlarını oluşturan yer
        protected List<Components.General.Y_Grid.GridColumnConfig> GridColumns { get; set; } = new();

		/// <summary>
		/// Must run before the grid first renders, which is why OnInitializedAsync calls it first.
		/// The result replaces GridColumns entirely, so calling it again rebuilds the columns
		/// rather than appending to them.
		/// </summary>
		protected void InitializeColumnConfigs()
		{
			var builder = new Components.General.Y_Grid.GridColumnsBuilder();
			// Each order++ hands the current value to a column and then increments it. The first
			// column gets 0 and each later call gets the next index, so display order follows call
			// order, and inserting a call shifts every column after it.
			int order = 0;

			// Basit kullanım - extension metodlar sayesinde daha kısa

			builder.AddReadOnlyColumn("Id", "ID", order++).Width("auto").MinWidth(150).Format("D"); 
			// Dotted field names such as user.User address a member nested under the row's user
			// value, while plain names like StationName address the row itself.
			builder.AddReadOnlyColumn(Localizer["musteriiismi"], "user.User", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["musteriadi"], "user.Name", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musterisoyadi"], "user.Surname", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musteritelefonnumarasi"], "user.PhoneNumber", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["musterieposta"], "user.Email", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["musteritckn"], "user.TCKN", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musteriiverginumarasi"], "user.TaxNumber", order++).Width("auto").MinWidth(150).Hidden();
            builder.AddReadOnlyColumn(Localizer["musterivergidairesi"], "user.TaxOffice", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musteriadresi"], "user.Address", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musterisehri"], "user.City", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musteriilcesi"], "user.District", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musteripostakodu"], "user.PostalCode", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["musteriulkesi"], "user.Country", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["istasyonadi"], "StationName", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["sarjnoktasikimligi"], "ChargePointID", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["baglayicikimligi"], "ConnectorID", order++).Width("auto").MinWidth(150).Hidden(); 
			// HH gives a 24-hour clock, so 14:05 is shown as 14:05:00 rather than 02:05:00.
			builder.AddReadOnlyColumn(Localizer["baslangiczamani"], "BeginTime", order++).Width("auto").MinWidth(150).Format("dd.MM.yyyy HH:mm:ss");
			builder.AddReadOnlyColumn(Localizer["bitiszamani"], "FinishTime", order++).Width("auto").MinWidth(150).Format("dd.MM.yyyy HH:mm:ss");
			builder.AddReadOnlyColumn(Localizer["tuketilenenerjiikwh"], "kWh", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["birimfiyati"], "Unitprice", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["enerjibirimfiyati"], "Eunitprice", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["enerjifiyati"], "Eprice", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["suredakika"], "Duration", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["ortalamaguckw"], "AveragekW", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["tutar"], "Amount", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["hizmetucreti"], "ServicePrice", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["kdvtutari"], "VAT", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["kdvorani"], "VatRatio", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["toplamtutar"], "TotalAmount", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["odenentutar"], "AmountPaid", order++).Width("auto").MinWidth(150).AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["indirimtutari"], "DiscountAmount", order++).Width("auto").MinWidth(150).Hidden().AlignRight(); 
			builder.AddReadOnlyColumn(Localizer["indirimorani"], "DiscountRatio", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["odemeturu"], "PaymentType", order++).Width("auto").MinWidth(150);
			builder.AddReadOnlyColumn(Localizer["odemeyontemibilgisi"], "PaymentMethodInfo", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["odemeonaykodu"], "PaymentAuthCode", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["tarifeadi"], "TariffName", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["alttarifeadi"], "SubTariffName", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["spkomisyonu"], "SPCommission", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["rskomisyonu"], "RSCommission", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["kullanicikimligi"], "UserID", order++).Width("auto").MinWidth(150).Format("D").Hidden(); 
			builder.AddReadOnlyColumn(Localizer["kullanicikartnumarasi"], "UserCardNr", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["istasyonkimligi"], "StationID", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["tuketiciirkickimligiu"], "ConsumerCompanyID", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["tuketicisirketadi"], "ConsumerCompanyName", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["operatorsirketkimligi"], "OperatorCompanyID", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["operatorsirketadi"], "OperatorCompanyName", order++).Width("auto").MinWidth(150); 
			// The three custom-field headers share one localized label with 1, 2 or 3 appended.
			builder.AddReadOnlyColumn($"{Localizer["ozelalan"]} 1", "SpecialField01", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn($"{Localizer["ozelalan"]} 2", "SpecialField02", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn($"{Localizer["ozelalan"]} 3", "SpecialField03", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["kullanicideytaykimligi"], "UserDetailRID", order++).Width("auto").MinWidth(150).Format("D").Hidden(); 
			builder.AddReadOnlyColumn(Localizer["cpserinumarasi"], "CPSerialNumber", order++).Width("auto").MinWidth(150);
			builder.AddReadOnlyColumn("VIN", "VIN", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["plaka"], "Plate", order++).Width("auto").MinWidth(150);
			builder.AddReadOnlyColumn(Localizer["aracmarkakimligi"], "CarBrandRID", order++).Width("auto").MinWidth(150).Hidden();
			builder.AddReadOnlyColumn(Localizer["aracmarkaadi"], "CarBrandName", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["aracmodelkimligi"], "CarModelRID", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["aracmodeladi"], "CarModelName", order++).Width("auto").MinWidth(150); 
			builder.AddReadOnlyColumn(Localizer["istasyobaglamulaiyici"], "StationConnectorKW", order++).Width("auto").MinWidth(150).Hidden(); 
			builder.AddReadOnlyColumn(Localizer["istasyonbaglayicikuru"], "StationConnectorType", order++).Width("auto").MinWidth(150).Hidden();

			// Build produces the final list that the grid binds to through GridColumns.
			GridColumns = builder.Build();
		}

		#endregion

        protected override async Task OnInitializedAsync()
        {
            //Grid Özelliklerini ayarlayan method burada çalıştırılır
            InitializeColumnConfigs();

            //Sütun taplarının footerlarını ayarlamak için kullanılır
            MainPage.FooterFragment = context => builder =>
            {
                // Render-tree sequence numbers 0 to 26 must stay constant and unique within this
                // fragment, because Blazor's diffing matches elements by them. Any new button
                // needs fresh numbers.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");

                builder.OpenComponent<QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "TooltipText", (string)Localizer["belgeolustur"]);
                builder.AddAttribute(4, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(5, "IconCssClass", "fa-solid fa-file-invoice");
                // Passing this as the receiver makes the component re-render after the handler
                // completes.
                builder.AddAttribute(6, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, PopupShowFatura));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(7);
                builder.AddAttribute(8, "TooltipText", (string)Localizer["faturalandioliarakisaretle"]);
                builder.AddAttribute(9, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(10, "IconCssClass", "fa-solid fa-check");
                // Confirmation and marking happen in SetTransactions; the button only wires it up.
                builder.AddAttribute(11, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, SetTransactions));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(12);
                builder.AddAttribute(13, "TooltipText", (string)Localizer["yenile"]);
                builder.AddAttribute(14, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(15, "IconCssClass", "fas fa-repeat");
                // LoadGridData returns before the data arrives, so the click finishes at once and
                // the grid updates later.
                builder.AddAttribute(16, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(17);
                builder.AddAttribute(18, "TooltipText", (string)Localizer["rapor"]);
                builder.AddAttribute(19, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(20, "IconCssClass", "fas fa-print");
                builder.AddAttribute(21, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, OpenRaporPopup));
                builder.CloseComponent();

                builder.OpenComponent<QuavinexTooltipButton>(22);
                builder.AddAttribute(23, "TooltipText", (string)Localizer["kapat"]);
                builder.AddAttribute(24, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(25, "IconCssClass", "fas fa-times");
                // The tab layout is looked up at click time, so the close button does nothing if
                // none exists then.
                builder.AddAttribute(26, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(async () =>
                {
                    var Tab = TabPageManager.GetTabLayout();
                    if (Tab != null)
                    {
                        await Tab.ClosePage(MainPage, true);
                    }
                })));
                builder.CloseComponent();

                builder.CloseElement();
            };
            //Sekmeyi Refreshlemek için kullanılıyor
            var Tabs = TabPageManager.GetTabLayout();
            if (Tabs != null)
            {
                // Runs after FooterFragment is assigned, so the refresh picks up the new footer
                // buttons.
                await Tabs.RefreshPage(MainPage);
            }
        }

        /// <summary>
        /// Loading here instead of in OnInitializedAsync means component references such as grid
        /// are assigned by the time LoadGridData clears the selection.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                //İlk render edildiği anda datayı çektiriyoruz.
                LoadGridData();
			}

			base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Clears the selection, shows the loading panel, re-renders, then performs the request on
        /// a thread-pool task. Every outcome, including exceptions, hides the panel through
        /// InvokeAsync, because component state and StateHasChanged must run on the renderer's
        /// context.
        /// </summary>
        protected virtual void LoadGridData()
        {
            // Not awaited. Clearing the selection keeps rows chosen in the old list from being
            // acted on after the reload.
            grid?.DeselectAllAsync();

            LoadingPanelVisible = true;

            StateHasChanged();
            Task.Run(() =>
            {
                try
                {
                // Requests all transactions with both flags false.
                var param = new TurpakAccountingGetTransactionsRequestModel { PaidOnly = false, SetTransferCompalated = false };

                var result = Api.Send<List<TurpakAccountingGetTransactionsResponseModel>>(Utilities.EndPoints.TurparkOrders, param);
                if (result.Status == HttpStatusCode.OK)
                {
                    // Success requires HTTP 200, a DURUM equal to the message text of DURUM_TRUE,
                    // and a non-null ICERIK. An empty list still counts as success and simply
                    // empties the grid.
                    if (result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.DURUM_TRUE) && result.Response.ICERIK != null)
                    {
                        InvokeAsync(() =>
                        {
                            TurpakDataSource = result.Response?.ICERIK ?? new();
                            LoadingPanelVisible = false;
                            StateHasChanged();
                        });

                        // Leaves the task so the error path below is not reached.
                        return;
                    }
                }
                // Reached when the status is not OK, DURUM differs, or ICERIK is null. For
                // example, a 200 response with a null ICERIK shows the server's MESAJ if present,
                // otherwise the localized fallback.
                string hata = result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"];
                InvokeAsync(() => { LoadingPanelVisible = false; StateHasChanged(); Toast?.ShowError(hata); });
                }
                catch (Exception)
                {
                    // Any exception inside the task, such as one from Api.Send, ends here with the
                    // generic localized message.
                    InvokeAsync(() => { LoadingPanelVisible = false; StateHasChanged(); Toast?.ShowError(Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]); });
                }
            });
        }

		/// <summary>
		/// The question is asked before the selection is checked, so with nothing selected the user
		/// confirms first and then sees the selection error.
		/// </summary>
		protected virtual async Task SetTransactions()
		{
            var onay = await MessageBox?.ShowQuestion(Localizer["sectiginizfaturalarsarznettaraindafaturalandiolarakisaretlenecektirdevametmekistiyormusunuz"], "Soru");
            if (onay == Components.Utilities.DialogResult.Yes)
            {
				var selectedModel = grid?.SelectedDataItems.Cast<TurpakAccountingGetTransactionsResponseModel>().ToList() ?? new List<TurpakAccountingGetTransactionsResponseModel>();
				if (selectedModel.Count == 0)
				{
					Toast?.ShowError(Localizer["faturaaktarmakicinsecimyapiniz"]);
					return;
				}


				// Builds two parallel lists from the same rows in the same order, so position i in
				// ID and UserDetailID refers to one transaction. For example, three rows from one
				// user give three identical UserDetailID entries.
				var init = new TurpakSetTransactionsRequestModel { ID = selectedModel.Select(l => l.ID).ToList(), UserDetailID = selectedModel.Select(l => l.UserID).ToList() };

				// Not awaited, so the result is available on the next line, unlike the background
				// call in LoadGridData.
				var result = Api.Send<bool>(Utilities.EndPoints.TurpakSetTransactions, init);
				if (result.Status == HttpStatusCode.OK)
				{
					// Only DURUM decides success here; the bool in ICERIK is not inspected.
					if (result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.DURUM_TRUE))
					{
                        Toast?.ShowSuccess(Localizer["sectiginizfaturalarsarznettaraindafaturalandiolarakisaretlenmistir"]);
                        LoadGridData();
                        return;
                    }
                }
				Toast?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailekarsilastimlutfentekrardeneyiniz"]);
            }
		}

        /// <summary>
        /// Checks that at least one row is selected before calling FaturaGonder. FaturaGonder reads
        /// grid directly, so it depends on this check having run first.
        /// </summary>
        protected virtual async Task PopupShowFatura()
        {
            // get checked model

            var model = grid?.SelectedDataItems
                .Cast<TurpakAccountingGetTransactionsResponseModel>()
                .ToList() ?? new List<TurpakAccountingGetTransactionsResponseModel>();

            if (model.Count == 0)
            {
                Toast?.ShowError(Localizer["faturaaktarmakicinsecimyapiniz"]);
                return;
            };

            await FaturaGonder();
        }

        /// <summary>
        /// Wraps every selected row into a single request, shows the global loading indicator
        /// around the call, and reports per-item results. The grid is reloaded at the end whether
        /// the call succeeded or not.
        /// </summary>
        protected virtual async Task FaturaGonder()
        {
            var ar1 = new TurpakToR1Model();
            ar1.order_list = grid.SelectedDataItems
                .Cast<TurpakAccountingGetTransactionsResponseModel>()
                .ToList();

            // Clears the popup flag before the request so the popup is no longer shown while the
            // loading indicator is visible.
            IsPopupVisible = false;

            await LoadingManager.Show();
            var result = Api.Send<List<TurpakResponseModel>>(EndPoints.TurpakFatura, ar1);
            
            await Task.Delay(10);

            await LoadingManager.Hide();

            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.DURUM_TRUE) && result.Response.ICERIK != null)
                {
                    // Any item with durum false turns the outcome into an error. For example, if 5
                    // items come back and 2 failed, the message box lists those 2 mesaj texts
                    // separated by blank lines, and no success toast appears even though 3
                    // succeeded.
                    if (result.Response.ICERIK.Where(x => x.durum == false).Count() > 0)
                    {
                        MessageBox?.ShowError(string.Join("\n\n", result.Response.ICERIK.Where(x => x.durum == false).ToList().Select(x => x.mesaj)), "Hata");
                    }
                    else
                    {
                        Toast?.ShowSuccess("İşlem Başarı ile Tamamlandı.");
                    }
                }
                else
                {
                    // Fallback texts in this method are literal strings, not localizer keys, so
                    // they do not follow the UI language.
                    Toast?.ShowError(result.Response?.MESAJ ?? "Bir hata ile karşılaştım lütfen daha sonra tekrar deneyiniz.");
                }
            }
            else
            {
                Toast?.ShowError(result.Response?.MESAJ ?? "Bir hata ile karşılaştım lütfen daha sonra tekrar deneyiniz.");
            }
            // Reloads even after a failure, so rows invoiced before an error show their new state.
            LoadGridData();
        }

        /// <summary>
        /// Highlights data rows whose R1AktarildiMi value is true with the success CSS class. The
        /// direct (bool) cast throws if that value is null or not a bool.
        /// </summary>
        private void Grid_CustomizeElement(GridCustomizeElementEventArgs e)
        {
            if (e.ElementType == GridElementType.DataRow)
            {
                bool ImzaKontrol = (bool)e.Grid.GetRowValue(e.VisibleIndex, "R1AktarildiMi");
                if (ImzaKontrol)
                {
                    Utilities.GridHelper.ApplyCssClass(e, "success");
                }
            }
        }

        /// <summary>
        /// Only sets the flag and re-renders; the report itself is fetched by GetRapor.
        /// </summary>
        private async Task OpenRaporPopup()
        {
            IsRaporPopupVisible = true;
            StateHasChanged();
        }

        /// <summary>
        /// Sends the range as date-only name/value pairs, turns the returned rows into an Excel
        /// workbook using ExcelHeaderColumns, and hands it to the browser for download. A non-OK
        /// status or a failed DURUM produces no file and no message.
        /// </summary>
        private async Task GetRapor()
        {
            var result = Api.Send<List<TurpakRaporModel>>(EndPoints.TurpakRapor, new (string, string)[]
            {
                ("baslangicTarih", baslangicTarih.ToString("yyyy-MM-dd")),
                ("bitisTarih", bitisTarih.ToString("yyyy-MM-dd")),
            });

            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(Enums.NUMARATOR.DURUM_TRUE) && result.Response.ICERIK != null)
                {
                    // Convert result.Response to bytearray
                    byte[] data = ExcelExportService.ExportToExcel<TurpakRaporModel>(result.Response.ICERIK ?? new(), ExcelHeaderColumns);
                    // Base64 lets the binary workbook travel through JS interop as a single
                    // string.
                    var base64 = Convert.ToBase64String(data);

                    // The dd-MM-yyyy format keeps the name to digits and dashes, avoiding the
                    // slashes or dots that other date formats may produce.
                    var fileName = $"Sarj_Ekstresi-{baslangicTarih.ToString("dd-MM-yyyy")}-{bitisTarih.ToString("dd-MM-yyyy")}.xlsx";

                    // InvokeVoidAsync looks up downloadFileFromBytes by name in the browser and
                    // throws a JSException if no such function exists.
                    await JsRuntime.InvokeVoidAsync("downloadFileFromBytes", fileName, base64);
                }
            }
        }
    }
}
