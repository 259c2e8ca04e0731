using DevExpress.Blazor;

namespace Client.Components.General
{
    // Seçim kutusunun açılır listesi için sayfalı veri kaynağı; bağlı kutu SelectBox'tır.
    public class QuavinexSelectBoxGridDataSource<TModel, TPage> : GridDevExtremeDataSource<TModel>
    {
        public QuavinexSelectBoxGridDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url) : base(loader, url) { }
        public ISelectBoxSource SelectBox { get; set; }
    }

    public class QuavinexSelectBoxGridDataSource<TModel, TListModel, TPage> : GridDevExtremeDataSource<TListModel>
    {
        public QuavinexSelectBoxGridDataSource(Func<string, CancellationToken, Task<Stream>> loader, Uri url) : base(loader, url) { }
        public ISelectBoxSource SelectBox { get; set; }
    }

    public interface ISelectBoxSource
    {
        ISelectBoxSource textBox { get; }
        string Text { get; }
        string DisplayText { get; }
        bool gridLoading { get; set; }
        void RefreshState();
    }
}
