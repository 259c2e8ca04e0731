namespace Client.Components.General
{
    // Eski adıyla seçim kutusu; QuavinexSelectBox bundan türer.
    public abstract class BymSelectBox<TItem> : PageSelectBoxBase<TItem, object>
    {
    }
}
