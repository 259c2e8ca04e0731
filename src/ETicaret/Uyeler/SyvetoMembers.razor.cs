/*
 * Shows members in a read-only grid loaded from an API and lets the user delete the selected
 * member. OnInitializedAsync first builds the column list, then gives the hosting tab page a
 * footer with refresh, delete and close buttons, asks the tab layout to refresh the page and loads
 * the data. LoadGridData stores the response list in ProductListResponseDataSource, which the
 * render tree passes to the grid as its data source. The grid and message box instances are
 * captured during rendering, and the delete and load paths use them for the selected row, the item
 * count and the dialogs.
 */
using QUAVINEXModels.Models.Dto;
using QUAVINEXModels.Models.DTO.FinansModel;
using QUAVINEXModels.Models.DTO.PersonnelModel;
using QUAVINEXModels.Models.DTO.UrunModel;
using QUAVINEXModels.Models.LinqEntityModels;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Extensions;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Interface;
using Client.Components.Models;
using Client.Components.Utilities;
using Client.Models;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using DevExpress.XtraCharts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Starterkit._keenthemes.libs;
using Starterkit._keenthemes.partials;
using System.Text.Json.Serialization;
using System.Net;
using System.Text.Json;
using Client.Components.General;
using Client.Components.Grid;

namespace Client.Pages.ETicaret.Uyeler
{
    public class SyvetoMembers : ComponentBase
    {
        private MessageBox MessageBox;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex align-items-center flex-wrap mx-2 mt-3");
            builder.OpenComponent<GridViewTemplate>(2);
            // On the first render grid is still null, because it is captured further down in this
            // same render, so the template receives null here until the next render.
            builder.AddAttribute(3, "grid", grid?.GridRef);
            builder.AddAttribute(4, "GridHeader", (RenderFragment)(headerBuilder => { }));
            builder.AddAttribute(5, "GridBody", (RenderFragment)(bodyBuilder =>
            {
                bodyBuilder.OpenComponent<YGrid<SyvetoMembersDatum>>(6);
                bodyBuilder.AddAttribute(7, "Config", GridConfig);
                bodyBuilder.AddAttribute(8, "Columns", GridColumns);
                bodyBuilder.AddAttribute(9, "IsReadOnly", true);
                bodyBuilder.AddAttribute(10, "DataSource", ProductListResponseDataSource);
                // Stores the rendered grid instance so that LoadGridData can set its item count
                // and clear its selection, and ClickedDeleteButton can read the selected row.
                bodyBuilder.AddComponentReferenceCapture(11, value => grid = (YGrid<SyvetoMembersDatum>)value);
                bodyBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(12, "\r\n");

            // The captured MessageBox shows every confirmation, error, warning and success dialog
            // on this page.
            builder.OpenComponent<MessageBox>(13);
            builder.AddComponentReferenceCapture(14, value => MessageBox = (MessageBox)value);
            builder.CloseComponent();
        }

        [Parameter]
        public ITabLayoutPage MainPage { get; set; }

        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }

        [Inject] private PermissionManager permissionManager { get; set; }
        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }
        [Inject] MessageBoxManager messageBoxManager { get; set; }
        [Inject] private AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }
        [Inject] private TabLayoutManager TabPageManager { get; set; }
        [Inject] private EnumService EnumService { get; set; }
        [Inject] private DateTimeService DateTimeService { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }
        [Inject] ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }
        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }
        [Inject] private IKTTheme KTTheme { get; set; }

        protected override async Task OnInitializedAsync()
        {
            InitializeColumnConfigs();

            // MainPage is dereferenced here, so the parameter has to be set before initialization.
            // The fragment ignores its context and renders three buttons: refresh calls
            // LoadGridData, delete calls ClickedDeleteButton, and close asks the current tab
            // layout to close MainPage.
            MainPage.FooterFragment = context =>
            builder =>
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "d-flex align-items-center mt-2 py-2 mb-6");
                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(2);
                builder.AddAttribute(3, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(4, "IconCssClass", "fas fa-repeat fs-4");
                builder.AddAttribute(5, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, LoadGridData));
                builder.CloseComponent();

                builder.AddMarkupContent(6, "\r\n\r\n                ");

                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(7);
                builder.AddAttribute(8, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(9, "IconCssClass", "fas fa-trash-alt fs-4");
                builder.AddAttribute(10, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ClickedDeleteButton));
                builder.CloseComponent();

                builder.AddMarkupContent(11, "\r\n\r\n                ");

                builder.OpenComponent<Client.Components.General.QuavinexTooltipButton>(12);
                builder.AddAttribute(13, "CssClass", "w-35px h-35px btn btn-icon btn-light-primary hover-elevate-up form-control me-2 p-2");
                builder.AddAttribute(14, "IconCssClass", "fas fa-times fs-4");
                // The close handler does nothing when GetTabLayout returns null.
                builder.AddAttribute(15, "Click", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, async () =>
                {
                    TabPageLayout tabPageManager = TabPageManager.GetTabLayout();
                    if (tabPageManager != null)
                    {
                        await tabPageManager.ClosePage(MainPage, true);
                    }
                }));
                builder.CloseComponent();
                builder.CloseElement();
            };

            // This runs after the footer is assigned, so any refresh of MainPage sees the new
            // footer fragment.
            TabPageLayout tabPageManager = TabPageManager.GetTabLayout();
            if (tabPageManager != null)
            {
                await tabPageManager.RefreshPage(MainPage);
            }

            // Loading starts during initialization, before the first render.
            await LoadGridData();

            await base.OnInitializedAsync();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // After the first render the grid reference exists, and rendering again passes
            // grid.GridRef to GridViewTemplate in place of the null it received the first time.
            if (firstRender)
            {
                await InvokeAsync(StateHasChanged);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        private bool LoadingPanelVisible { get; set; }
        public int? id { get; set; } = null;
        protected List<SyvetoMembersDatum> ProductListResponseDataSource = new();

        /// <summary>
        /// Only a Yes answer to the question dialog goes on to the delete request; any other answer
        /// ends the method without changes.
        /// </summary>
        protected virtual async Task ClickedDeleteButton()
        {
            DialogResult result = await MessageBox?.ShowQuestion(Localizer["silmekistediginizdeneminmisiniz"], "Soru");

            if (result == DialogResult.Yes)
            {
                // The as cast gives null when no row is selected or the item is not a
                // SyvetoMembersDatum, and that case shows an error and returns before any request
                // is sent.
                SyvetoMembersDatum selectedRecord = grid?.SelectedDataItem as SyvetoMembersDatum;

                if (selectedRecord == null)
                {
                    await MessageBox?.ShowError(Localizer["silmekicinbirogeseçiniz"], "Hata");
                    return;
                }

                // The record id goes as an "id" key/value pair. Api.Send returns its result
                // directly and is not awaited.
                RequestResultModel<SyvetoResponseModel> resultApi =
                    Api.Send<SyvetoResponseModel>(EndPoints.SyvetoMemberDelete, ("id", selectedRecord.id.ToString()));
                // Success needs both HTTP 200 and a DURUM that equals the text for
                // NUMARATOR.Basarili. After success the grid reloads, so the deleted row
                // disappears.
                if (resultApi.Status == HttpStatusCode.OK && resultApi.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    await MessageBox?.ShowSuccess(Localizer["silmeislemibasariylatamamlandi"], "Başarılı");
                    await LoadGridData();
                }
                else if (resultApi.Response != null)
                {
                    // When the server sends no MESAJ, the fallback is the same localized text as
                    // the prefix, so the warning shows that phrase twice.
                    string? resultApiMessage = resultApi.Response.MESAJ ?? Localizer["silmeislemisirasindabirahataolustu"];
                    await MessageBox?.ShowWarning($"{Localizer["silmeislemisirasindabirahataolustu"]} {resultApiMessage}", "Uyarı");
                }
                else
                {
                    // This branch covers a response with no body at all, whatever the HTTP status.
                    await MessageBox?.ShowWarning(Localizer["lutfensilmekicinbirogeseçiniz"], "Uyarı");
                }
            } 
        }


        protected virtual async Task LoadGridData()
        {
            // Clears any selection before the reload, so a row picked before the refresh is not
            // kept selected over the new data.
            grid?.DeselectAllAsync();
            // The request asks for page 1 with parentid 0 and perpage -1.
            SyvetoMembersRequestGetModel memberlist = new SyvetoMembersRequestGetModel();
            memberlist.page = 1;
            memberlist.parentid = 0;
            memberlist.perpage = -1;
            // The loading indicator is shown before the request and hidden after it returns and a
            // 50 ms wait.
            await LoadingManager.Show();
            var result = Api.Send<SyvetoMembersModel>(EndPoints.SyvetoMembersList, memberlist);
            await Task.Delay(50);
            await LoadingManager.Hide();


            // A non-OK status and an OK status without a successful DURUM both show the server's
            // MESAJ, or a localized fallback when it is null, and in both cases the current list
            // stays as it was.
            if (result.Status == HttpStatusCode.OK)
            {
                if (result.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.Basarili))
                {
                    await Task.Delay(100);
                    // A missing ICERIK or data becomes an empty list, so Count below gives 0 and
                    // does not throw.
                    ProductListResponseDataSource =  result.Response.ICERIK?.data ?? new List<SyvetoMembersDatum>();

                    // The grid's item count follows the loaded list, for example 25 returned
                    // members give an ItemCount of 25.
                    grid.GridRef.ItemCount = ProductListResponseDataSource.Count;
                }
                else
                {
                    await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailkarlascimlutfensonradatekrarideneyiniz"], "Hata");
                }
            }
            else
            {
                await MessageBox?.ShowError(result.Response?.MESAJ ?? Localizer["birhatailkarlascimlutfensonradatekrarideneyiniz"], "Hata");
            }
        }

        /// <summary>
        /// Because this is an expression-bodied property, every read creates a new GridConfig, so
        /// each render passes a fresh object with the same settings.
        /// </summary>
        protected GridConfig GridConfig => new()
        {
            Id = "grid-eticaret-poboluyeler",
            Height = "calc(100vh - 100px)",
            EnablePaging = true,
            ShowSelectionColumn = true,
            ShowRowContextMenu = true,
            SelectionMode = GridSelectionMode.Multiple
        };

        private YGrid<SyvetoMembersDatum> grid { get; set; }

        protected List<GridColumnConfig> GridColumns { get; set; } = new();

        /// <summary>
        /// The counter i gives each column its position in the order it is added, from 0 for id up
        /// to 18 for the order count, 19 columns in all. Binding through nameof means a renamed
        /// SyvetoMembersDatum property causes a compile error here.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            GridColumnsBuilder scolumns = new GridColumnsBuilder();
            int i = 0;

            scolumns.AddReadOnlyColumn(Localizer["id"], nameof(SyvetoMembersDatum.id), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["personeladi"], nameof(SyvetoMembersDatum.personnels_personnelid), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["adi"], nameof(SyvetoMembersDatum.members_name), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["soyadi"], nameof(SyvetoMembersDatum.members_surname), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["epostaadresi"], nameof(SyvetoMembersDatum.members_email), i++).MinWidth(150);
            // The birthday column starts hidden.
            scolumns.AddReadOnlyColumn(Localizer["dogumtarihi"], nameof(SyvetoMembersDatum.members_birthday), i++).MinWidth(150).Hidden();
            scolumns.AddReadOnlyColumn(Localizer["cinsiyet"], nameof(SyvetoMembersDatum.members_sex), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["ceptelefonu"], nameof(SyvetoMembersDatum.members_gsm), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["ulke"], nameof(SyvetoMembersDatum.countries_countryid), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["sehir"], nameof(SyvetoMembersDatum.cities_cityid), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["ilce"], nameof(SyvetoMembersDatum.towns_townid), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["adres"], nameof(SyvetoMembersDatum.members_address), i++).MinWidth(200);
            scolumns.AddReadOnlyColumn(Localizer["carikodu"], nameof(SyvetoMembersDatum.members_currentcode), i++).MinWidth(150);
            // The balance and limit columns start hidden and are right-aligned.
            scolumns.AddReadOnlyColumn(Localizer["caribakiye"], nameof(SyvetoMembersDatum.members_currentbalance), i++).MinWidth(150).Hidden().AlignRight();
            scolumns.AddReadOnlyColumn(Localizer["carilimit"], nameof(SyvetoMembersDatum.members_currentlimit), i++).MinWidth(150).Hidden().AlignRight();
            scolumns.AddReadOnlyColumn(Localizer["verginumarasi"], nameof(SyvetoMembersDatum.members_taxno), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["vergidairesi"], nameof(SyvetoMembersDatum.members_taxoffice), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["durum"], nameof(SyvetoMembersDatum.members_status), i++).MinWidth(150);
            scolumns.AddReadOnlyColumn(Localizer["siparissayisi"], nameof(SyvetoMembersDatum.members_order_count), i++).MinWidth(150);

            // GridColumns is replaced as a whole, and the render tree passes it to the grid's
            // Columns parameter.
            GridColumns = scolumns.Build();
        }


    }
}
