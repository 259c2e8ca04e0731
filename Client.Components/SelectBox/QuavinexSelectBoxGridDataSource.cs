/*
 * Declares the grid data sources that selection boxes give to their drop-down lists, which only
 * add constructors over the BymSelectBoxGridDataSource bases. Also declares the ISelectBoxSource
 * contract a source uses to reach its box.
 */
using DevExpress.Blazor;

namespace Client.Components.General
{
    // Seçim kutusunun açılır listesi için sayfalı veri kaynağı; bağlı kutu SelectBox'tır.
    public class QuavinexSelectBoxGridDataSource<TModel, TPage> : BymSelectBoxGridDataSource<TModel, TPage>
    {
        public QuavinexSelectBoxGridDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url) : base(loader, url) { }
    }

    public class QuavinexSelectBoxGridDataSource<TModel, TListModel, TPage> : BymSelectBoxGridDataSource<TModel, TListModel, TPage>
    {
        public QuavinexSelectBoxGridDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url) : base(loader, url) { }
    }

    /// <summary>
    /// PageSelectBoxBase implements this: Text is the typed search, DisplayText is the selected
    /// record's text or that search, and RefreshState re-renders the box.
    /// </summary>
    public interface ISelectBoxSource
    {
        ISelectBoxSource textBox { get; }
        string Text { get; }
        string DisplayText { get; }
        bool gridLoading { get; set; }
        void RefreshState();
    }
}
