/*
 * Collects filter values from registered child filter items and publishes them when the user
 * applies or resets. Each child that implements IFilterItem calls Register, and GetActiveFilters
 * asks every registered item for its current Filtre. ApplyAsync pushes the active filters into the
 * cascading FilterContextModel, if one is present, and then raises OnFilterApply. ResetAsync
 * resets every item and then goes through that same apply path, so listeners always see the state
 * after the reset.
 */
using Microsoft.AspNetCore.Components;
using QUAVINEXModels.Models.Api;

namespace Client.Components.FilterComponent
{
    public partial class FilterComponent : ComponentBase
    {
        /// <summary>
        /// Registered filter items, kept in registration order; Register never adds the same item
        /// twice.
        /// </summary>
        private readonly List<IFilterItem> filtreler = new();

        [Parameter] public EventCallback OnFilterApply { get; set; }
        [Parameter] public string GridId { get; set; }
        [Parameter] public string PageId { get; set; }
        [Parameter] public string CssClass { get; set; }
        [Parameter] public RenderFragment TargetContent { get; set; }
        [Parameter] public RenderFragment FiltersFragment { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }
        [CascadingParameter] public FilterContextModel FilterContext { get; set; }

        public bool DrawerOpen { get; set; }

        public void Register(IFilterItem filtre)
        {
            if (!filtreler.Contains(filtre)) filtreler.Add(filtre);
        }

        public void Unregister(IFilterItem filtre) => filtreler.Remove(filtre);

        /// <summary>
        /// Items whose GetFilter returns null are skipped. With includeDefaults true every other
        /// filter is returned; with false only those with FilterActive set are returned. For
        /// example, with one null, one active and one inactive item, true gives 2 filters and false
        /// gives 1.
        /// </summary>
        public List<Filtre> GetActiveFilters(bool includeDefaults = true)
        {
            var sonuc = new List<Filtre>();
            foreach (var f in filtreler)
            {
                var filtre = f.GetFilter();
                if (filtre == null) continue;
                if (filtre.FilterActive || includeDefaults) sonuc.Add(filtre);
            }
            return sonuc;
        }

        private void ToggleDrawer() => DrawerOpen = !DrawerOpen;

        public async Task ApplyAsync()
        {
            // Only active filters go to the shared context, so inactive default values never reach
            // its subscribers.
            FilterContext?.SetFilters(GetActiveFilters(false));
            if (OnFilterApply.HasDelegate) await OnFilterApply.InvokeAsync();
        }

        private async Task ResetAsync()
        {
            // Every item is reset before the apply, so the context and callback receive the
            // post-reset filters.
            foreach (var f in filtreler) f.Reset();
            await ApplyAsync();
        }

        /// <summary>
        /// Lets outside code force this component to re-render.
        /// </summary>
        public void Refresh() => StateHasChanged();
    }
}
