/*
 * Frames a GridView with an optional filter panel and stores applied filters per page and grid id.
 * GetFilters reads from filterComponent and returns an empty list while it is unset. When filters
 * are applied, FiltreUygula saves only the active filters through the injected state service and
 * then raises FilterApply.
 */
using Client.Components.FilterComponent;
using Client.Components.Utilities;
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Models.Api;

namespace Client.Components.General
{
    public partial class GridViewTemplate : ComponentBase
    {
        [Inject] protected GridViewTemplateStateService StateService { get; set; }

        [Parameter] public GridView grid { get; set; }
        [Parameter] public string pageId { get; set; }
        [Parameter] public string gridId { get; set; }
        [Parameter] public RenderFragment GridBody { get; set; }
        [Parameter] public RenderFragment GridHeader { get; set; }
        [Parameter] public RenderFragment Filters { get; set; }
        [Parameter] public EventCallback FilterApply { get; set; }
        [Parameter] public string HeaderCssClas { get; set; }
        [Parameter] public bool FullHeight { get; set; } = true;
        [Parameter] public string Height { get; set; }
        [Parameter] public bool ShowFooterText { get; set; } = true;
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        /// <summary>
        /// Null until the filter component is assigned, and GetFilters handles that case.
        /// </summary>
        public FilterComponent.FilterComponent filterComponent;

        public GridView GridRef => grid;

        public List<Filtre> GetFilters(bool includeDefaults = true) => filterComponent?.GetActiveFilters(includeDefaults) ?? new List<Filtre>();

        private async Task FiltreUygula()
        {
            // Only active filters are saved, under the pageId and gridId pair, and nothing is
            // saved if the service is absent.
            StateService?.SaveFilters(pageId, gridId, GetFilters(false));
            if (FilterApply.HasDelegate) await FilterApply.InvokeAsync();
        }

        /// <summary>
        /// Lets the owning page force this template to re-render.
        /// </summary>
        public void ChangedState() => StateHasChanged();

        public object GetDataItem(int visibleIndex) => grid?.GetDataItem(visibleIndex);
    }
}
