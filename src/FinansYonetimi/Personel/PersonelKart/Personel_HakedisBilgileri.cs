/*
 * Shows a personnel record's earnings, deductions and payments for a chosen date range. It is a
 * Blazor component whose markup is built by hand in BuildRenderTree. The header fragment holds two
 * bound date inputs and a search button. Pressing the button runs GetKasaHareket, which asks the
 * API for rows of PersonelModel between the two dates. A successful answer replaces DataSource,
 * which the grid body binds to, and refreshes the three summed totals shown in read-only number
 * fields beside the grid. The fragments are handed to GridViewTemplate as delegates, so they read
 * the component's current fields each time that template renders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using DevExpress.Blazor;
using Client.Components.General;
using Client.Components.Models;

namespace Client.Pages.FinansYonetimi.Personel.PersonelKart
{
    /// <summary>
    /// Keeps the filter dates, the fetched rows and their totals as component state. The grid
    /// starts with an empty list and is filled only by GetKasaHareket.
    /// </summary>
    public class Personel_HakedisBilgileri : ComponentBase
    {
        // Parametreler

        [Parameter] public BYMModels.Models.Api.PersonelModel? PersonelModel { get; set; }
        [Inject] private IStringLocalizer<Client.Components.Resources.Resource> Localizer { get; set; } = default!;
        [Inject] private Client.Components.Utilities.PermissionManager permissionManager { get; set; } = default!;
        [Inject] private Client.Utilities.ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; } = default!;
        [Inject] private Client.Services.MessageBoxManager messageBoxManager { get; set; } = default!;
        [Inject] private AuthenticationStateProvider authProvider { get; set; } = default!;
        [Inject] private HttpClient HttpClient { get; set; } = default!;
        [Inject] private Client.Components.Utilities.TabLayoutManager TabPageManager { get; set; } = default!;
        [Inject] private Client.Services.EnumService EnumService { get; set; } = default!;
        [Inject] private Client.Services.DateTimeService DateTimeService { get; set; } = default!;
        [Inject] private IJSRuntime JsRuntime { get; set; } = default!;
        [Inject] private Client.Services.AuthStateMonitorService AuthMonitor { get; set; } = default!;
        [Inject] private Client.Services.ParametreService parametreler { get; set; } = default!;
        [Inject] private NavigationManager Navigation { get; set; } = default!;
        [Inject] private Client.Components.Utilities.ShortcutManager ShortcutManager { get; set; } = default!;
        [Inject] private Client.Services.ApiService Api { get; set; } = default!;
        [Inject] private Client.Services.LoadingManager LoadingManager { get; set; } = default!;
        [Inject] private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; } = default!;

        /// <summary>
        /// Set by the reference capture in BuildGridBody once the grid component exists. Until then
        /// it holds its default, so the value passed to GridViewTemplate on this component's first
        /// render is not yet the grid instance.
        /// </summary>
        protected Client.Components.General.GridView grid { get; set; } = default!;


        /// <summary>
        /// Rows shown in the grid. GetKasaHareket swaps in a new list rather than changing this
        /// one, and the grid receives the new reference on the next render.
        /// </summary>
        protected List<BYMModels.Models.Api.PersonelHakedisListModel> DataSource = new List<BYMModels.Models.Api.PersonelHakedisListModel>();
        /// <summary>
        /// Both filter dates start at the current moment, so the first search covers a single day.
        /// Only the date part reaches the API, because GetKasaHareket formats it as yyyy-MM-dd.
        /// </summary>
        protected virtual DateTime Filter_BaslangicTarih { get; set; } = DateTime.Now;
        protected virtual DateTime Filter_BitisTarih { get; set; } = DateTime.Now;
        /// <summary>
        /// Column sums from the last successful search. GetKasaHareket recomputes all three
        /// together, and they are displayed read-only.
        /// </summary>
        protected double Hakedisler { get; set; }
        protected double Kesintiler { get; set; }
        protected double Odemeler { get; set; }

        /// <summary>
        /// Seven nested divs lead to the GridViewTemplate column, and a sibling column in the same
        /// row carries the three totals. The open and close calls must stay balanced: the eight
        /// closing calls at the end unwind the totals' inner div, the totals column and the six
        /// outer wrappers.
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
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-md-12 col-sm-12 align-items-start");
            builder.OpenComponent<GridViewTemplate>(15);
            builder.AddComponentParameter(16, "grid", grid);
            // Casting method groups to RenderFragment defers them. The template invokes them while
            // it renders, so they read the fields' values at that time.
            builder.AddAttribute(17, "GridHeader", (RenderFragment)BuildGridHeader);
            builder.AddAttribute(18, "GridBody", (RenderFragment)BuildGridBody);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-md-9 mt-2");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "align-items-center d-flex mb-2 mt-2");
            // Each total gets its own sequence number. The helper wraps its content in a region,
            // so its inner numbering from zero does not collide with these numbers.
            AddTotalInput(builder, 23, "tooltip_finans_personel_hakedisbilgiler_hakedisler", "hakedisler", Hakedisler);
            AddTotalInput(builder, 24, "tooltip_finans_personel_hakedisbilgiler_kesintiler", "kesintiler", Kesintiler);
            AddTotalInput(builder, 25, "tooltip_finans_personel_hakedisbilgiler_odemeler", "odemeler", Odemeler);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The two date inputs share one wrapper. The search button sits in a separate sibling div,
        /// opened after both header divs are closed.
        /// </summary>
        private void BuildGridHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-wrap align-items-center row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex flex-column flex-lg-row align-items-center me-0 mb-2 col-12 w-lg-auto");
            // The setter lambda writes the field back and the getter expression identifies it for
            // the input, giving two-way binding without markup.
            AddDateInput(builder, 4, "tooltip_finans_personel_hakedisbilgiler_baslangictarihi", "baslangictarihi",
                Filter_BaslangicTarih, value => Filter_BaslangicTarih = value, () => Filter_BaslangicTarih);
            AddDateInput(builder, 5, "tooltip_finans_personel_hakedisbilgiler_bitistarihi", "bitistarihi",
                Filter_BitisTarih, value => Filter_BitisTarih = value, () => Filter_BitisTarih);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex flex-column flex-lg-row align-items-center me-0 mb-2 col-12 w-lg-auto");
            builder.OpenComponent<DxButton>(8);
            builder.AddComponentParameter(9, "Text", "Bul");
            builder.AddComponentParameter(10, "CssClass", "btn btn-primary hover-elevate-up mx-5 p-2 w-70px");
            builder.AddComponentParameter(11, "IconCssClass", "fas fa-magnifying-glass");
            // Using this component as the receiver means Blazor re-renders it once
            // GetKasaHareket's task completes, in addition to the explicit StateHasChanged call
            // there.
            builder.AddComponentParameter(12, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, GetKasaHareket));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildGridBody(RenderTreeBuilder builder)
        {
            // Configures the grid over DataSource with virtual scrolling, no pager, a filter row
            // and row selection by click.
            builder.OpenComponent<Client.Components.General.GridView>(0);
            builder.AddComponentParameter(1, "Data", DataSource);
            builder.AddComponentParameter(2, "style", "height: 70vh;");
            builder.AddComponentParameter(3, "AllowSelectRowByClick", true);
            builder.AddComponentParameter(4, "VirtualScrollingEnabled", true);
            builder.AddComponentParameter(5, "FocusedRowEnabled", true);
            builder.AddComponentParameter(6, "ShowFilterRow", true);
            builder.AddComponentParameter(7, "TextWrapEnabled", false);
            builder.AddComponentParameter(8, "Pager", false);
            builder.AddAttribute(9, "Columns", (RenderFragment)BuildColumns);
            // Stores the created grid component in the grid property whenever Blazor instantiates
            // it.
            builder.AddComponentReferenceCapture(10, value => grid = (Client.Components.General.GridView)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// A selection column pinned to the left comes first. The remaining columns each pair a
        /// caption key with a model field name; the two differ for turu and ba.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DxGridSelectionColumn>(0);
            builder.AddComponentParameter(1, "FixedPosition", GridColumnFixedPosition.Left);
            builder.AddComponentParameter(2, "Width", "60px");
            builder.CloseComponent();
            AddDataColumn(builder, 3, "tarih", "tarih");
            AddDataColumn(builder, 4, "turu", "odeme_turu");
            AddDataColumn(builder, 5, "aciklama", "aciklama");
            AddDataColumn(builder, 6, "hakedisler", "hakedisler");
            AddDataColumn(builder, 7, "kesintiler", "kesintiler");
            AddDataColumn(builder, 8, "odemeler", "odemeler");
            AddDataColumn(builder, 9, "bakiye", "bakiye");
            AddDataColumn(builder, 10, "ba", "borc_alacak");
        }

        /// <summary>
        /// OpenRegion gives each column its own numbering scope, so the fixed sequences 0 to 4
        /// inside are valid on every call. The caller's sequence keeps the columns distinct when
        /// Blazor diffs the tree.
        /// </summary>
        private void AddDataColumn(RenderTreeBuilder builder, int sequence, string captionKey, string fieldName)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DxGridDataColumn>(0);
            // Localizer returns a LocalizedString, and the cast takes its text for the parameter.
            builder.AddComponentParameter(1, "Caption", (string)Localizer[captionKey]);
            builder.AddComponentParameter(2, "FieldName", fieldName);
            builder.AddComponentParameter(3, "MinWidth", 100);
            builder.AddComponentParameter(4, "Width", "auto");
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// ValueChanged is created with this component as receiver, so editing a date updates the
        /// filter field and re-renders this component. The grid's rows do not change until the
        /// search button is pressed.
        /// </summary>
        private void AddDateInput(RenderTreeBuilder builder, int sequence, string toolTipKey, string labelKey,
            DateTime value, Action<DateTime> valueChanged, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<BYMInput<DateTime>>(0);
            builder.AddComponentParameter(1, "ToolTipText", (string)Localizer[toolTipKey]);
            builder.AddComponentParameter(2, "InputGroupType", InputGroupType.Date);
            builder.AddComponentParameter(3, "LabelText", (string)Localizer[labelKey]);
            builder.AddComponentParameter(4, "LabelCssClass", "align-items-center d-flex flex-nowrap p-2 ");
            builder.AddComponentParameter(5, "Value", value);
            builder.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create(this, valueChanged));
            builder.AddComponentParameter(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a read-only number field. The value is a snapshot taken during this render, so a
        /// total changes on screen only when the component renders again.
        /// </summary>
        private void AddTotalInput(RenderTreeBuilder builder, int sequence, string toolTipKey, string labelKey, double value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<BYMInput<double>>(0);
            builder.AddComponentParameter(1, "ToolTipText", (string)Localizer[toolTipKey]);
            builder.AddComponentParameter(2, "LabelText", (string)Localizer[labelKey]);
            builder.AddComponentParameter(3, "InputGroupType", InputGroupType.Number);
            builder.AddComponentParameter(4, "LabelWidth", (int?)30);
            builder.AddComponentParameter(5, "Value", value);
            builder.AddComponentParameter(6, "ReadOnly", true);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Loads rows only for a record with a non-zero a_id. Otherwise, and whenever the status or
        /// DURUM check fails, the previous rows and totals stay as they were. The result of
        /// Api.Send is used directly, without awaiting.
        /// </summary>
        protected virtual async System.Threading.Tasks.Task GetKasaHareket()
        {
            if (PersonelModel != null && PersonelModel.a_id != 0)
            {
                // Example: a_id 42 with both filters on the same day sends id "42" and identical
                // startDate and endDate strings.
                var response = Api.Send<List<BYMModels.Models.Api.PersonelHakedisListModel>>(Client.Utilities.EndPoints.PersonelHakedisList, ("id", PersonelModel.a_id.ToString()), ("startDate", Filter_BaslangicTarih.ToString("yyyy-MM-dd")), ("endDate", Filter_BitisTarih.ToString("yyyy-MM-dd")));

                if (response.Status == System.Net.HttpStatusCode.OK)
                {
                    // The HTTP status alone is not enough. Data is accepted only when the body's
                    // DURUM equals the message for NUMARATOR.BASARILI.
                    if (response.Response?.DURUM == BYMModels.Utilities.EnumsHelper.GetMessage(BYMModels.Enums.NUMARATOR.BASARILI))
                    {
                        // A null ICERIK becomes an empty list, so the grid clears and all three
                        // sums become 0.
                        DataSource = response.Response.ICERIK ?? new List<BYMModels.Models.Api.PersonelHakedisListModel>();
                        // Example: two rows with hakedisler 1000 and 250.5 give Hakedisler 1250.5.
                        Hakedisler = DataSource.Sum(l => l.hakedisler);
                        Kesintiler = DataSource.Sum(l => l.kesintiler);
                        Odemeler = DataSource.Sum(l => l.odemeler);
                        // Requests a render so the new DataSource and totals reach the grid and
                        // the read-only fields.
                        StateHasChanged();
                    }
                }
            }
        }
    }
}
