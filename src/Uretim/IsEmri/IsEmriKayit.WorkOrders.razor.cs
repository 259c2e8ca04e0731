/*
 * Runs a Blazor tab page that shows work orders and slip lists in DevExpress grids. The parent tab
 * host passes parameters and callbacks, and AddNewTab sends new-tab requests back through
 * OnNewTab. When a fetch event delivers a work-order list, HandleFetchWorkOrders binds it to both
 * grids, ends the loading state and asks for a re-render. Grid columns are built from a fixed
 * table of localizer keys and field names, and two helpers build DataTables with fixed column
 * layouts.
 */
using QUAVINEXModels.Domain;
using QUAVINEXModels.Enums;
using QUAVINEXModels.Enums.Kodlar;
using QUAVINEXModels.Enums.Tables;
using Client.Components.Interface;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Threading.Tasks;
using static QUAVINEXModels.Service.QUAVINEXGrpcService;
using static DevExpress.Data.Helpers.ExpressiveSortInfo;
using static DevExpress.Xpo.DB.DataStoreLongrunnersWatch;
using static DevExpress.XtraPrinting.Native.BrickExporter;
using static System.Net.Mime.MediaTypeNames;

namespace Client.Pages.Uretim.IsEmri
{
    public partial class IsEmriKayit : ComponentBase, ITabLayoutPage, IDisposable
    {
        public class TabPage
        {
            public string Caption { get; set; }
            public RenderFragment Content { get; set; }
        }

        // Event callback to update parent TabControl
        [Parameter]
        public EventCallback<(TabPage Tab, bool IsRemove)> OnTabChange { get; set; }
        [Parameter] public ExpandoObject? ActiveTabData { get; set; }
        [Parameter] public bool IsActivePage { get; set; }
        [Parameter] public ExpandoObject? TabData { get; set; }
        [Parameter] public Func<Task>? OnOpenedPage { get; set; }
        [Parameter] public EventCallback<TabData>? OnNewTab { get; set; }


        private DataTable table { get; set; }
        private string filterStatus { get; set; } = "Default";

        [Inject] private IStringLocalizer<BmmsDil> Localizer { get; set; } = default!;
        [Inject] public QuavinexClientGrpcService QuavinexClientGrpcService { get; set; } = default!;
        [Inject] private ModalNavigationService ModalService { get; set; } = default!;


        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            
        }

        [Inject] IJSRuntime JSRuntime { get; set; } = default!;


        /// <summary>
        /// Runs after every render, not only the first, so the scrollToBottom script is called with
        /// "chatBox" each time the component redraws; the call is not awaited.
        /// </summary>
        protected override void OnAfterRender(bool firstRender)
        {
            JSRuntime.InvokeVoidAsync("scrollToBottom", "chatBox");
        }

        /// <summary>
        /// The parent must supply OnNewTab, because reading Value of an unset nullable throws
        /// InvalidOperationException. The returned task is not awaited.
        /// </summary>
        public void AddNewTab(TabData data)
        {
            OnNewTab.Value.InvokeAsync(data);
        }

        /// <summary>
        /// Both grids get the same list instance, so they show the same rows. StateHasChanged goes
        /// through InvokeAsync because the event may be raised outside the renderer's
        /// synchronization context.
        /// </summary>
        private void HandleFetchWorkOrders(object? sender, List<QUAVINEXModels.Domain.f1070348> list)
        {
            FilteredWorkOrders = list;
            dataGridWorkOrders.DataSource = FilteredWorkOrders;
            dataGrid.DataSource = FilteredWorkOrders;
            runLoading = false;
            InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Each pair maps a localizer key, used for the column caption, to the data field it shows.
        /// The order of the array is the column order in the grid.
        /// </summary>
        private static readonly (string CaptionKey, string FieldName)[] FisListesiColumnDefinitions =
        {
            ("fisturu", "f1"),
            ("tarih", "f2"),
            ("fisnumarasi", "f3"),
            ("belgenumarasi", "f4"),
            ("carikodu", "f5"),
            ("cariunvan", "f6"),
            ("nettoplam", "f7"),
            ("dokumanizleme", "f8")
        };

        /// <summary>
        /// Emits one DxGridDataColumn per definition, eight in all, each with a translated caption
        /// and a fixed 160px width. Sequence numbers 0–3 can repeat across iterations because each
        /// pass emits the same structure.
        /// </summary>
        private RenderFragment FisListesiColumns => builder =>
        {
            foreach (var (captionKey, fieldName) in FisListesiColumnDefinitions)
            {
                builder.OpenComponent<DxGridDataColumn>(0);
                builder.AddComponentParameter(1, "Caption", (string)Localizer[captionKey]);
                builder.AddComponentParameter(2, "FieldName", fieldName);
                builder.AddComponentParameter(3, "Width", "160px");
                builder.CloseComponent();
            }
        };

        /// <summary>
        /// Returns a table with nine string columns, Column1 to Column9, and no rows.
        /// </summary>
        private DataTable GetGithubRepoIssues()
        {
            DataTable DataSource = new DataTable();
            DataSource.Columns.Add("Column1", typeof(string));
            DataSource.Columns.Add("Column2", typeof(string));
            DataSource.Columns.Add("Column3", typeof(string));
            DataSource.Columns.Add("Column4", typeof(string));
            DataSource.Columns.Add("Column5", typeof(string));
            DataSource.Columns.Add("Column6", typeof(string));
            DataSource.Columns.Add("Column7", typeof(string));
            DataSource.Columns.Add("Column8", typeof(string));
            DataSource.Columns.Add("Column9", typeof(string));


            return DataSource;
        }
     
        class Player
        {
            public long ID { get; set; }
            public string Name { get; set; }
            public int Age { get; set; }
            public string Position { get; set; }
            public int Caps { get; set; }
            public DateTime Birthday { get; set; }
            public int Goals { get; set; }
        }
        /// <summary>
        /// The f1 and f2 columns hold strings and f3 holds decimals; the loop below fills them.
        /// </summary>
        private DataTable GetSample()
        {
            DataTable DataSource = new DataTable();
            DataSource.Columns.Add("f1", typeof(string));
            DataSource.Columns.Add("f2", typeof(string));
            DataSource.Columns.Add("f3", typeof(decimal));


            // Builds nine rows, i = 1..9: "Ürün 1" / "QUAVINEX101" up to "Ürün 9" / "QUAVINEX109",
            // each with f3 = 6.
            for (var i = 1; i < 10; i++)
            {
                DataRow row = DataSource.NewRow();
                row["f1"] = "Ürün " + i;
                row["f2"] = "QUAVINEX"  + (100 + i);
                row["f3"] = 6;

                DataSource.Rows.Add(row);
            }

            return DataSource;
        }
        /// <summary>
        /// Starts disposing hubConnection when it is not null. The returned task is not awaited, so
        /// Dispose can return before the connection has closed.
        /// </summary>
        public void Dispose() => hubConnection?.DisposeAsync();

    }
}
