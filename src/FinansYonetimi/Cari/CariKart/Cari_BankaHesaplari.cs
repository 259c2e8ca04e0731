/*
 * Shows and edits the bank accounts of one current-account record (Cari) in a YGrid, with the list
 * two-way bound to the parent through BankaHesapDataSource and BankaHesapDataSourceChanged. During
 * initialization it reads the edit permission, builds the grid config and column list, and loads
 * the accounts from the API only when the record has an id and the parent passed no list. If
 * nothing is loaded it falls back to an empty list. New grid rows get the next sira number, and
 * after the first render the parent page's loader is closed, so Page must be set before that
 * render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components.Authorization;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Services;
using Client.Components.Utilities;
using Client.Utilities;
using System.Net.Http;
using DevExpress.XtraReports.Native.PositionConverters;
using QUAVINEXModels.Utilities;
using QUAVINEXModels.Enums;
using Client.Models;
using Client.Models.Results;
using Starterkit._keenthemes.libs;
using QUAVINEXModels.Models.Api;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public class Cari_BankaHesaplari : ComponentBase
    {
        /// <summary>
        /// Backing store for BankaHesapDataSource; the setter compares against it by reference.
        /// </summary>
        private List<BankaHesaplarıModel> _bankaHesapDataSource;

        [Inject]
        private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; }
        [Inject]
        private PermissionManager permissionManager { get; set; }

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
        private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject]
        private ParametreService parametreler { get; set; }

        [Inject]
        private NavigationManager Navigation { get; set; }

        [Inject]
        private ShortcutManager ShortcutManager { get; set; }

        [Inject]
        private ApiService Api { get; set; }

        [Inject]
        private LoadingManager LoadingManager { get; set; }

        [Inject]
        private IKTTheme KTTheme { get; set; }

        [Parameter]
        public CariModel Cari { get; set; }

        [Parameter]
        public Cari Page { get; set; }

        /// <summary>
        /// Notifies the parent only when a different list instance is assigned, so adding or
        /// removing rows inside the same list raises no change callback.
        /// </summary>
        [Parameter]
        public List<BankaHesaplarıModel> BankaHesapDataSource { get => _bankaHesapDataSource; set 
            {
                if (_bankaHesapDataSource != value) 
                {                 
                    _bankaHesapDataSource = value;
                    // Also fires when OnInitializedAsync assigns the loaded or fallback list, so
                    // the parent's bound value picks up that list.
                    BankaHesapDataSourceChanged.InvokeAsync(value);                    
                }

            }
        }

        [Parameter]
        public EventCallback<List<BankaHesaplarıModel>> BankaHesapDataSourceChanged { get; set; }

        /// <summary>
        /// Starts true and becomes false only when the edit permission is missing. It is passed
        /// inverted as IsReadOnly and also selects the grid's edit mode.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;

        /// <summary>
        /// Filled by the reference capture in BuildRenderTree once the grid has rendered; it is
        /// null before that.
        /// </summary>
        protected YGrid<BankaHesaplarıModel> gridBanka;
        private bool Grid_HeaderDeleteButton { get; set; }
        protected List<GridColumnConfig> GridColumns { get; set; } = new();


        /// <summary>
        /// Renders six nested layout divs around the grid, and each OpenElement is matched by one
        /// of the six CloseElement calls at the end. The sequence numbers are fixed literals, so
        /// inserting a frame means renumbering the ones after it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border-light flex-row h-100 mx-0 p-3");
            builder.AddAttribute(2, "style", "border-start-start-radius: 0px;");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "w-100 overflow-hidden");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mx-0");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mt-4 mx-2");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row w-100");

            builder.OpenComponent<YGrid<BankaHesaplarıModel>>(13);
            builder.AddComponentParameter(14, "Config", GridConfig);
            builder.AddComponentParameter(15, "Columns", GridColumns);
            builder.AddComponentParameter(16, "DataSource", BankaHesapDataSource);
            // Inverted: BelgeKilit true means the grid can be edited.
            builder.AddComponentParameter(17, "IsReadOnly", !BelgeKilit);
            builder.AddComponentParameter(18, "EditModelSaving", EventCallback.Factory.Create<DevExpress.Blazor.GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
            builder.AddComponentParameter(19, "CustomizeEditModel", EventCallback.Factory.Create<DevExpress.Blazor.GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
            // Keeps a handle on the rendered grid instance so other members can reach it.
            builder.AddComponentReferenceCapture(20, value => gridBanka = (YGrid<BankaHesaplarıModel>)value);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }


        protected override Task OnInitializedAsync()
        {
            // Without this permission the grid is made read-only and is switched to Form edit
            // mode.
            if(!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle")) 
            {
                BelgeKilit = false;
            }

            // Built after the permission check because EditMode depends on BelgeKilit:
            // InlineEditForm when editing is allowed, Form otherwise.
            GridConfig = new GridConfig
            {

                Id = "grid-cari-bankahesaplari",
                Height = "20vh",
                EnablePaging = false,
                EnableSorting = false,
                EnableVirtualScrolling = true,
                ShowCommandColumn = true,
                ShowSelectionColumn = true,
                InsertKey = true,
                SelectionMode = GridSelectionMode.Cell,
                EditMode = BelgeKilit == true ? GridEditMode.InlineEditForm : GridEditMode.Form,

            };



            InitializeColumnConfigs();

            if (this.Cari != null)
            {
                // A list already supplied by the parent is kept as is, and a record without an id
                // triggers no request.
                if (this.Cari.id != null && this.BankaHesapDataSource == null)
                {
                    // Called synchronously and passes the record id as the "id" value; the
                    // returned result exposes an HTTP status and a response body.
                    var result = Api.Send<List<BankaHesaplarıModel>>(EndPoints.CariBankalarGet, ("id", this.Cari.id.ToString()));

                    if (result.Status == System.Net.HttpStatusCode.OK)
                    {
                        // Both an OK status and a DURUM equal to the İslem_Tamam message are
                        // needed; a null ICERIK still yields an empty list.
                        if (result.Response?.DURUM == NUMARATOR.İslem_Tamam.GetMessage())
                        {
                            BankaHesapDataSource = result.Response.ICERIK ?? new List<BankaHesaplarıModel>();
                        }
                    }
                }
            }

            // Guarantees a non-null list, which OnGridCustomizeEditModel relies on when it reads
            // Count and Max.
            if (this.BankaHesapDataSource == null)
            {
                this.BankaHesapDataSource = new List<BankaHesaplarıModel>();
            }

            return base.OnInitializedAsync();
        }


        /// <summary>
        /// Closes the parent page's loader once, after the first render, so the loader stays up
        /// until the grid has been drawn.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                Page.CloseLoader();
            }
            await base.OnAfterRenderAsync(firstRender);
        }


        GridConfig GridConfig { get; set; }

        /// <summary>
        /// Each call takes the current index and then increments it, giving the columns positions 0
        /// to 7 in the order they are added.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var builder = new GridColumnsBuilder();

            int index = 0;

            // The row number is kept as a hidden, display-only column so it travels with the row
            // without being shown or edited.
            builder.AddIntColumn(Localizer["sira"], nameof(BankaHesaplarıModel.sira), index++).Hidden().DisplayOnly();
            builder.AddTextColumn(Localizer["bankaadi"], nameof(BankaHesaplarıModel.banka_adi), index++).MinWidth(60).Width("auto");
            builder.AddTextColumn(Localizer["subeadi"], nameof(BankaHesaplarıModel.sube_adi), index++).MinWidth(60).Width("auto");
            builder.AddTextColumn(Localizer["subekodu"], nameof(BankaHesaplarıModel.sube_kod), index++).MinWidth(60).Width("auto");
            builder.AddTextColumn(Localizer["hesapadi"], nameof(BankaHesaplarıModel.hesap_adi), index++).MinWidth(60).Width("auto");
            builder.AddTextColumn(Localizer["hesapno"], nameof(BankaHesaplarıModel.hesap_numarasi), index++).MinWidth(60).Width("auto");
            builder.AddTextColumn(Localizer["iban"], nameof(BankaHesaplarıModel.iban), index++).MinWidth(60).Width("auto");
            builder.AddTextColumn(Localizer["aciklama"], nameof(BankaHesaplarıModel.aciklama), index++).MinWidth(60).Width("auto");
                      

            GridColumns = builder.Build();
        }

        /// <summary>
        /// For a new row whose sira is 0, sets sira to the list's largest sira plus one. For
        /// example, existing values 1, 3 and 2 give 4, and an empty list gives 1. A non-zero sira
        /// already on the new row is kept.
        /// </summary>
        protected virtual void OnGridCustomizeEditModel(DevExpress.Blazor.GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                var yeniDeger = (BankaHesaplarıModel)e.EditModel;
                int sira = yeniDeger.sira;

                if (yeniDeger.sira == 0)
                {
                    if (BankaHesapDataSource.Count > 0)
                    {
                        sira = BankaHesapDataSource.Select(p => p.sira).Max();
                    }

                    sira++;
                }

                yeniDeger.sira = sira;
            }
        }

        /// <summary>
        /// Completes without changing the edit model or the event arguments. It is virtual, so a
        /// derived component can add save logic.
        /// </summary>
        protected virtual async Task OnGridEditModelSaving(DevExpress.Blazor.GridEditModelSavingEventArgs args)
        {
            await Task.Delay(0);
        }
    }
}
