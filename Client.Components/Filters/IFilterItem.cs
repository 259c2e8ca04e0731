/*
 * Contract a filter input fulfils so FilterComponent can read and reset it.
 */
using QUAVINEXModels.Models.Api;

namespace Client.Components.FilterComponent
{
    public interface IFilterItem
    {
        string Name { get; }
        /// <summary>
        /// May return null, and the item then adds nothing to the filter list.
        /// </summary>
        Filtre GetFilter();
        void Reset();
    }
}
