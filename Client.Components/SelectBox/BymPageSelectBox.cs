namespace Client.Components.General
{
    // Eski adıyla sayfa seçim kutusu; QuavinexPageSelectBox bundan türer.
    public abstract class BymPageSelectBox<TModel, TPage> : PageSelectBoxBase<TModel, TPage>
    {
    }
}
