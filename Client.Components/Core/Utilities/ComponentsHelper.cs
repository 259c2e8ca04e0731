using QUAVINEXModels.Models.Api;

namespace Client.Components.Utilities
{
    /// <summary>
    /// The server calls the library's grids and filters need, handed in by the program's layout
    /// (it owns the API client): saved grid layouts, saved filters, Excel import progress and the
    /// type of the page the user is on. A call made before the layout set it answers empty.
    /// </summary>
    public class ComponentsHelper
    {
        /// <summary>(page, gridName) → the saved layout, or null.</summary>
        public Func<string, string, string> GetLayout { get; set; }

        /// <summary>(page, gridName, layout) → saved.</summary>
        public Func<string, string, string, bool> SetLayout { get; set; }

        /// <summary>(page, gridName) → the saved filters, or null.</summary>
        public Func<string, string, List<FiltreModel>> GetFilterList { get; set; }

        /// <summary>filter → id of the saved filter, 0 on failure.</summary>
        public Func<FiltreModel, int> SetFilterList { get; set; }

        public Func<FiltreModel, bool> DeleteFilterList { get; set; }

        public Func<FiltreModel, bool> UpdateFilterList { get; set; }

        /// <summary>jobId → progress of an Excel import, or null.</summary>
        public Func<string, ExcelImportStatusModel> ExcelImportStatus { get; set; }

        /// <summary>The type of the active page of the tab layout, or null.</summary>
        public Func<Type> GetCurrentPage { get; set; }
    }
}
