/*
 * Shows and edits the employee or contact entries (CariCalisanModel) of one current-account record
 * in a YGrid, with the list two-way bound to the parent through DataSource and DataSourceChanged.
 * Initialization reads the edit permission, which decides both the read-only state and the edit
 * mode. It then configures the grid and its columns, fetches the entries from the API when a
 * record is given but no list was passed in, and otherwise falls back to an empty list. New rows
 * are numbered after the highest existing sira, and the parent page's loader is closed after the
 * first render.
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
    public class Cari_CalisanBilgileri : ComponentBase
    {
        /// <summary>
        /// Backing store for DataSource; changes are detected by reference only.
        /// </summary>
        private List<CariCalisanModel> _dataSource;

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
            /// A change notification goes out only when a different list object is assigned.
            /// Editing the contents of the current list does not notify the parent.
            /// </summary>
            [Parameter]
            public List<CariCalisanModel> DataSource
            {
                get => _dataSource;
                set
                {
                    if (_dataSource != value)
                    {
                        _dataSource = value;
                        // Also raised when OnInitializedAsync assigns the fetched or fallback
                        // list, so the parent receives it.
                        DataSourceChanged.InvokeAsync(value);                    
                    }
                }
            }

            [Parameter]
            public EventCallback<List<CariCalisanModel>> DataSourceChanged { get; set; }

            /// <summary>
            /// True unless the edit permission is missing; the grid gets its negation as
            /// IsReadOnly.
            /// </summary>
            private bool BelgeKilit { get; set; } = true;

            /// <summary>
            /// Set through the reference capture during rendering, and null until the grid has
            /// rendered once.
            /// </summary>
            protected YGrid<CariCalisanModel> grid;

            protected List<GridColumnConfig> GridColumns { get; set; } = new();


            /// <summary>
            /// Six layout divs wrap the grid, and the six CloseElement calls close them in reverse
            /// order. The literal sequence numbers must stay stable between renders for diffing.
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

                builder.OpenComponent<YGrid<CariCalisanModel>>(13);
                builder.AddComponentParameter(14, "Config", GridConfig);
                builder.AddComponentParameter(15, "Columns", GridColumns);
                builder.AddComponentParameter(16, "DataSource", DataSource);
                // A negated flag: the grid is read-only exactly when BelgeKilit is false.
                builder.AddComponentParameter(17, "IsReadOnly", !BelgeKilit);
                builder.AddComponentParameter(18, "EditModelSaving", EventCallback.Factory.Create<DevExpress.Blazor.GridEditModelSavingEventArgs>(this, OnGridEditModelSaving));
                builder.AddComponentParameter(19, "CustomizeEditModel", EventCallback.Factory.Create<DevExpress.Blazor.GridCustomizeEditModelEventArgs>(this, OnGridCustomizeEditModel));
                // Stores the rendered grid instance in the grid field.
                builder.AddComponentReferenceCapture(20, value => grid = (YGrid<CariCalisanModel>)value);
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
                // A missing permission turns BelgeKilit off before GridConfig reads it.
                if(!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle")) 
                {
                    BelgeKilit = false;
                }

                // EditMode is InlineEditForm when editing is allowed and Form otherwise, so this
                // must follow the permission check.
                GridConfig = new GridConfig
                {

                    Id = "grid-cari-calisanbilgileri",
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
                    // Fetches whenever a record is present and the parent supplied no list; unlike
                    // a check on the id, only the record itself is tested here.
                    if (DataSource == null)
                    {
                        // A synchronous call that passes the record id in string form under the
                        // name "id".
                        var result = Api.Send<List<CariCalisanModel>>(EndPoints.CariCalısanGet, ("id", this.Cari.id.ToString()));

                        if (result.Status == System.Net.HttpStatusCode.OK)
                        {
                            // The list is taken only when the HTTP status is OK and DURUM matches
                            // the İslem_Tamam message; a null ICERIK becomes an empty list.
                            if (result.Response?.DURUM == NUMARATOR.İslem_Tamam.GetMessage())
                            {
                                DataSource = result.Response.ICERIK ?? new List<CariCalisanModel>();
                            }
                        }
                    }
                }

                // Reached when there is no record, or when the request did not return a usable
                // list; leaves DataSource non-null for the numbering in OnGridCustomizeEditModel.
                if (DataSource == null)
                {
                    DataSource = new List<CariCalisanModel>();
                }

                return base.OnInitializedAsync();
            }

           
        /// <summary>
        /// The parent page's loader is closed only on the first render, and Page must be supplied
        /// for this call.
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
            /// The running index gives the columns the order 0 to 5 in which they are added here.
            /// </summary>
            protected void InitializeColumnConfigs()
            {
                var builder = new GridColumnsBuilder();

                int index = 0;

                // The sira column is hidden and display-only, so it carries the row order without
                // being editable.
                builder.AddIntColumn(Localizer["sira"], nameof(CariCalisanModel.sira), index++).Hidden().DisplayOnly();
                builder.AddTextColumn(Localizer["adi"], nameof(CariCalisanModel.adi), index++).MinWidth(60).Width("auto");
                builder.AddTextColumn(Localizer["gorev"], nameof(CariCalisanModel.gorev), index++).MinWidth(60).Width("auto");
                // Both phone columns reuse the localized "telefon" label and append "1" or "2" to
                // tell them apart.
                builder.AddTextColumn(Localizer["telefon"] + "1", nameof(CariCalisanModel.telefon1), index++).MinWidth(60).Width("auto");
                builder.AddTextColumn(Localizer["telefon"] + "2", nameof(CariCalisanModel.telefon2), index++).MinWidth(60).Width("auto");
                builder.AddTextColumn(Localizer["email"], nameof(CariCalisanModel.email), index++).MinWidth(60).Width("auto");


                GridColumns = builder.Build();
            }

        /// <summary>
        /// Numbers only new rows, and only when their sira is still 0: the new value is the current
        /// maximum plus one. For example, 2 and 5 give 6, and an empty list gives 1.
        /// </summary>
        protected virtual void OnGridCustomizeEditModel(DevExpress.Blazor.GridCustomizeEditModelEventArgs e)
        {
            if (e.IsNew)
            {
                var yeniDeger = (CariCalisanModel)e.EditModel;
                int sira = yeniDeger.sira;

                if (yeniDeger.sira == 0)
                {
                    if (DataSource.Count > 0)
                    {
                        sira = DataSource.Select(p => p.sira).Max();
                    }

                    sira++;
                }

                yeniDeger.sira = sira;
            }
        }

        /// <summary>
        /// Finishes immediately and leaves the saved model untouched. Derived components can
        /// override it to add saving behaviour.
        /// </summary>
        protected virtual async Task OnGridEditModelSaving(DevExpress.Blazor.GridEditModelSavingEventArgs args)
        {
            await Task.Delay(0);
        }
    }
}
