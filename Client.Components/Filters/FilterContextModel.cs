/*
 * Shared holder for the last applied filter list, which raises FiltersChanged every time a new
 * list is set.
 */
using QUAVINEXModels.Models.Api;

namespace Client.Components.FilterComponent
{
    public class FilterContextModel
    {
        public List<Filtre> Filters { get; set; } = new();
        public event Action FiltersChanged;

        public void SetFilters(List<Filtre> filters)
        {
            // A null argument is stored as an empty list, so Filters stays non-null after
            // SetFilters.
            Filters = filters ?? new();
            FiltersChanged?.Invoke();
        }
    }
}
