/*
 * Shows a modal popup listing KolayGibUserClientData records in a read-only, single-selection grid
 * and hands back the alias of the record the user picks. A caller awaits Show with the list, and
 * Show stores it, clears the previous selection, opens the popup and waits through the dialog base
 * class. The grid reports each selection change into Selected, and the footer button calls Close,
 * which closes the popup and passes the chosen alias to EndWait. The popup hides its close button
 * and ignores Escape and outside clicks, so that footer button is the only way out shown here.
 */
using QUAVINEXModels.Models.Api;
using Client.Components.General;
using Client.Components.General.Y_Grid;
using Client.Components.Grid;
using Client.Components.Resources;
using Client.Components.Utilities;
using Client.Services;
using Client.Utilities;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Client.Pages.EDevlet.Components
{
    public class PostaKutusu : DialogComponent<string>
    {
        public PostaKutusu() { }

        [Inject]
        private IStringLocalizer<Resource> Localizer { get; set; }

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
        private Starterkit._keenthemes.libs.IKTTheme KTTheme { get; set; }

        /// <summary>
        /// Replaced by Show on each call, and passed to the grid as its DataSource whenever the
        /// popup body renders.
        /// </summary>
        protected List<KolayGibUserClientData> DataSource { get; set; } = new List<KolayGibUserClientData>();

        /// <summary>
        /// Set by the component reference capture in BuildRenderTree once the popup has rendered;
        /// until then it is null.
        /// </summary>
        protected Popup popup { get; set; }

        /// <summary>
        /// Set by the reference capture inside the popup body, so it exists only after the body has
        /// rendered.
        /// </summary>
        protected YGrid<KolayGibUserClientData> grid { get; set; }

        private List<GridColumnConfig> FaturaGridColumns { get; set; } = new List<GridColumnConfig>();

        /// <summary>
        /// This property is expression-bodied, so a new GridConfig is built every time the body
        /// renders. Paging and sorting are off, and only one row at a time can be selected.
        /// </summary>
        private GridConfig FaturaGridConfig => new GridConfig
        {
            Id = "grid-posta-kutusu",
            Height = "20vh",
            EnablePaging = false,
            EnableSorting = false,
            ShowSelectionColumn = true,
            SelectionMode = GridSelectionMode.Single
        };

        /// <summary>
        /// Defines the five read-only columns once. index++ gives them the positions 0 to 4 in the
        /// order they are added, and both time columns use a day-first format with seconds.
        /// </summary>
        protected override void OnInitialized()
        {
            var builder = new GridColumnsBuilder();

            int index = 0;
            builder.AddReadOnlyColumn(Localizer["alicietiketi"], nameof(KolayGibUserClientData.alias), index++).MinWidth(60).Width("auto");
            builder.AddReadOnlyColumn(Localizer["kurumkisi"], nameof(KolayGibUserClientData.title), index++).MinWidth(60).Width("auto");
            builder.AddReadOnlyColumn(Localizer["tcvkn"], nameof(KolayGibUserClientData.identifier), index++).MinWidth(60).Width("auto");
            builder.AddReadOnlyColumn(Localizer["ilkkayitzamani"], nameof(KolayGibUserClientData._firstCreationTime), index++).MinWidth(60).Width("auto").Format("dd.MM.yyyy HH:mm:ss");
            builder.AddReadOnlyColumn(Localizer["etiketkayitzamani"], nameof(KolayGibUserClientData._aliasCreationTime), index++).MinWidth(60).Width("auto").Format("dd.MM.yyyy HH:mm:ss");

            FaturaGridColumns = builder.Build();

            base.OnInitialized();
        }

        /// <summary>
        /// Typed object because the grid's SelectedDataItemChanged callback delivers an object, so
        /// Close checks its type before use.
        /// </summary>
        private object Selected { get; set; }

        /// <summary>
        /// Does nothing while no record is selected: a click without a selection leaves the popup
        /// open and the wait pending.
        /// </summary>
        public async Task Close()
        {
            if (Selected is KolayGibUserClientData data)
            {
                await popup?.Close();
                EndWait(data.alias);
            }
        }

        public async Task<string> Show(List<KolayGibUserClientData> ds)
        {
            // A null list is replaced by an empty one, so the grid always receives a list.
            if (ds == null)
                ds = new List<KolayGibUserClientData>();

            DataSource = ds;
            // Cleared so that a selection left from a previous Show can't be returned by Close.
            Selected = null;

            await popup?.Show();
            return await WaitAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Popup>(0);
            builder.AddComponentParameter(1, "ShowCloseButton", false);
            builder.AddComponentParameter(2, "CloseOnEscape", false);
            builder.AddComponentParameter(3, "CloseOnOutsideClick", false);
            builder.AddComponentParameter(4, "HeaderText", Localizer["secimyapiniz"].Value);
            builder.AddComponentParameter(5, "Width", "80vw");
            builder.AddComponentParameter(6, "MinWidth", "80vw");
            builder.AddComponentParameter(7, "MaxHeight", "50vh");
            // The body fragment reads DataSource and Selected each time it renders, so it picks up
            // the values Show has just set.
            builder.AddAttribute(8, "Body", (RenderFragment<IPopupElementInfo>)(context => body =>
            {
                body.OpenElement(9, "div");
                body.AddAttribute(10, "class", "col-12");
                body.OpenComponent<YGrid<KolayGibUserClientData>>(11);
                body.AddComponentParameter(12, "Config", FaturaGridConfig);
                body.AddComponentParameter(13, "Columns", FaturaGridColumns);
                body.AddComponentParameter(14, "DataSource", DataSource);
                body.AddComponentParameter(15, "IsReadOnly", true);
                body.AddComponentParameter(16, "SelectedDataItem", Selected);
                body.AddComponentParameter(17, "SelectedDataItemChanged",
                    EventCallback.Factory.Create<object>(this, (object value) => { Selected = value; }));
                body.AddComponentReferenceCapture(18, value => grid = (YGrid<KolayGibUserClientData>)value);
                body.CloseComponent();
                body.CloseElement();
            }));
            builder.AddAttribute(19, "FooterTemplate", (RenderFragment<IPopupElementInfo>)(context => footer =>
            {
                footer.OpenComponent<QuavinexTooltipButton>(20);
                footer.AddComponentParameter(21, "Text", Localizer["secimyap"].Value);
                footer.AddComponentParameter(22, "RenderStyle", ButtonRenderStyle.Secondary);
                footer.AddComponentParameter(23, "CssClass", "p-2 px-3 mx-1");
                // Close is the only path shown here that ends the wait started in Show.
                footer.AddComponentParameter(24, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                footer.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(25, value => popup = (Popup)value);
            builder.CloseComponent();
        }
    }
}
