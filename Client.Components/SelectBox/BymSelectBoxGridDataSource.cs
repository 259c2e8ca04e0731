/*
 * Grid data sources for the selection-box drop-down; each passes its loader and URL straight to
 * the library's grid data source and holds a SelectBox back-reference.
 */
using DevExpress.Blazor;

namespace Client.Components.General
{
    // Eski adıyla seçim kutusu veri kaynağı; Quavinex sürümleri bundan türer.
    public class BymSelectBoxGridDataSource<TModel, TPage> : GridDevExtremeDataSource<TModel>
    {
        public BymSelectBoxGridDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url) : base(loader, url) { }
        /// <summary>
        /// PageSelectBoxBase sets this by reflection to the box that owns the source; it stays null
        /// until that box first receives parameters.
        /// </summary>
        public ISelectBoxSource SelectBox { get; set; }
    }

    public class BymSelectBoxGridDataSource<TModel, TListModel, TPage> : GridDevExtremeDataSource<TListModel>
    {
        public BymSelectBoxGridDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url) : base(loader, url) { }
        public ISelectBoxSource SelectBox { get; set; }
    }
}
