/*
 * Shows a customer account's risk panel: numeric inputs bound to the Cari parameter supplied by
 * the parent, plus read-only grids listing that account's cheques and notes. On initialization it
 * checks the edit permission, builds both grid column sets and fetches the cheque and note lists
 * once from the API by the account id. Those lists are handed to the grids on each render. The
 * markup is built by hand in BuildRenderTree, which wraps three collapsible panels around the
 * RenderRiskLimitleri, RenderCekGrid and RenderSenetGrid fragments. Edits in the inputs are
 * written straight into properties of the Cari object, and after the first render the parent Page
 * is told to close its loader.
 */
using QUAVINEXModels.Enums;
using QUAVINEXModels.Models.Api;
using QUAVINEXModels.Models.Dto;
using QUAVINEXModels.Utilities;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Models;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Models.Results;
using Client.Services;
using Client.Utilities;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Starterkit._keenthemes.libs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Client.Pages.FinansYonetimi.Cari.CariKart
{
    public class Cari_RiskYonetimi : ComponentBase
    {
        [Inject] private IStringLocalizer<Resource> Localizer { get; set; }
        [Inject] private PermissionManager permissionManager { get; set; }

        [Inject] private ModernSelectBoxGridDataSources modernSelectBoxGridDataSources { get; set; }

        [Inject] private MessageBoxManager messageBoxManager { get; set; }
        [Inject] AuthenticationStateProvider authProvider { get; set; }
        [Inject] private HttpClient HttpClient { get; set; }

        [Inject] private TabLayoutManager TabPageManager { get; set; }

        [Inject] private EnumService EnumService { get; set; }

        [Inject] private DateTimeService DateTimeService { get; set; }

        [Inject] private Microsoft.JSInterop.IJSRuntime JsRuntime { get; set; }

        [Inject] private AuthStateMonitorService AuthMonitor { get; set; }

        [Inject] private ParametreService parametreler { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }
        [Inject] private ShortcutManager ShortcutManager { get; set; }

        [Inject] private ApiService Api { get; set; }
        [Inject] private LoadingManager LoadingManager { get; set; }

        [Parameter] public CariModel Cari { get; set; }
        [Parameter] public Cari Page { get; set; }

        [Inject] private IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Passed as Enabled to the total credit risk limit input only; it starts true and is
        /// cleared in OnInitializedAsync when the user lacks the edit permission, which makes that
        /// input read-only.
        /// </summary>
        private bool BelgeKilit { get; set; } = true;
        protected Client.Components.Grid.YGrid<Cek>? gridCek { get; set; }
        protected Client.Components.Grid.YGrid<Senet>? gridSenet { get; set; }


        /// <summary>
        /// Both lists start empty so the grids get a non-null list even when there is no account id
        /// or the fetch does not succeed; OnInitializedAsync replaces them wholesale on success.
        /// </summary>
        protected List<Cek> CekDataSource = new List<Cek>();
        protected List<Senet> SenetDataSource = new List<Senet>();

        protected List<GridColumnConfig> CekGridColumns { get; set; } = new();
        protected List<GridColumnConfig> SenetGridColumns { get; set; } = new();

        /// <summary>
        /// Component initialize olduktan sonra RiskYonetimi datalarını getirir
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Checked before the first render, so the limit input already shows in its final
            // enabled state when it first appears.
            if (!permissionManager.HasPermission("Finans.Cari.Kart.Duzenle"))
            {
                BelgeKilit = false;
            }

            // The column sets must exist before the first render, because RenderCekGrid and
            // RenderSenetGrid pass them straight to the grids.
            InitializeColumnConfigs();

            // An account with no id skips the fetch and keeps the empty lists.
            if(Cari!= null)
            {
                if(Cari.id != null)
                {
                    // Requests the account's cheque and note lists, passing the id as the a_id
                    // parameter, and reads the result directly.
                    var cekSenetResult = Api.Send<CekSenetModel>(EndPoints.CariCekSenetGet,("a_id",Cari.id.ToString()));
                    if (cekSenetResult.Status == System.Net.HttpStatusCode.OK) 
                    {
                        // The HTTP status and the payload's DURUM text must both signal success
                        // and ICERIK must be present; any other outcome leaves both grids empty
                        // and shows no message.
                        if(cekSenetResult.Response?.DURUM == EnumsHelper.GetMessage(NUMARATOR.BASARILI) && cekSenetResult.Response.ICERIK != null)
                        {
                            // A null list in the payload becomes an empty one, so the grids never
                            // receive null.
                            CekDataSource = cekSenetResult.Response.ICERIK.CekList?.ToList() ?? new List<Cek>() { };
                            SenetDataSource = cekSenetResult.Response.ICERIK.SenetList?.ToList() ?? new List<Senet>() { };

                        }
                    }
                }
            }

            await base.OnInitializedAsync();
        }


        /// <summary>
        /// Component her render olduğunda çalışır
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Runs once, after the first render; later re-renders skip it. Page is
                // dereferenced without a check, so the parent must supply it.
                Page.CloseLoader();

            }

            await base.OnAfterRenderAsync(firstRender);
        }


        #region Layout
        /// <summary>
        /// Builds a nested container with two flex rows: the first holds the risk limit panel
        /// beside an empty column, the second puts the cheque and note grids side by side, stacking
        /// them on narrow screens through flex-column and flex-md-row. Sequence numbers are fixed
        /// literals so the renderer can match frames from one render to the next.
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
            AddTreeContent(builder, 13, Localizer["risklimitleri"], RenderRiskLimitleri);
            builder.CloseElement();
            // An empty sibling column, so the first row has two columns like the second.
            builder.AddMarkupContent(14, "<div class=\"row w-100\"></div>");
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "d-flex flex-column flex-md-row gap-10");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "row w-100");
            AddTreeContent(builder, 19, Localizer["cekriski"], RenderCekGrid);
            builder.CloseElement();
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row w-100");
            AddTreeContent(builder, 22, Localizer["senetriski"], RenderSenetGrid);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Opening a region gives each panel its own sequence space, so the 0 to 3 sequences inside
        /// it cannot clash with the caller's numbering. Every panel is rendered expanded, and its
        /// body is the given fragment.
        /// </summary>
        private void AddTreeContent(RenderTreeBuilder builder, int sequence, string title, RenderFragment content)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<QuavinexTreeContent>(0);
            builder.AddComponentParameter(1, "Title", title);
            builder.AddComponentParameter(2, "TreeViewOpened", true);
            builder.AddComponentParameter(3, "ChildContent", content);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each input gets region index 0 to 4. This fragment reads Cari members without a null
        /// check, so Cari must be set by the time it renders. Only the first input follows
        /// BelgeKilit and has a 20-character limit; every other input is passed Enabled false.
        /// </summary>
        private void RenderRiskLimitleri(RenderTreeBuilder builder)
        {
            AddRiskInput<double?>(builder, 0, Localizer["tooltip_finans_cari_riskyonetimi_toplamkredirisklimiti"], InputGroupType.Decimal,
                Localizer["toplamkredirisklimiti"], 20, BelgeKilit, Cari.toprisklim, value => Cari.toprisklim = value, () => Cari.toprisklim);

            AddRiskInput<int?>(builder, 1, Localizer["tooltip_finans_cari_riskyonetimi_cekriski"], InputGroupType.Integer,
                Localizer["cekriski"], null, false, Cari.crisk, value => Cari.crisk = value, () => Cari.crisk);

            AddRiskInput<int?>(builder, 2, Localizer["tooltip_finans_cari_riskyonetimi_senetriski"], InputGroupType.Integer,
                Localizer["senetriski"], null, false, Cari.srisk, value => Cari.srisk = value, () => Cari.srisk);

            AddRiskInput<double?>(builder, 3, Localizer["tooltip_finans_cari_riskyonetimi_acikbakiye"], InputGroupType.Decimal,
                Localizer["acikbakiye"], null, false, Cari.abakiye, value => Cari.abakiye = value, () => Cari.abakiye);

            AddRiskInput<double?>(builder, 4, Localizer["tooltip_finans_cari_riskyonetimi_toplamrisk"], InputGroupType.Decimal,
                Localizer["toplamrisk"], null, false, Cari.toprisklim, value => Cari.toprisklim = value, () => Cari.toprisklim);
        }

        /// <summary>
        /// This wraps one QUAVINEXInput in its own region. Changes are written straight back into
        /// the Cari model supplied by the parent.
        /// </summary>
        private void AddRiskInput<TValue>(RenderTreeBuilder builder, int sequence, string tooltip, InputGroupType groupType, string label,
            int? maxLength, bool enabled, TValue value, Action<TValue> setValue, Expression<Func<TValue>> valueExpression)
        {
            // The region keeps the fixed 0 to 8 sequences below separate for each call, so all
            // five inputs can reuse the same literals.
            builder.OpenRegion(sequence);
            builder.OpenComponent<QUAVINEXInput<TValue>>(0);
            builder.AddComponentParameter(1, "Tooltip", tooltip);
            builder.AddComponentParameter(2, "InputType", groupType);
            builder.AddComponentParameter(3, "Label", label);
            // When maxLength is null the MaxLength parameter is left unset; skipping sequence 4 is
            // allowed, since sequences need to be stable but not contiguous.
            if (maxLength.HasValue)
            {
                builder.AddComponentParameter(4, "MaxLength", maxLength);
            }
            builder.AddComponentParameter(5, "Enabled", enabled);
            builder.AddComponentParameter(6, "Value", value);
            // Creating the callback with this as receiver makes this component re-render after an
            // edit, so the new value is read back from Cari into Value. ValueExpression is passed
            // with it to complete the usual Blazor value, changed and expression triple.
            builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
            builder.AddComponentParameter(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderCekGrid(RenderTreeBuilder builder)
        {
            // The grid gets the same CekDataSource list instance on each render and is marked
            // read-only, so the cheque list is display only.
            builder.OpenComponent<Client.Components.Grid.YGrid<Cek>>(0);
            builder.AddComponentParameter(1, "Config", CekGridConfig);
            builder.AddComponentParameter(2, "Columns", CekGridColumns);
            builder.AddComponentParameter(3, "DataSource", CekDataSource);
            builder.AddComponentParameter(4, "IsReadOnly", true);
            // The reference is captured when the grid instance is created, so gridCek stays null
            // until the panel body first renders.
            builder.AddComponentReferenceCapture(5, reference => gridCek = (Client.Components.Grid.YGrid<Cek>)reference);
            builder.CloseComponent();
        }

        private void RenderSenetGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Client.Components.Grid.YGrid<Senet>>(0);
            builder.AddComponentParameter(1, "Config", SenetGridConfig);
            builder.AddComponentParameter(2, "Columns", SenetGridColumns);
            builder.AddComponentParameter(3, "DataSource", SenetDataSource);
            builder.AddComponentParameter(4, "IsReadOnly", true);
            builder.AddComponentReferenceCapture(5, reference => gridSenet = (Client.Components.Grid.YGrid<Senet>)reference);
            builder.CloseComponent();
        }
        #endregion


        #region Grid
        /// <summary>
        /// Expression-bodied, so each access, once per render of RenderCekGrid, yields a new
        /// GridConfig with the same values. Paging and sorting are off, and rows come through
        /// virtual scrolling inside a 30vh-high area.
        /// </summary>
        private GridConfig CekGridConfig => new()
        {
            Id = "grid-cari-cekyonetimi",
            Height = "30vh",
            EnablePaging = false,
            EnableSorting = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = true
        };

        /// <summary>
        /// Same settings as the cheque grid apart from the Id, and likewise rebuilt on each access.
        /// </summary>
        private GridConfig SenetGridConfig => new()
        {
            Id = "grid-cari-senetyonetimi",
            Height = "30vh",
            EnablePaging = false,
            EnableSorting = false,
            EnableVirtualScrolling = true,
            ShowSelectionColumn = true
        };

        /// <summary>
        /// Builds the cheque and note column sets with identical field bindings. cColumnOrder is
        /// post-incremented, so the five columns get orders 0 to 4 in declaration order; the durum
        /// column is registered with the others but hidden.
        /// </summary>
        protected void InitializeColumnConfigs()
        {
            var cekColumnsBuilder = new GridColumnsBuilder();
            int cColumnOrder = 0;


            cekColumnsBuilder
                .AddReadOnlyColumn(Localizer["vadetarihi"], "a_vadetar", cColumnOrder++)
                .MinWidth(60)
                .Width("auto");

            cekColumnsBuilder
                .AddReadOnlyColumn(Localizer["portfoyno"], "a_portno", cColumnOrder++)
                .MinWidth(60)
                .Width("auto");

            cekColumnsBuilder
                .AddReadOnlyColumn(Localizer["serino"], "a_serino", cColumnOrder++)
                .MinWidth(60)
                .Width("auto");

            cekColumnsBuilder
                .AddReadOnlyColumn(Localizer["tutar"], "a_tutar", cColumnOrder++)
                .MinWidth(60)
                .Width("auto");

            cekColumnsBuilder
                .AddReadOnlyColumn(Localizer["durum"], "a_durum", cColumnOrder++)
                .MinWidth(60)
                .Width("auto")
                .Hidden();

            CekGridColumns = cekColumnsBuilder.Build();


            // Reset so the note grid's columns also number from 0 instead of going on from 5.
            cColumnOrder = 0;

            var Ssenetcolumns = new GridColumnsBuilder();
            Ssenetcolumns.AddReadOnlyColumn(Localizer["vadetarihi"], "a_vadetar", cColumnOrder++)
                          .MinWidth(60)
                          .Width("auto");


            Ssenetcolumns.AddReadOnlyColumn(Localizer["portfoyno"], "a_portno", cColumnOrder++)
                         .MinWidth(60)
                         .Width("auto");

            Ssenetcolumns.AddReadOnlyColumn(Localizer["serino"], "a_serino", cColumnOrder++)
                         .MinWidth(60)
                         .Width("auto");

            Ssenetcolumns.AddReadOnlyColumn(Localizer["tutar"], "a_tutar", cColumnOrder++)
                         .MinWidth(60)
                         .Width("auto");

            // Registered but hidden, as in the cheque grid, so the status field is among the
            // columns without being displayed.
            Ssenetcolumns.AddReadOnlyColumn(Localizer["durum"], "a_durum", cColumnOrder++)
                         .MinWidth(60)
                         .Width("auto")
                         .Hidden();

            SenetGridColumns = Ssenetcolumns.Build();

        }


        #endregion


    }
}
